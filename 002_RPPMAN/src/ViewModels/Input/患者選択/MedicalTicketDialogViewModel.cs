/*
 * Shows a list of entries built from MedicalTicketInfo data, plus the fields of the chosen one.
 * SetData wraps each entry in a MedicalTicketViewModel and selects the first, or none when empty.
 * Changing SelectedItem re-raises Fields, and CloseCommand sends the dialog result to the
 * messenger under this view model's Token.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.資格確認;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class MedicalTicketDialogViewModel : ViewModelBase, IMedicalTicketDialogViewModel
    {
        private IMedicalTicketViewModel selectedItem;
        /// <summary>
        /// Rebuilt in place by SetData; List exposes this same instance, so List is notified after
        /// each rebuild.
        /// </summary>
        private readonly List<MedicalTicketViewModel> list = new List<MedicalTicketViewModel>();



        public MedicalTicketDialogViewModel(IMessenger messenger) : base(messenger)
        {
            CloseCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);
        }

        public void SetData(IEnumerable<MedicalTicketInfo> data)
        {
            this.list.Clear();
            foreach (var i in data)
            {
                this.list.Add(new MedicalTicketViewModel(Messenger, i));
            }

            this.OnPropertyChanged(nameof(this.List));
            this.OnPropertyChanged(nameof(this.ListVisible));

            // Selecting through the property also raises Fields; an empty list clears the
            // selection so Fields becomes empty.
            if (this.list.Count > 0)
            {
                this.SelectedItem = this.list[0];
            }
            else
            {
                this.SelectedItem = null;
            }

        }

        /// <summary>
        /// The list is shown only when there is more than one entry to choose from.
        /// </summary>
        public bool ListVisible => this.list.Count > 1;

        public IEnumerable<IMedicalTicketViewModel> List => this.list;

        public IMedicalTicketViewModel SelectedItem 
        { 
            get=> this.selectedItem;
            set
            {
                this.SetProperty(ref this.selectedItem, value);
                this.OnPropertyChanged(nameof(this.Fields));
            }
        }

        public ICommand CloseCommand { get; }

        private bool CanExecuteClose(bool dialogResult)
        {
            return true;
        }

        private void ExecuteClose(bool dialogResult)
        {
            // Recipients registered for DialogResultMessage with the same Token receive the
            // result.
            this.Messenger.Send<DialogResultMessage, string>(new DialogResultMessage(dialogResult), Token);  // 閉じるメッセージを送信
        }

        public IEnumerable<IMedicalTicketFieldViewModel> Fields
        {
            get
            {
                if (this.SelectedItem == null)
                {
                    return System.Linq.Enumerable.Empty<IMedicalTicketFieldViewModel>();
                }

                return this.SelectedItem.Fields;
            }
        }

    }
}
