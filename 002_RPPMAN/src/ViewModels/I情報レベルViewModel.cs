/*
 * Wraps one int Code offered through 情報レベルList.
 */
namespace RPPMAN.ViewModels
{
    public interface I情報レベルViewModel
    {
        int Code { get; }
    }
}
