/*
 * Holds a label and text pair for one detail line of a check result; both are set only in the
 * constructor.
 */
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class CheckResultDetailItemViewModel : ViewModelBase, ICheckResultDetailItemViewModel
    {
        public CheckResultDetailItemViewModel(IMessenger messenger, string label, string text) : base(messenger)
        {
            this.Label = label;
            this.Text = text;
        }

        public string Label { get; private set; }
        public string Text { get; private set; }
    }
}
