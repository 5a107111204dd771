/*
 * Drives a dialog that loads 受付 entries for a date range and sends the checked ones to the checked
 * NSIPS targets. The user enters start and end dates and runs Load, which fills a new
 * ReceptDataSet on a worker thread and wraps each 受付 in a checkable row. Send then attaches codes,
 * saves the RPPSTMHIST table and sends the batch. Validation errors keyed by property name control
 * which commands are enabled. The IsRunning flag disables Load, Send and Close while either
 * background task runs, and the worker updates the progress and status text through callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.Nsips;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.ViewModels.Input
{
    public class NsipsBatchDialogViewModel : ViewModelBase, INsipsBatchDialogViewModel
    {
        /// <summary>
        /// Set only by the load and send tasks, and read through IsRunning by every CanExecute
        /// check in this class.
        /// </summary>
        private bool isRunning;
        public NsipsBatchDialogViewModel(IConfig config, IMessenger messenger) : base(messenger)
        {
            // Each configured target gets a row whose check box starts from its IsEnabled flag.
            // The handler is attached after the row is built, so these initial states raise no
            // selection error; only later changes are validated.
            BatchTargets = config.NsipsTargets.Select(x =>
            {
                var vm = new TargetViewModel(x, messenger);
                vm.PropertyChanged += TargetVm_PropertyChanged;
                return vm;
            }).ToArray();

            CheckAllTargetCommand = new RelayCommand(ExecuteCheckAllTarget);
            CheckNoneTargetCommand = new RelayCommand(ExecuteCheckNoneTarget);
            LoadCommand = new RelayCommand(ExecuteLoad, CanExecuteLoad);
            CheckAll受付Command = new RelayCommand(ExecuteCheckAll受付);
            CheckNone受付Command = new RelayCommand(ExecuteCheckNone受付);
            SendCommand = new RelayCommand(ExecuteSend, CanExecuteSend);
            CloseCommand = new RelayCommand(ExecuteClose, CanExecuteClose);

            // Listening to its own changes lets a change in HasErrors put the first error message
            // into StatusText.
            PropertyChanged += NsipsBatchDialogViewModel_PropertyChanged;

            // Setting the start input runs both date validators, so the error state, and with it
            // the command states, exists before the user types anything.
            StartDateInput = "";
            ProgressValue = 0;
            ProgressMax = 100;
            // Load and Send both look at errors in CanExecute, so every change in the error set
            // re-queries them.
            ErrorsChanged += (_, e) =>
            {
                NotifyCanExecuteChanged(LoadCommand);
                NotifyCanExecuteChanged(SendCommand);
            };
        }

        /// <summary>
        /// The setter refreshes all three command states each time a task starts or ends.
        /// </summary>
        private bool IsRunning
        {
            get => isRunning;
            set
            {
                SetProperty(ref isRunning, value);
                NotifyCanExecuteChanged(LoadCommand);
                NotifyCanExecuteChanged(SendCommand);
                NotifyCanExecuteChanged(CloseCommand);
            }
        }

        private string startDateInput;
        /// <summary>
        /// The end date and its text are notified too, because a blank end input falls back to the
        /// start date. For the same reason the end date is validated again here.
        /// </summary>
        public string StartDateInput
        {
            get => startDateInput;
            set
            {
                SetProperty(ref startDateInput, value);
                OnPropertyChanged(nameof(StartDate));
                OnPropertyChanged(nameof(StartDateFormatted));
                OnPropertyChanged(nameof(EndDate));
                OnPropertyChanged(nameof(EndDateFormatted));
                ValidateStartDate();
                ValidateEndDate();
            }
        }

        /// <summary>
        /// Null whenever the input cannot be parsed, which is exactly what the start-date validator
        /// tests.
        /// </summary>
        public DateTime? StartDate => Util.TryParseShortDate(StartDateInput, out var x) ? x : (DateTime?)null;
        public string StartDateFormatted => FormatDate(StartDate);

        private string endDateInput;
        public string EndDateInput
        {
            get => endDateInput;
            set
            {
                SetProperty(ref endDateInput, value);
                OnPropertyChanged(nameof(EndDate));
                OnPropertyChanged(nameof(EndDateFormatted));
                ValidateEndDate();
            }
        }

        /// <summary>
        /// A blank end input takes its value from the start input. An input with fewer than two
        /// slashes, such as year and month only, stands for the last day of that month, while a
        /// full date is used as is. For example, a year/month input naming a 30-day month gives day
        /// 30, so a lone start month covers the whole month.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(EndDateInput) &&
                    Util.TryParseShortDate(StartDateInput, out var x))
                {
                    if (StartDateInput.Count(c => c == '/') < 2)
                        return new DateTime(x.Year, x.Month, DateTime.DaysInMonth(x.Year, x.Month));
                    else
                        return x;
                }
                if (Util.TryParseShortDate(EndDateInput, out var y))
                {
                    if (EndDateInput.Count(c => c == '/') < 2)
                        return new DateTime(y.Year, y.Month, DateTime.DaysInMonth(y.Year, y.Month));
                    else
                        return y;
                }
                return null;
            }
        }
        public string EndDateFormatted => FormatDate(EndDate);

        private void ValidateStartDate()
        {
            ClearError(nameof(StartDateInput));
            if (!StartDate.HasValue)
                SetError("開始日を指定してください", nameof(StartDateInput));
        }

        /// <summary>
        /// Runs after the start validator whenever the start changes, because the range check
        /// compares the two dates. Equal start and end dates pass.
        /// </summary>
        private void ValidateEndDate()
        {
            ClearError(nameof(EndDateInput));
            if (!EndDate.HasValue)
                SetError("終了日を指定してください", nameof(EndDateInput));
            else if (StartDate.HasValue && StartDate.Value > EndDate.Value)
                SetError("終了日には開始日以降を指定してください", nameof(EndDateInput));
        }

        public ICommand LoadCommand { get; }
        public ICommand CheckAllTargetCommand { get; }
        public ICommand CheckNoneTargetCommand { get; }
        public IEnumerable<INsipsBatchTargetViewModel> BatchTargets { get; }
        public ICommand CheckAll受付Command { get; }
        public ICommand CheckNone受付Command { get; }
        /// <summary>
        /// Starts as an empty array rather than null, so the check-all commands and the selection
        /// check can enumerate it before any load.
        /// </summary>
        private IEnumerable<INsips受付ViewModel> _受付List = new INsips受付ViewModel[0];
        public IEnumerable<INsips受付ViewModel> 受付List
        {
            get => _受付List;
            set
            {
                SetProperty(ref _受付List, value);
                NotifyCanExecuteChanged(SendCommand);
            }
        }
        public ICommand SendCommand { get; }
        public ICommand CloseCommand { get; }

        private int progressValue;
        public int ProgressValue { get => progressValue; set => SetProperty(ref progressValue, value); }
        private int progressMax;
        public int ProgressMax { get => progressMax; set => SetProperty(ref progressMax, value); }

        private string statusText;
        public string StatusText { get => statusText; set => SetProperty(ref statusText, value); }

        /// <summary>
        /// Created by each load and kept for Send, which writes its RPPSTMHIST table back.
        /// CanExecuteSend refuses while this is null, so Send stays disabled until the first load.
        /// </summary>
        private ReceptDataSet receptDataSet;


        /// <summary>
        /// Shows the Gregorian year with the era year in parentheses. The era part is formatted
        /// with the era culture and the rest with the Gregorian one. A null date gives an empty
        /// string.
        /// </summary>
        private string FormatDate(DateTime? nullableDate)
        {
            if (!nullableDate.HasValue)
                return "";
            var date = nullableDate.Value;

            var ggyy = date.ToString("ggyy", Util.Get和暦Culture());
            var format = $"yyyy年({ggyy}年)MM月dd日";
            return date.ToString(format, Util.Get西暦Culture());
        }

        private void ExecuteCheckAllTarget()
        {
            foreach (var x in BatchTargets)
                x.IsChecked = true;
        }

        private void ExecuteCheckNoneTarget()
        {
            foreach (var x in BatchTargets)
                x.IsChecked = false;
        }

        /// <summary>
        /// Only the two date inputs are checked, so loading is allowed even when no target or 受付 is
        /// selected.
        /// </summary>
        private bool CanExecuteLoad()
        {
            if (IsRunning)
                return false;
            if (GetErrors(nameof(StartDateInput)).OfType<string>().Any())
                return false;
            if (GetErrors(nameof(EndDateInput)).OfType<string>().Any())
                return false;
            return true;
        }

        /// <summary>
        /// The load runs on a thread-pool thread so the UI thread stays free.
        /// </summary>
        private async void ExecuteLoad()
        {
            await Task.Run(Load受付List);
        }

        /// <summary>
        /// StartDate.Value and EndDate.Value rely on CanExecuteLoad having refused to run while
        /// either date input had an error.
        /// </summary>
        void Load受付List()
        {
            IsRunning = true;
            try
            {
                // A fresh data set for each load, so a second load replaces the data that Send
                // would later save.
                receptDataSet = new ReceptDataSet();
                StatusText = "読み込み中...";
                // The dates go to the loader in short string form, and the two callbacks let the
                // loader set the progress bar's value and maximum.
                DBLoader.Load(
                    Util.DateToShortString(StartDate.Value), Util.DateToShortString(EndDate.Value),
                    receptDataSet, x => ProgressValue = x, x => ProgressMax = x);

                var modelSet = new ModelSetForEdit(receptDataSet);

                // Every child of every patient becomes one row, sorted by 調剤日 and then by patient
                // ID. Each row is subscribed so that unchecking all of them raises a selection
                // error.
                受付List = modelSet.患者List.SelectMany(x => x.Children)
                    .OrderBy(x => x.調剤日)
                    .ThenBy(x => x.患者.ID)
                    .Select(x =>
                    {
                        var 受付 = new Nsips受付ViewModel(x, Messenger);
                        受付.PropertyChanged += 受付Vm_PropertyChanged;
                        return 受付;
                    })
                    .ToArray();

                // Returns the progress bar to its idle range of 0 out of 100.
                ProgressValue = 0;
                ProgressMax = 100;
                StatusText = "受付を読み込みました";
            }
            finally
            {
                // In finally, so the commands are enabled again even if loading throws.
                IsRunning = false;
            }
        }

        /// <summary>
        /// Rows start checked, so this error appears only after the user unchecks the last one, and
        /// checking any row clears it.
        /// </summary>
        private void 受付Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ClearError(nameof(受付List));
            if (!受付List.Any(x => x.IsChecked))
                SetError("受付を選択してください", nameof(受付List));
        }

        private void ExecuteCheckAll受付()
        {
            foreach (var x in 受付List)
                x.IsChecked = true;
        }

        private void ExecuteCheckNone受付()
        {
            foreach (var x in 受付List)
                x.IsChecked = false;
        }

        /// <summary>
        /// Unlike loading, any error blocks sending: an invalid date range, no checked target, or
        /// no checked 受付.
        /// </summary>
        private bool CanExecuteSend()
        {
            if (IsRunning)
                return false;
            if (受付List == null)
                return false;
            if (receptDataSet == null)
                return false;
            return !HasErrors;
        }

        /// <summary>
        /// The completion message box is sent only after the background send has returned without
        /// throwing.
        /// </summary>
        private async void ExecuteSend()
        {
            await Task.Run(SendNsips);
            Messenger.Send(new MessageBoxMessage("出力完了しました。"), Token);
        }

        private bool CanExecuteClose() => !IsRunning;

        private void ExecuteClose()
        {
            Messenger.Send(new DialogResultMessage(false), Token);
        }

        private void SendNsips()
        {
            IsRunning = true;
            try
            {
                StatusText = "コード割り当て中";

                // The local name hides the property. The selection is a deferred query, so
                // AttachCodes and SendBatch each enumerate it and see the rows checked at that
                // moment, while the targets are fixed by ToArray.
                var 受付List = this.受付List.Where(x => x.IsChecked).Select(x => x.受付);
                var targets = BatchTargets.Where(x => x.IsChecked).Select(x => x.Target).ToArray();

                // The manager comes from the global service locator, not from the constructor.
                var nsipsService = Ioc.Default.GetService<INsipsManager>();

                nsipsService.AttachCodes(受付List, x => ProgressValue = x, x => ProgressMax = x);

                // The loaded data set's RPPSTMHIST table is written to the database after codes
                // are attached and before anything is sent.
                using (var adapter = new RPPSTMHISTTableAdapter())
                    adapter.Update(receptDataSet.RPPSTMHIST);

                StatusText = "データ出力中";
                nsipsService.SendBatch(受付List, targets, x => ProgressValue = x, x => ProgressMax = x);

                ProgressValue = 0;
                ProgressMax = 100;
                StatusText = "出力が完了しました。";
            }
            finally
            {
                // In finally, so Load, Send and Close become available again even if sending
                // throws.
                IsRunning = false;
            }
        }

        private void NsipsBatchDialogViewModel_PropertyChanged(
            object sender, PropertyChangedEventArgs e)
        {
            // Only changes to HasErrors are acted on, and all other property names pass through.
            switch (e.PropertyName)
            {
                case nameof(HasErrors):
                    StatusText = GetFirstError();
                    break;
            }
        }

        /// <summary>
        /// Runs on any property change of a target row. If no target is checked, an error keyed to
        /// BatchTargets is set, which blocks Send.
        /// </summary>
        private void TargetVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ClearError(nameof(BatchTargets));
            if (!BatchTargets.Any(x => x.IsChecked))
                SetError("送信先を指定してください", nameof(BatchTargets));
        }

        public class TargetViewModel : ViewModelBase, INsipsBatchTargetViewModel
        {
            public TargetViewModel(INsipsTarget target,IMessenger messenger) : base(messenger)
            {
                Target = target;
                IsChecked = target.IsEnabled;
                Label = target.Name;
            }
            public INsipsTarget Target { get; }
            private bool isChecked;
            public bool IsChecked { get => isChecked; set => SetProperty(ref isChecked, value); }
            public string Label { get; }
        }

        /// <summary>
        /// The hospital name comes from the first child only, while the doctor names of all
        /// children are joined with spaces. Every row starts checked, so a fresh load selects
        /// everything.
        /// </summary>
        public class Nsips受付ViewModel : ViewModelBase, INsips受付ViewModel
        {
            public Nsips受付ViewModel(I受付 x,IMessenger messenger) : base(messenger)
            {
                受付 = x;
                調剤日 = Util.DateToShortString(x.調剤日);
                患者名 = x.患者.氏名;
                病院名 = x.Children.FirstOrDefault()?.医療機関?.名称;
                医師名 = string.Join(" ", x.Children.Select(y => y.医師.氏名));
                IsChecked = true;
            }
            public I受付 受付 { get; }
            private bool isChecked;
            public bool IsChecked { get => isChecked; set => SetProperty(ref isChecked, value); }
            public string 調剤日 { get; }
            public string 患者名 { get; }
            public string 病院名 { get; }
            public string 医師名 { get; }
        }
    }

}
