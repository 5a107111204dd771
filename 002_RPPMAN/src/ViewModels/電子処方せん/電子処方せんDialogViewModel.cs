/*
 * Searches stored electronic prescriptions by status and three date ranges and lists them, acting
 * as a front for the selected row. The constructor starts a first search at once. Each result row
 * gets a view model whose child-screen messages for the detail and result-list dialogs are
 * registered under the row's token and re-sent under this dialog's own token. The six action
 * commands each pass CanExecute and Execute to the matching command on SelectedItem. The
 * SelectedItem setter moves the CanExecuteChanged and PropertyChanged subscriptions from the old
 * row to the new one, so the buttons and Loading follow the selected row.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Factories;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.ViewModels.Input;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class 電子処方せんDialogViewModel : ViewModelBase, I電子処方せんDialogViewModel
    {
        private readonly IConfig config;
        private readonly IPrescriptionDBRowFactory rowFactory;
        private readonly Func<IPrescriptionViewModel> createPrescriptionViewModel;
        /// <summary>
        /// Assigned once in the constructor and never replaced afterwards.
        /// </summary>
        private IAsyncRelayCommand asyncSearchCommand;

        public 電子処方せんDialogViewModel(IConfig config,
            IMessenger messenger,
            IPrescriptionDBRowFactory rowFactory,
            Func<IPrescriptionViewModel> createPrescriptionViewModel)
            : base(messenger)
        {
            this.config = config;
            this.rowFactory = rowFactory;
            this.createPrescriptionViewModel = createPrescriptionViewModel;
            this.IssueDateRange = new DateRangeControlViewModel(messenger)
            {
                Label = "交付日："
            };
            this.DispensingDateRange = new DateRangeControlViewModel(messenger)
            {
                Label = "調剤日："
            };
            this.RegisterDateRange = new DateRangeControlViewModel(messenger)
            {
                Label = "調剤結果登録日："
            };

            this.asyncSearchCommand = new AsyncRelayCommand(this.ExecuteSearch, this.CanExecuteSearch);
            // Only SearchCommand and Loading follow the search; the row commands get their updates
            // from the selected row instead.
            this.asyncSearchCommand.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(IAsyncRelayCommand.IsRunning))
                {
                    OnPropertyChanged(nameof(this.Loading));
                    NotifyCanExecuteChanged(this.SearchCommand);
                }
            };
            this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose);

            this.ShowCommand = new RelayCommand(
                () => this.ExecuteShow(),
                () => this.CanExecuteShow());
            this.受付取消Command = new RelayCommand(
                () => this.Execute受付取消(),
                () => this.CanExecute受付取消());
            this.調剤結果取消Command = new RelayCommand(
                () => this.Execute調剤結果取消(),
                () => this.CanExecute調剤結果取消());
            this.回収Command = new RelayCommand(
                () => this.Execute回収(),
                () => this.CanExecute回収());
            this.回収UndoCommand = new RelayCommand(
                () => this.Execute回収Undo(),
                () => this.CanExecute回収Undo());
            this.中断Command = new RelayCommand(
                () => this.Execute中断(),
                () => this.CanExecute中断());

            // Started without awaiting after the IsRunning subscription, so the first search with
            // default filters already drives Loading while the constructor returns.
            this.asyncSearchCommand.ExecuteAsync(null);
        }

        /// <summary>
        /// An iterator whose first choice, null shown as "-----", matches the initial Status; then
        /// every PrescriptionStatus value follows, labeled with its name.
        /// </summary>
        public IEnumerable<C選択肢<PrescriptionStatus?>> StatusList
        {
            get
            {
                yield return new C選択肢<PrescriptionStatus?>(null, "-----");
                foreach (var item in Enum.GetValues(typeof(PrescriptionStatus)).Cast<PrescriptionStatus>())
                {
                    yield return new C選択肢<PrescriptionStatus?>(item, item.ToString());
                }
            }
        }

        public PrescriptionStatus? Status
        {
            get => this.status;
            set
            {
                SetProperty(ref this.status, value);
            }
        }
        private PrescriptionStatus? status = default;

        public IDateRangeControlViewModel IssueDateRange { get; }
        public IDateRangeControlViewModel DispensingDateRange { get; }
        public IDateRangeControlViewModel RegisterDateRange { get; }

        public ICommand SearchCommand => this.asyncSearchCommand;

        private bool CanExecuteSearch()
        {
            return
                !this.Loading;
        }

        private async Task ExecuteSearch(CancellationToken token)
        {
            var list = new List<IPrescriptionViewModel>();
            // Status and all six dates are read when the search runs, so edits made during a
            // search only apply to the next one.
            var response = await this.rowFactory.SearchAsync
                (this.Status,
                this.IssueDateRange.StartDate,
                this.IssueDateRange.EndDate,
                this.DispensingDateRange.StartDate,
                this.DispensingDateRange.EndDate,
                this.RegisterDateRange.StartDate,
                this.RegisterDateRange.EndDate,
                token);
            foreach (var item in response)
            {
                var viewModel = this.createPrescriptionViewModel();
                viewModel.Row = item;
                // The row sends child-screen requests under its own token; registering here lets
                // this dialog re-send them under the token its host listens on.
                this.Messenger.Register<電子処方せんDialogViewModel, ShowChildScreenMessage<I電子処方せん明細DialogViewModel>, string>(this, viewModel.Token, this.OnShowDetailMessage);
                this.Messenger.Register<電子処方せんDialogViewModel, ShowChildScreenMessage<IResultListDialogViewModel>, string>(this, viewModel.Token, this.OnShowResultListMessage);

                list.Add(viewModel);
            }

            // Replaces the list in one assignment; SelectedItem is not cleared here.
            this.電子処方せんList = list;
        }

        public ICommand CloseCommand { get; }

        public IEnumerable<IPrescriptionViewModel> 電子処方せんList
        {
            get => this._電子処方せんList;
            private set
            {
                SetProperty(ref this._電子処方せんList, value);
            }
        }
        private IEnumerable<IPrescriptionViewModel> _電子処方せんList;

        /// <summary>
        /// Re-sends the same message object unchanged, only under this dialog's Token.
        /// </summary>
        private void OnShowDetailMessage(電子処方せんDialogViewModel recepient, ShowChildScreenMessage<I電子処方せん明細DialogViewModel> message)
        {
            this.Messenger.Send(message, this.Token);
        }

        private void OnShowResultListMessage(電子処方せんDialogViewModel recepient, ShowChildScreenMessage<IResultListDialogViewModel> message)
        {
            this.Messenger.Send(message, this.Token);
        }

        /// <summary>
        /// The setter unsubscribes from the old row, stores the new one, re-queries all six
        /// commands and then subscribes to the new row. The old row's events are unhooked so they
        /// can no longer toggle buttons once it is deselected.
        /// </summary>
        public IPrescriptionViewModel SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                if (this.selectedItem != null)
                {
                    this.selectedItem.ShowCommand.CanExecuteChanged -= this.OnItemShowCommandCanExecuteChanged;
                    this.selectedItem.受付取消Command.CanExecuteChanged -= this.OnItem受付取消CommandCanExecuteChanged;
                    this.selectedItem.調剤結果取消Command.CanExecuteChanged -= this.OnItem調剤結果取消CommandCanExecuteChanged;
                    this.selectedItem.回収Command.CanExecuteChanged -= this.OnItem回収CommandCanExecuteChanged;
                    this.selectedItem.回収UndoCommand.CanExecuteChanged -= this.OnItem回収UndoCommandCanExecuteChanged;
                    this.selectedItem.中断Command.CanExecuteChanged -= this.OnItem中断CommandCanExecuteChanged;
                    this.selectedItem.PropertyChanged -= this.OnItemPropertyChanged;
                }

                SetProperty(ref this.selectedItem, value);
                NotifyCanExecuteChanged(this.ShowCommand);
                NotifyCanExecuteChanged(this.受付取消Command);
                NotifyCanExecuteChanged(this.調剤結果取消Command);
                NotifyCanExecuteChanged(this.回収Command);
                NotifyCanExecuteChanged(this.回収UndoCommand);
                NotifyCanExecuteChanged(this.中断Command);

                // 中断 is re-queried above as well; later updates come when the newly selected row
                // raises its CanExecuteChanged.
                if (value != null)
                {
                    // Each row command's CanExecuteChanged is forwarded to the matching command of
                    // this dialog.
                    value.ShowCommand.CanExecuteChanged += this.OnItemShowCommandCanExecuteChanged;
                    value.受付取消Command.CanExecuteChanged += this.OnItem受付取消CommandCanExecuteChanged;
                    value.調剤結果取消Command.CanExecuteChanged += this.OnItem調剤結果取消CommandCanExecuteChanged;
                    value.回収Command.CanExecuteChanged += this.OnItem回収CommandCanExecuteChanged;
                    value.回収UndoCommand.CanExecuteChanged += this.OnItem回収UndoCommandCanExecuteChanged;
                    value.中断Command.CanExecuteChanged += this.OnItem中断CommandCanExecuteChanged;

                    value.PropertyChanged += this.OnItemPropertyChanged;
                }
            }
        }
        private IPrescriptionViewModel selectedItem;

        /// <summary>
        /// True while the selected row reports Loading or a search runs, e.g. a search in progress
        /// gives true even with nothing selected.
        /// </summary>
        public bool Loading
        {
            get
            {
                return
                    this.SelectedItem?.Loading == true ||
                    this.asyncSearchCommand.IsRunning;
            }
        }

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public string StatusText => $"";

        public ICommand ShowCommand { get; }
        public ICommand 受付取消Command { get; }
        public ICommand 調剤結果取消Command { get; }
        public ICommand 回収Command { get; }
        public ICommand 回収UndoCommand { get; }
        public ICommand 中断Command { get; }

        private void ExecuteClose(bool dialogResult)
        {
            this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
        }

        /// <summary>
        /// With no selection the null-coalescing yields false, so all six row commands are
        /// disabled.
        /// </summary>
        private bool CanExecuteShow()
        {
            return
                this.SelectedItem?.ShowCommand.CanExecute(null) ?? false;
        }

        private void ExecuteShow()
        {
            // The null check repeats because the selection can change between a CanExecute query
            // and Execute.
            this.SelectedItem?.ShowCommand.Execute(null);
        }

        private void OnItemShowCommandCanExecuteChanged(object? sender, EventArgs e)
        {
            NotifyCanExecuteChanged(this.ShowCommand);
        }

        private bool CanExecute受付取消()
        {
            return
                this.SelectedItem?.受付取消Command.CanExecute(null) ?? false;
        }

        private void Execute受付取消()
        {
            this.SelectedItem?.受付取消Command.Execute(null);
        }

        private void OnItem受付取消CommandCanExecuteChanged(object? sender, EventArgs e)
        {
            NotifyCanExecuteChanged(this.受付取消Command);
        }

        private bool CanExecute調剤結果取消()
        {
            return
                this.SelectedItem?.調剤結果取消Command.CanExecute(null) ?? false;
        }

        private void Execute調剤結果取消()
        {
            this.SelectedItem?.調剤結果取消Command.Execute(null);
        }

        private void OnItem調剤結果取消CommandCanExecuteChanged(object? sender, EventArgs e)
        {
            NotifyCanExecuteChanged(this.調剤結果取消Command);
        }

        private bool CanExecute回収()
        {
            return
                this.SelectedItem?.回収Command.CanExecute(null) ?? false;
        }

        private void Execute回収()
        {
            this.SelectedItem?.回収Command.Execute(null);
        }

        private void OnItem回収CommandCanExecuteChanged(object? sender, EventArgs e)
        {
            NotifyCanExecuteChanged(this.回収Command);
        }

        private bool CanExecute回収Undo()
        {
            return
                this.SelectedItem?.回収UndoCommand.CanExecute(null) ?? false;
        }

        private void Execute回収Undo()
        {
            this.SelectedItem?.回収UndoCommand.Execute(null);
        }

        private void OnItem回収UndoCommandCanExecuteChanged(object? sender, EventArgs e)
        {
            NotifyCanExecuteChanged(this.回収UndoCommand);
        }

        private bool CanExecute中断()
        {
            return
                this.SelectedItem?.中断Command.CanExecute(null) ?? false;
        }

        private void Execute中断()
        {
            this.SelectedItem?.中断Command.Execute(null);
        }

        private void OnItem中断CommandCanExecuteChanged(object? sender, EventArgs e)
        {
            NotifyCanExecuteChanged(this.中断Command);
        }

        /// <summary>
        /// Only Loading is forwarded; nameof evaluates to "Loading" at compile time, so a null
        /// SelectedItem does not matter here.
        /// </summary>
        private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.SelectedItem.Loading))
            {
                this.OnPropertyChanged(nameof(this.Loading));
            }
        }
    }
}
