/*
 * Checkable wrapper around one INsipsTarget with a display Label.
 */
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels.Input
{
    public interface INsipsBatchTargetViewModel
    {
        INsipsTarget Target { get; }

        bool IsChecked { get; set; }

        string Label { get; }
    }
}
