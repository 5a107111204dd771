/*
 * Backs a dialog for editing the sub drug list: a filterable view of its items plus two editor
 * panels, one for 特定器材 and one for 自費医薬品. Search input is applied as a filter after a short pause,
 * using a one-shot timer. Starting an edit in one panel switches to that panel's tab and locks the
 * other tab and the list until the edit ends, when the list is refreshed. Status text from either
 * panel is shown in the dialog, and an empty status brings back the key hint.
 */
using System.Windows.Data;
using System.ComponentModel;
using System.Threading;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using RPPMAN.Models;

namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    public class YAKSUBEditDialogViewModel : ViewModelBase
    {
        private string search;
        /// <summary>
        /// One-shot timer that delays filtering until typing pauses. Its callback runs on a
        /// thread-pool thread.
        /// </summary>
        private readonly System.Threading.Timer filterTimer;
        private readonly ItemListViewModel items;

        public string Search
        {
            get => search;
            set
            {
                if (search == value)
                    return;

                search = value;
                // Restarts a 55 ms countdown on each change with no repeat, so only the last
                // change in a burst of keystrokes triggers filtering.
                filterTimer.Change(55, -1);
                OnPropertyChanged(nameof(Search));
            }
        }
        public ICollectionView Items { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }
        public RelayCommand EditCommand { get; private set; }
        public RelayCommand CloseCommand { get; private set; }

        public 特定器材ViewModel 特定器材 { get; }
        public 自費医薬品ViewModel 自費医薬品 { get; }

        private string status;
        public string Status { get => status; set => SetProperty(ref status, value); }


        public YAKSUBEditDialogViewModel(IMessenger messenger) : base(messenger)
        {
            特定器材 = new 特定器材ViewModel(Messenger);
            自費医薬品 = new 自費医薬品ViewModel(Messenger);

            items = new ItemListViewModel(MasterAndSubList<YAKMASList, YAKMASItem>.Sub, Messenger);
            // The default collection view over the wrapper supplies the current item, which serves
            // as the selection, and applies the search filter.
            Items = CollectionViewSource.GetDefaultView(items);

            DeleteCommand = new RelayCommand(ExecuteDeleteCommand, CanExecuteDeleteCommand);
            EditCommand = new RelayCommand(ExecuteEditCommand, CanExecuteEditCommand);
            CloseCommand = new RelayCommand(ExecuteCloseCommand);

            特定器材.PropertyChanged += 特定器材_PropertyChanged;
            自費医薬品.PropertyChanged += 自費医薬品_PropertyChanged;

            // Delete and Edit depend on the current item, so they are re-queried whenever it
            // moves.
            Items.CurrentChanged += (_, e) =>
            {
                NotifyCanExecuteChanged(DeleteCommand);
                NotifyCanExecuteChanged(EditCommand);
            };
            TimerCallback callback = new TimerCallback(a =>
            {
                // The timer fires off the UI thread, so the filter update is marshalled onto the
                // dispatcher where the view lives.
                System.Windows.Application.Current.Dispatcher.Invoke(UpdateFilter);
            });
            filterTimer = new System.Threading.Timer(callback);

            ResetStatus();
        }

        private void 自費医薬品_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(自費医薬品.Status))
            {
                if (string.IsNullOrEmpty(自費医薬品.Status))
                    ResetStatus();
                else
                    Status = 自費医薬品.Status;
            }
            // Tab 1 belongs to this panel. While it edits, the 特定器材 tab and the list are locked,
            // which also disables Delete and Edit through IsListEnabled.
            if (e.PropertyName == nameof(自費医薬品.EditingItem))
            {
                if (自費医薬品.EditingItem != null)
                {
                    SelectedTabIndex = 1;
                    特定器材.TabEnabled = false;
                    IsListEnabled = false;
                }
                else
                {
                    特定器材.TabEnabled = true;
                    IsListEnabled = true;
                    // Refreshing after an edit makes the view re-enumerate the list and show the
                    // changed values.
                    Items.Refresh();
                }
            }
        }

        private void 特定器材_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(特定器材.Status))
            {
                if (string.IsNullOrEmpty(特定器材.Status))
                    ResetStatus();
                else
                    Status = 特定器材.Status;
            }
            // Mirrors the 自費医薬品 handler above, but switches to tab 0 and locks the 自費医薬品 tab
            // instead.
            if (e.PropertyName == nameof(特定器材.EditingItem))
            {
                if (特定器材.EditingItem != null)
                {
                    SelectedTabIndex = 0;
                    自費医薬品.TabEnabled = false;
                    IsListEnabled = false;
                }
                else
                {
                    自費医薬品.TabEnabled = true;
                    IsListEnabled = true;
                    Items.Refresh();
                }
            }
        }

        private ItemViewModel CurrentItem => (ItemViewModel)Items.CurrentItem;

        private void UpdateFilter()
        {
            // Assigning a new filter makes the view re-evaluate every row against the current
            // search text.
            Items.Filter = x => ((ItemViewModel)x).IsMatch(Search);
        }

        private bool CanExecuteDeleteCommand()
        {
            return CurrentItem != null && IsListEnabled;
        }

        private void ExecuteDeleteCommand()
        {
            // The name is read before Remove because the current item can change once the item
            // leaves the list.
            var 名称 = CurrentItem.薬品名;
            CurrentItem.Remove();
            Status = 名称 + "を削除しました";
        }

        private bool CanExecuteEditCommand()
        {
            if (CurrentItem == null)
                return false;
            if (!IsListEnabled)
                return false;

            // Only items whose code starts with 7 or 9 have an editor panel.
            return CurrentItem.Is特定器材 || CurrentItem.Is自費医薬品;
        }

        private void ExecuteEditCommand()
        {
            if(CurrentItem.Is特定器材)
            {
                Edit特定器材();
                return;
            }
            if(CurrentItem.Is自費医薬品)
            {
                Edit自費医薬品();
                return;
            }
            // Reached only if the command runs while the current item is neither kind, which
            // CanExecuteEditCommand rules out for bound controls.
            throw new System.InvalidOperationException();
        }
        private void Edit特定器材()
        {
            // Setting EditingItem on a panel triggers its PropertyChanged, which the handlers
            // above turn into the tab switch and the list lock.
            特定器材.EditingItem = CurrentItem;
        }

        private void Edit自費医薬品()
        {
            自費医薬品.EditingItem = CurrentItem;
        }

        private void ExecuteCloseCommand()
        {
            // Closes the dialog by sending a false result on this view model's token.
            Messenger.Send(new DialogResultMessage(false), Token);
        }

        private void ResetStatus()
        {
            Status = "医薬品削除: DEL----閉じる: Ctrl + Q";
        }

        private int selectedTabIndex;
        public int SelectedTabIndex { get => selectedTabIndex; set => SetProperty(ref selectedTabIndex, value); }

        private bool isListEnabled = true;
        /// <summary>
        /// Delete and Edit both require the list to be enabled, so they are re-queried whenever
        /// this changes.
        /// </summary>
        public bool IsListEnabled { get => isListEnabled;
            set
            {
                SetProperty(ref isListEnabled, value);
                NotifyCanExecuteChanged(DeleteCommand);
                NotifyCanExecuteChanged(EditCommand);
            }
        }
    }
}
