/*
 * Lets the user pick one C薬品画像 from a list, or add one from an image file chosen on disk, in a
 * modal 薬品画像選択Dialog. Select fills Items, shows the dialog bound to this view model, and returns
 * SelectedItem only when ShowDialog returns true, otherwise null. OK stays disabled until an item
 * is selected, and closing is reported as a DialogResultMessage on the messenger under this view
 * model's Token.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Win32;
using CommunityToolkit.Mvvm.Input;

using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input
{
    public class 薬品画像選択DialogViewModel : ViewModelBase, I薬品画像Selector
    {
        public C薬品画像 Select(IEnumerable<C薬品画像> list)
        {
            this.Items = new ObservableCollection<C薬品画像>(list);

            var dialog = new 薬品画像選択Dialog(this);
            return dialog.ShowDialog() == true ? this.SelectedItem : null;
        }

        public 薬品画像選択DialogViewModel(IMessenger messenger) : base(messenger)
        {
            this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);
            this.SelectFileCommand = new RelayCommand(this.ExecuteSelectFile);
        }

        private ObservableCollection<C薬品画像> items;

        public ObservableCollection<C薬品画像> Items
        {
            get { return this.items; }
            set { this.SetProperty(ref this.items, value, nameof(this.Items)); }
        }

        private C薬品画像 selectedItem;

        public C薬品画像 SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                this.SetProperty(ref this.selectedItem, value, nameof(this.SelectedItem));

                // CanExecuteClose reads SelectedItem, so the command is re-queried on each
                // selection change.
                this.NotifyCanExecuteChanged<bool>(this.CloseCommand);
            }
        }

        public ICommand CloseCommand { get; }

        private bool CanExecuteClose(bool dialogResult)
        {
            if (!dialogResult)
                return true;

            return this.SelectedItem != null;
        }

        private void ExecuteClose(bool dialogResult)
        {
            this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
        }

        public ICommand SelectFileCommand { get; }

        /// <summary>
        /// Uses the Items collection that Select creates. A chosen file becomes a new entry that is
        /// appended and selected, which enables OK; cancelling the file dialog changes nothing.
        /// </summary>
        private void ExecuteSelectFile()
        {
            var dialog = new OpenFileDialog()
            {
                InitialDirectory = Util.GetDataDirectory(),
                Filter = "画像ファイル (*.jpg)|*.jpg|全てのファイル(*.*)|*.*"
            };

            if (dialog.ShowDialog() != true)
                return;

            var newItem = new C薬品画像(dialog.FileName);
            this.Items.Add(newItem);

            this.SelectedItem = newItem;
        }
    }
}
