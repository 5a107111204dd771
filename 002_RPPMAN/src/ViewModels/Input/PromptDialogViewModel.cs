/*
 * Backs a prompt dialog that shows a title and a message and collects one text input, each raising
 * change notification through SetProperty. Closing is reported rather than performed: CloseCommand
 * takes a bool result and sends it as a DialogResultMessage on the messenger under this view
 * model's Token.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;

using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.Input
{
    public class PromptDialogViewModel : ViewModelBase, IPromptDialogViewModel
    {
        public PromptDialogViewModel(IMessenger messenger) : base(messenger)
        {
            this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);
        }

        private string message;

        public string Message
        {
            get { return this.message; }
            set { this.SetProperty(ref this.message, value, nameof(this.Message)); }
        }

        private string title;

        public string Title
        {
            get { return this.title; }
            set { this.SetProperty(ref this.title, value, nameof(this.Title)); }
        }

        private string input;

        public string Input
        {
            get { return this.input; }
            set { this.SetProperty(ref this.input, value, nameof(this.Input)); }
        }

        public ICommand CloseCommand { get; }

        /// <summary>
        /// Both results are always allowed, so the input is never validated before the dialog
        /// reports its result.
        /// </summary>
        private bool CanExecuteClose(bool dialogResult)
        {
            return true;
        }

        private void ExecuteClose(bool dialogResult)
        {
            this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
        }
    }
}
