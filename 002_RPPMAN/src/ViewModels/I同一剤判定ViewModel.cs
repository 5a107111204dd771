/*
 * Wraps one int Code offered through 同一剤判定List.
 */
namespace RPPMAN.ViewModels
{
    public interface I同一剤判定ViewModel
    {
        int Code { get; }
    }
}
