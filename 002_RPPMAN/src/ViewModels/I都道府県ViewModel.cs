/*
 * Wraps one 都道府県コード offered through 都道府県List.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels
{
    public interface I都道府県ViewModel
    {
        都道府県コード Code { get; }
    }
}
