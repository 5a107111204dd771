/*
 * Holds a fixed label and a nullable text for one row of a prescription detail view; neither value
 * changes after construction.
 */
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class PrescriptionDetailItemViewModel : ViewModelBase, IPrescriptionDetailItemViewModel
    {
        public PrescriptionDetailItemViewModel(IMessenger messenger, string label, string? text) : base(messenger)
        {
            Label = label;
            Text = text;
        }

        public string Label { get; }

        public string? Text { get; }
    }
}
