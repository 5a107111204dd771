/*
 * Lists the prescriptions currently in reception, built from a 処方箋ID検索 response, and lets the user
 * cancel reception of the selected one. LoadResponse wraps each returned entry in its own row view
 * model from the injected factory. The 受付取消 command cancels either through the stored database
 * row, when that row has prescription XML, or by sending a cancel request directly. On a non-error
 * result it drops the row from List, and in both outcomes it shows a child result dialog through
 * the messenger. The running state of that async command drives Loading and the enabled state of
 * both the cancel and 中断 commands, and 中断 cancels its token.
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
    public class 受付中一覧DialogViewModel : ViewModelBase, I受付中一覧DialogViewModel
    {
        private readonly IConfig config;
        /// <summary>
        /// Called once per entry in LoadResponse, so every row gets a separate view model instance.
        /// </summary>
        private readonly Func<I受付中処方箋ViewModel> create受付中処方箋ViewModel;
        private readonly IPrescriptionDBRowFactory rowFactory;
        /// <summary>
        /// Called once per cancel attempt, so each result dialog gets a fresh view model.
        /// </summary>
        private readonly Func<IResultListDialogViewModel> createResultListDialogViewModel;

        public 受付中一覧DialogViewModel
            (IMessenger messenger,
            IConfig config,
            Func<I受付中処方箋ViewModel> create受付中処方箋ViewModel,
            IPrescriptionDBRowFactory rowFactory,
            Func<IResultListDialogViewModel> createResultListDialogViewModel)
            : base(messenger)
        {
            this.config = config;
            this.create受付中処方箋ViewModel = create受付中処方箋ViewModel;
            this.rowFactory = rowFactory;
            this.createResultListDialogViewModel = createResultListDialogViewModel;
            this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose);
            // AsyncRelayCommand hands Execute受付取消 a CancellationToken; calling Cancel on this
            // command in Execute中断 is what signals that token.
            this.受付取消AsyncCommand = new AsyncRelayCommand(
                (t) => this.Execute受付取消(t),
                () => this.CanExecute受付取消());
            // Without this subscription, Loading and the two command buttons would keep their old
            // enabled state while a cancel is running.
            this.受付取消AsyncCommand.PropertyChanged += this.OnAsyncRelayCommandPropertyChanged;
            this.中断Command = new RelayCommand(
                () => this.Execute中断(),
                () => this.CanExecute中断());
        }

        /// <summary>
        /// Only IsRunning matters: 受付取消 must turn off while running and 中断 must turn on, and both
        /// CanExecute methods read Loading.
        /// </summary>
        private void OnAsyncRelayCommandPropertyChanged(object source, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IAsyncRelayCommand.IsRunning))
            {
                this.OnPropertyChanged(nameof(this.Loading));

                NotifyCanExecuteChanged(this.受付取消Command);
                NotifyCanExecuteChanged(this.中断Command);
            }
        }

        /// <summary>
        /// Replaced as a whole, never mutated; after each successful cancel it becomes a deferred
        /// Where over the previous sequence.
        /// </summary>
        public IEnumerable<I受付中処方箋ViewModel> List
        {
            get
            {
                return list;
            }
            private set
            {
                SetProperty(ref list, value);
            }
        }
        private IEnumerable<I受付中処方箋ViewModel> list;

        public I受付中処方箋ViewModel SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                SetProperty(ref this.selectedItem, value);
                // 受付取消 needs a selection, so its enabled state is re-queried on every change.
                NotifyCanExecuteChanged(this.受付取消Command);
            }
        }
        private I受付中処方箋ViewModel selectedItem;

        /// <summary>
        /// Tracks only the cancel command, so it is true exactly while a cancel is in progress.
        /// </summary>
        public bool Loading
        {
            get
            {
                if (this.受付取消AsyncCommand.IsRunning) { return true; }
                return false;
            }
        }

        public string StatusText
        {
            get => this.statusText;
            private set
            {
                SetProperty(ref this.statusText, value);
            }
        }
        private string statusText;

        /// <summary>
        /// Builds a new list on every call and replaces the old one rather than appending; a
        /// response with no entries leaves the dialog empty.
        /// </summary>
        public void LoadResponse(処方箋ID検索Response response)
        {
            var list = new List<I受付中処方箋ViewModel>();
            foreach (var item in response.MessageBody.ReceptionPrescriptionIdList)
            {
                var viewModel = this.create受付中処方箋ViewModel();
                viewModel.Item = item;

                list.Add(viewModel);
            }

            this.List = list;
        }

        public ICommand 受付取消Command => this.受付取消AsyncCommand;
        private readonly IAsyncRelayCommand 受付取消AsyncCommand;

        /// <summary>
        /// Both a selected row and no cancel already running are required, so only one cancel runs
        /// at a time.
        /// </summary>
        private bool CanExecute受付取消()
        {
            return
                this.SelectedItem != null &&
                !this.Loading;
        }

        private async Task Execute受付取消(CancellationToken token)
        {
            // The ID is captured before any await, so the later filter removes the cancelled
            // prescription even if the selection changes meanwhile.
            var prescriptionId = this.SelectedItem.Item.PrescriptionId;
            IPrescriptionDBRow? row = this.rowFactory.FindByPrescriptionId(prescriptionId);
            IEnumerable<ResultItem>? resultList;
            // No matching row, or a row without XML, falls through to the direct request built
            // from config and the ID alone.
            if (row?.PrescriptionXML != null)
            {
                resultList = await row.処方せん受付取消(token);
            }
            else
            {
                var response = await 処方せん受付取消Request.SendAsync(
                    this.config,
                    prescriptionId,
                    token);
                resultList = response.ResultList;
            }

            string? result;
            string? resultTitle;
            // Any overall level other than Error counts as success, so the row is removed even
            // when the results carry non-error items.
            if (ResultList.Level(resultList) != ResultItemLevel.Error)
            {
                result = "電子処方せんの受付を取消しました。";
                resultTitle = "取消成功";

                // Removes every entry with this ID, not only the selected object.
                this.List = this.List.Where(x => x.Item.PrescriptionId != prescriptionId);
            }
            else
            {
                result = "電子処方せんの受付取消に失敗しました。";
                resultTitle = "取消失敗";
            }

            // The result dialog opens for both outcomes, with the raw result items shown beneath
            // the summary message.
            this.ShowResultList(resultList, result, resultTitle);
        }

        private void ShowResultList(IEnumerable<ResultItem> resultList, string msg, string title)
        {
            var viewModel = this.createResultListDialogViewModel();
            viewModel.SetData(resultList, msg, title);
            var message = new ShowChildScreenMessage<IResultListDialogViewModel>(viewModel);
            // Sent under this dialog's Token, so only a listener registered on that token opens
            // the child screen.
            this.Messenger.Send(message, this.Token);
        }

        public ICommand CloseCommand { get; }
        private void ExecuteClose(bool dialogResult)
        {
            this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
        }

        public ICommand 中断Command { get; }

        private bool CanExecute中断()
        {
            return this.Loading;
        }

        /// <summary>
        /// Only signals the token; how soon the cancel stops depends on the awaited calls observing
        /// it.
        /// </summary>
        private void Execute中断()
        {
            this.受付取消AsyncCommand.Cancel();
        }
    }

    /// <summary>
    /// Exposes one reception entry as display strings, each returning an empty string while Item is
    /// null.
    /// </summary>
    public class 受付中処方箋ViewModel : ViewModelBase, I受付中処方箋ViewModel
    {
        public 受付中処方箋ViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// The four display properties read item directly and raise no notifications of their own,
        /// so the setter announces them here.
        /// </summary>
        public ReceptionPrescriptionIdList Item
        {
            get => this.item;
            set
            {
                SetProperty(ref this.item, value);

                OnPropertyChanged(nameof(this.医療機関));
                OnPropertyChanged(nameof(this.処方箋ID));
                OnPropertyChanged(nameof(this.引換番号));
                OnPropertyChanged(nameof(this.処方箋登録日時));
            }
        }
        private ReceptionPrescriptionIdList item;

        /// <summary>
        /// Joins code and name with one space, e.g. code "123" and name "Clinic" give "123 Clinic".
        /// </summary>
        public string 医療機関
        {
            get
            {
                if (this.item == null) return "";
                return $"{this.item.IssueMedicalInstitutionCode} {this.item.IssueMedicalInstitutionName}";
            }
        }

        public string 処方箋ID
        {
            get
            {
                if (this.item == null) return "";
                return this.item.PrescriptionId;
            }
        }

        public string 引換番号
        {
            get
            {
                if (this.item == null) return "";
                return this.item.AccessCode;
            }
        }

        public string 処方箋登録日時
        {
            get
            {
                if (this.item == null) return "";
                // Uses the default ToString of CreateDateTime, so the format follows the current
                // culture.
                return this.item.CreateDateTime.ToString();
            }
        }
    }
}
