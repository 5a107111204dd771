/*
 * Wraps one 加算料計算Types offered through 加算料印字List.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels
{
    public interface I加算料印字ViewModel
    {
        加算料計算Types Code { get; }
    }
}
