/*
 * Wraps one 調剤基本料コード offered through 調剤基本料List.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels
{
    public interface I調剤基本料ViewModel
    {
        調剤基本料コード Code { get; }
    }
}
