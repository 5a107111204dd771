/*
 * Runs and displays duplicate-medication checks for a reception (I受付). Results come either from
 * FetchCommand or from LoadResponse. FetchCommand sends one check request per child of 受付, each
 * built as dispensing CSV, and accumulates their result items and check bodies. LoadResponse takes
 * the results from an existing 処方せん受付Response and hides the fetch button. ResultList wraps the
 * stored result items on demand, and CheckResultBody holds the combined body. AbortCommand cancels
 * a running fetch, and the fetch command's IsRunning drives Loading and the enablement of both
 * commands.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.ModelInterfaces;
using RPPMAN.ViewModels.Input;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class 重複投薬チェックDialogViewModel : ViewModelBase, I重複投薬チェックDialogViewModel
    {
        private readonly IConfig config;
        private readonly IDispensingCSVDrugCodeNameMapper mapper;

        public 重複投薬チェックDialogViewModel(IMessenger messenger,
            IConfig config,
            IDispensingCSVDrugCodeNameMapper mapper)
            : base(messenger)
        {
            this.config = config;
            this.mapper = mapper;

            // CanExecuteClose always returns true, so closing stays possible even during a fetch.
            this.CloseCommand = new RelayCommand<bool>(this.ExecuteClose, this.CanExecuteClose);

            this.fetchCommand = new AsyncRelayCommand(ExecuteFetch, CanExecuteFetch);
            // Fetch is disabled while running and Abort only enabled while running, so both must
            // be re-queried whenever IsRunning flips.
            this.fetchCommand.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(IAsyncRelayCommand.IsRunning))
                {
                    OnPropertyChanged(nameof(this.Loading));
                    NotifyCanExecuteChanged(this.fetchCommand);
                    NotifyCanExecuteChanged(this.AbortCommand);
                }
            };

            this.AbortCommand = new RelayCommand(ExecuteAbort, CanExecuteAbort);
        }


        /// <summary>
        /// A non-null reception replaces CheckResultBody with a fresh body tied to it; null keeps
        /// whatever body was shown before.
        /// </summary>
        public I受付 受付
        {
            get => this._受付;
            set
            {
                SetProperty(ref this._受付, value);

                if (value != null) 
                {
                    var viewModel = new CheckResultBodyViewModel(this.Messenger);
                    viewModel.受付 = value;
                    this.CheckResultBody = viewModel;
                }
            }
        }
        private I受付 _受付;

        /// <summary>
        /// Read when a fetch starts and converted to the protocol flag, so changes during a fetch
        /// do not affect requests already being sent.
        /// </summary>
        public bool IsSameMedicalInstitutionAlert
        {
            get => this.isSameMedicalInstitutionAlert;
            set
            {
                SetProperty(ref this.isSameMedicalInstitutionAlert, value);
            }
        }
        private bool isSameMedicalInstitutionAlert;

        public bool IsOralBrowsingConsent
        {
            get => this.isOralBrowsingConsent;
            set
            {
                SetProperty(ref this.isOralBrowsingConsent, value);
            }
        }
        private bool isOralBrowsingConsent;

        public bool IsFetchShown
        {
            get => this.isFetchShown;
            set
            {
                SetProperty(ref this.isFetchShown, value);
            }
        }
        /// <summary>
        /// Shown by default; LoadResponse hides it when results come from an earlier reception
        /// response.
        /// </summary>
        private bool isFetchShown = true;

        public ICommand FetchCommand => this.fetchCommand;
        private readonly IAsyncRelayCommand fetchCommand;

        public ICommand AbortCommand { get; }

        public ICommand CloseCommand { get; }

        public bool Loading => this.fetchCommand.IsRunning;

        /// <summary>
        /// Yields nothing while resultList is null, and each enumeration creates new wrapper
        /// objects from the stored items.
        /// </summary>
        public IEnumerable<IResultItemViewModel> ResultList
        {
            get
            {
                if (this.resultList == null)
                {
                    yield break;
                }

                foreach (var item in this.resultList)
                {
                    yield return new ResultItemViewModel(this.Messenger, item);
                }
            }
        }

        public ICheckResultBodyViewModel CheckResultBody
        {
            get => this.checkResultBody;
            set
            {
                SetProperty(ref this.checkResultBody, value);
            }
        }
        private ICheckResultBodyViewModel checkResultBody;

        private bool CanExecuteFetch()
        {
            return !this.Loading;
        }

        private async Task ExecuteFetch(CancellationToken token)
        {
            // Reset to an empty sequence so the Concat below has a base and results of an earlier
            // fetch are dropped.
            this.resultList = System.Linq.Enumerable.Empty<ResultItem>();

            // Built separately and only assigned after the loop, so the view keeps the old body
            // until every child has been checked.
            var checkResultBody = new CheckResultBodyViewModel(this.Messenger);
            checkResultBody.受付 = this.受付;
            var sameMedical = this.IsSameMedicalInstitutionAlert ? 同一処方箋発行医療機関チェックフラグ.Checked : 同一処方箋発行医療機関チェックフラグ.Unchecked;
            var oralBrowsingConsent = this.IsOralBrowsingConsent ? 口頭同意区分.Checked : 口頭同意区分.Unchecked;
            // Requests go out one after another, e.g. a reception with three children sends three
            // requests and concatenates their result lists in child order.
            foreach (var item in this.受付.Children)
            {
                var dispensingCSV = new DispensingCSV(item, this.config, this.mapper, true);
                var response = await 重複投薬等チェックRequest.SendAsync(
                    this.config,
                    dispensingCSV.ToString()!,
                    sameMedical,
                    oralBrowsingConsent,
                    token);
                // Concat is deferred, so resultList becomes a chain over every response's list
                // rather than a copied list.
                this.resultList = this.resultList.Concat(response.ResultList);
                if (response.MessageBody.CheckResultBody != null)
                {
                    checkResultBody.Add(response.MessageBody.CheckResultBody);
                }
            }

            // An exception from any request skips both this assignment and the ResultList
            // notification.
            this.CheckResultBody = checkResultBody;
            OnPropertyChanged(nameof(this.ResultList));
        }

        /// <summary>
        /// Takes results from an already received reception response instead of querying, so the
        /// fetch button is hidden.
        /// </summary>
        public void LoadResponse(処方せん受付Response res)
        {
            IsFetchShown = false;

            this.resultList = res.ResultList;

            OnPropertyChanged(nameof(this.ResultList));

            var viewModel = new CheckResultBodyViewModel(this.Messenger);
            // A missing message body or check body leaves an empty body view model rather than
            // null.
            if (res.MessageBody?.CheckResultBody != null)
            {
                viewModel.Add(res.MessageBody.CheckResultBody);
            }

            this.CheckResultBody = viewModel;
        }

        private bool CanExecuteAbort()
        {
            return this.Loading;
        }

        private void ExecuteAbort()
        {
            this.fetchCommand.Cancel();
        }

        private bool CanExecuteClose(bool dialogResult)
        {
            return true;
        }

        private void ExecuteClose(bool dialogResult)
        {
            this.Messenger.Send(new DialogResultMessage(dialogResult), this.Token);
        }

        /// <summary>
        /// Null until a fetch or LoadResponse runs, which makes ResultList empty.
        /// </summary>
        private IEnumerable<ResultItem>? resultList;
    }
}
