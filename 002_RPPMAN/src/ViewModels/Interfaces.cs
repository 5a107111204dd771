/*
 * Declares a view-model contract exposing minimum and maximum day counts.
 */
namespace RPPMAN.ViewModels
{
    public interface I同一処方日数ViewModel
    {
        int MinDays { get; }
        int MaxDays { get; }
    }
}
