/*
 * Shows one prescription database row as a list item and a detail sheet, and runs four cancellable
 * service operations on it: reception cancel, dispensing-result cancel, collection and collection
 * undo. Most display values come straight from the row, but patient and insurance fields come from
 * a prescription document parsed on first read, or else from a comma-separated dispensing document
 * split into records on first need. Each async command's IsRunning change refreshes Loading, which
 * every CanExecute consults, so the buttons reflect whether an operation is in progress. When an
 * operation finishes, a result-list dialog view model is sent over the messenger, and Status and
 * Details notifications refresh the bound view.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Models.PrescriptionProtocol;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// One prescription row with lazy detail fields and four cancellable async service operations.
    /// </summary>
    public class PrescriptionViewModel : ViewModelBase, IPrescriptionViewModel
    {
        /// <summary>
        /// Used only to prompt for the collection reason before the collection call.
        /// </summary>
        private readonly Services.ICommonDialogService commonDialogService;
        private readonly IEditDataFactory editDataFactory;
        /// <summary>
        /// These factories are called on every show, so each dialog gets a new view model.
        /// </summary>
        private readonly Func<I電子処方せん明細DialogViewModel> create電子処方せん明細DialogViewModel;
        private readonly Func<IResultListDialogViewModel> createResultListDialogViewModel;
        /// <summary>
        /// Kept typed as IAsyncRelayCommand so the class can read IsRunning and call Cancel; the
        /// public properties expose them only as ICommand.
        /// </summary>
        private readonly IAsyncRelayCommand 受付取消AsyncCommand;
        private readonly IAsyncRelayCommand 調剤結果取消AsyncCommand;
        private readonly IAsyncRelayCommand 回収AsyncCommand;
        private readonly IAsyncRelayCommand 回収UndoAsyncCommand;

        public PrescriptionViewModel(IMessenger messenger, Services.ICommonDialogService commonDialogService, IEditDataFactory editDataFactory, Func<I電子処方せん明細DialogViewModel> create電子処方せん明細DialogViewModel, Func<IResultListDialogViewModel> createResultListDialogViewModel) : base(messenger)
        {
            this.commonDialogService = commonDialogService;
            this.editDataFactory = editDataFactory;
            this.create電子処方せん明細DialogViewModel = create電子処方せん明細DialogViewModel;
            this.createResultListDialogViewModel = createResultListDialogViewModel;

            // ShowCommand is a plain RelayCommand, so it never contributes to Loading, but its
            // CanExecute still disables it while an operation runs.
            ShowCommand = new RelayCommand(ExecuteShow, CanExecuteShow);
            受付取消AsyncCommand = new AsyncRelayCommand(Execute受付取消, CanExecute受付取消);
            // Every async command reports IsRunning so that Loading and all CanExecute states
            // refresh together, which blocks a second operation while one runs.
            受付取消AsyncCommand.PropertyChanged += OnAsyncRelayCommandPropertyChanged;
            調剤結果取消AsyncCommand = new AsyncRelayCommand(Execute調剤結果取消, CanExecute調剤結果取消);
            調剤結果取消AsyncCommand.PropertyChanged += OnAsyncRelayCommandPropertyChanged;
            回収AsyncCommand = new AsyncRelayCommand(Execute回収, CanExecute回収);
            回収AsyncCommand.PropertyChanged += OnAsyncRelayCommandPropertyChanged;
            回収UndoAsyncCommand = new AsyncRelayCommand(Execute回収Undo, CanExecute回収Undo);
            回収UndoAsyncCommand.PropertyChanged += OnAsyncRelayCommandPropertyChanged;
            // The interrupt command is synchronous; its CanExecute is the exact inverse of the
            // others' Loading guard.
            中断Command = new RelayCommand(Execute中断, CanExecute中断);
        }

        /// <summary>
        /// Must be set before any property or command is used; the default! value would throw on
        /// first access.
        /// </summary>
        public IPrescriptionDBRow Row { private get; set; } = default!;

        private void OnAsyncRelayCommandPropertyChanged(object? source, PropertyChangedEventArgs e)
        {
            // Other async command property changes are ignored; only the start and end of a run
            // matter here.
            if (e.PropertyName == nameof(IAsyncRelayCommand.IsRunning))
            {
                OnPropertyChanged(nameof(Loading));
                NotifyCanExecuteChanged(ShowCommand);
                NotifyCanExecuteChanged(受付取消Command);
                NotifyCanExecuteChanged(調剤結果取消Command);
                NotifyCanExecuteChanged(回収Command);
                NotifyCanExecuteChanged(回収UndoCommand);
                NotifyCanExecuteChanged(中断Command);
            }
        }

        /// <summary>
        /// The status enum is shown by its member name.
        /// </summary>
        public string Status => Row.Status.ToString();
        /// <summary>
        /// Missing dates become empty strings rather than null, so these three properties never
        /// return null.
        /// </summary>
        public string 交付日 => FormatOptionDate(Row.IssueDate);
        public string 調剤日 => FormatOptionDate(Row.DispensingDate);
        public string 調剤結果登録日 => FormatOptionDate(Row.RegisteredAt);
        /// <summary>
        /// Each patient field prefers the parsed prescription and falls back to the dispensing
        /// record when no prescription document exists.
        /// </summary>
        public string? 氏名 => Prescription is not null ? Prescription.患者漢字氏名 : GetDispensingField("1", 1);
        /// <summary>
        /// The two branches convert differently: the parsed gender is printed by its enum ToString,
        /// while the fallback converts a numeric code, and an unparsable code gives "".
        /// </summary>
        public string 性別 => Prescription is not null ? Prescription.患者性別.ToString() : FormatEnum<男女区分コード>(GetDispensingField("1", 2));
        /// <summary>
        /// Both branches end in the same era-annotated format as the row dates.
        /// </summary>
        public string 生年月日 => Prescription is not null ? FormatDate(Prescription.患者生年月日) : FormatDate(GetDispensingField("1", 3));
        public string? 医療機関 => Prescription is not null ? Prescription.医療機関名称 : GetDispensingField("51", 1);
        public string? 医師 => Prescription is not null ? Prescription.医師漢字氏名 : GetDispensingField("55", 1);

        private bool prescriptionLoaded;
        private ModelInterfaces.PrescriptionCSV.IPrescriptionCSV? prescription;

        /// <summary>
        /// Parsed at most once; prescriptionLoaded also caches a null result, so a row without a
        /// prescription is not checked again. Row changes after the first read are not seen.
        /// </summary>
        private ModelInterfaces.PrescriptionCSV.IPrescriptionCSV? Prescription
        {
            get
            {
                if (!prescriptionLoaded)
                {
                    // With no prescription XML the field stays null and every patient property
                    // uses the dispensing fallback.
                    if (Row.PrescriptionXML is not null)
                    {
                        prescription = Models.PrescriptionCSV.PrescriptionCSV.Parse(Row.PrescriptionXML.Prescription.PrescriptionDocument, editDataFactory);
                    }
                    // The flag is set only after Parse returns, so if Parse throws, the next read
                    // tries to parse again.
                    prescriptionLoaded = true;
                }
                return prescription;
            }
        }

        /// <summary>
        /// A fresh iterator on each read, so raising PropertyChanged for Details is enough to
        /// rebuild the list from the current Row.
        /// </summary>
        public IEnumerable<IPrescriptionDetailItemViewModel> Details
        {
            get
            {
                yield return new PrescriptionDetailItemViewModel(Messenger, "状態", Status);
                yield return new PrescriptionDetailItemViewModel(Messenger, "交付日", 交付日);
                yield return new PrescriptionDetailItemViewModel(Messenger, "調剤日", 調剤日);
                yield return new PrescriptionDetailItemViewModel(Messenger, "調剤結果登録日", 調剤結果登録日);
                yield return new PrescriptionDetailItemViewModel(Messenger, "氏名", 氏名);
                yield return new PrescriptionDetailItemViewModel(Messenger, "性別", 性別);
                yield return new PrescriptionDetailItemViewModel(Messenger, "生年月日", 生年月日);
                yield return new PrescriptionDetailItemViewModel(Messenger, "医療機関", 医療機関);
                yield return new PrescriptionDetailItemViewModel(Messenger, "医師", 医師);
                // Insurance type and the insured/dependent item have no dispensing fallback, so
                // they are null whenever there is no prescription document.
                yield return new PrescriptionDetailItemViewModel(Messenger, "保険種別", Prescription?.保険種別?.ToString());
                // The fallback reads the type "6" record: index 2 insurer number, 3 symbol, 4
                // number, 5 branch number.
                yield return new PrescriptionDetailItemViewModel(Messenger, "保険者番号", Prescription is not null ? Prescription.保険者番号 : GetDispensingField("6", 2));
                yield return new PrescriptionDetailItemViewModel(Messenger, "記号", Prescription is not null ? Prescription.被保険者証記号 : GetDispensingField("6", 3));
                yield return new PrescriptionDetailItemViewModel(Messenger, "番号", Prescription is not null ? Prescription.被保険者証番号 : GetDispensingField("6", 4));
                yield return new PrescriptionDetailItemViewModel(Messenger, "枝番", Prescription is not null ? Prescription.被保険者証枝番 : GetDispensingField("6", 5));
                yield return new PrescriptionDetailItemViewModel(Messenger, "本人家族", Prescription?.被保険者_被扶養者.宣言名());
                // The two IDs always come from the row, whichever document exists.
                yield return new PrescriptionDetailItemViewModel(Messenger, "処方せんID", Row.PrescriptionId);
                yield return new PrescriptionDetailItemViewModel(Messenger, "調剤結果ID", Row.DispensingResultId);
            }
        }

        /// <summary>
        /// True while any of the four service operations is running; it drives the busy state and
        /// both enables 中断 and disables the others.
        /// </summary>
        public bool Loading => 受付取消AsyncCommand.IsRunning || 調剤結果取消AsyncCommand.IsRunning || 回収AsyncCommand.IsRunning || 回収UndoAsyncCommand.IsRunning;

        public ICommand ShowCommand { get; }
        public ICommand 受付取消Command => 受付取消AsyncCommand;
        public ICommand 調剤結果取消Command => 調剤結果取消AsyncCommand;
        public ICommand 回収Command => 回収AsyncCommand;
        public ICommand 回収UndoCommand => 回収UndoAsyncCommand;
        public ICommand 中断Command { get; }

        private string FormatDate(DateTime d)
        {
            // The DateTime format keeps "{0}" as literal text, and string.Format then fills it
            // with the era-year text produced by "gyy" and shortened by EraLongToShort.
            return string.Format(d.ToString("yyyy({0})/MM/dd", Util.Get西暦Culture()), Util.EraLongToShort(d.ToString("gyy", Util.Get和暦Culture())));
        }

        private string FormatOptionDate(DateTime? d)
        {
            // A null date gives "" instead of a formatted string.
            if (d is not null)
            {
                return FormatDate(d.Value);
            }

            return "";
        }

        private bool CanExecuteShow()
        {
            return !Loading;
        }

        private void ExecuteShow()
        {
            var vm = create電子処方せん明細DialogViewModel();
            // Either document is passed as null when the row has no XML of that kind.
            vm.SetData(
                Row.PrescriptionId,
                Row.PrescriptionXML?.Prescription.PrescriptionDocument,
                Row.DispensingResultId,
                Row.DispensingXML?.Dispensing.DispensingDocument
                );

            var message = new ShowChildScreenMessage<I電子処方せん明細DialogViewModel>(vm);
            // Sent with this view model's token, so the child screen opens only through a receiver
            // registered on that token.
            Messenger.Send(message, Token);
        }

        private void ShowResultList(IEnumerable<ResultItem> resultList, string msg, string title)
        {
            // Shared by all four operations; a new dialog view model is created for each result.
            var vm = createResultListDialogViewModel();

            vm.SetData(resultList, msg, title);

            var message = new ShowChildScreenMessage<IResultListDialogViewModel>(vm);
            Messenger.Send(message, Token);
        }

        private bool CanExecute受付取消()
        {
            // Reception cancel is offered only while the prescription is in the 調剤中 state.
            return !Loading && Row.Status == PrescriptionStatus.調剤中;
        }

        private async Task Execute受付取消(CancellationToken token)
        {
            // The token belongs to this command, so 中断 cancels it through
            // AsyncRelayCommand.Cancel.
            IEnumerable<ResultItem> result = await Row.処方せん受付取消(token);

            string msg, title;
            // Warnings still count as success; only an Error-level result shows the failure text.
            if (ResultList.Level(result) != ResultItemLevel.Error)
            {
                msg = "電子処方せんの受付を取消しました。";
                title = "取消成功";
            }
            else
            {
                msg = "電子処方せんの受付取消に失敗しました。";
                title = "取消失敗";
            }

            ShowResultList(result, msg, title);

            // Status may have changed, so the commands that depend on it are re-evaluated after
            // the dialog is shown.
            NotifyCanExecuteChanged(受付取消Command);
            NotifyCanExecuteChanged(回収Command);

            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(Details));
        }

        private bool CanExecute調剤結果取消()
        {
            // Enabled whenever a dispensing result ID exists, whatever the status.
            return !Loading && !string.IsNullOrEmpty(Row.DispensingResultId);
        }

        private async Task Execute調剤結果取消(CancellationToken token)
        {
            IEnumerable<ResultItem> result = await Row.調剤結果取消(token);

            string msg, title;
            if (ResultList.Level(result) != ResultItemLevel.Error)
            {
                msg = "登録済みの調剤結果を取り消しました。";
                title = "取消成功";
            }
            else
            {
                msg = "登録済みの調剤結果を取り消しに失敗しました。";
                title = "取消失敗";
            }

            ShowResultList(result, msg, title);

            // Only this command and Details are refreshed here; Status is not raised, so a status
            // change from this operation appears only in the detail list.
            NotifyCanExecuteChanged(調剤結果取消Command);

            OnPropertyChanged(nameof(Details));
        }

        private bool CanExecute回収()
        {
            // Uses the same state condition as reception cancel, so both are enabled or disabled
            // together.
            return !Loading && Row.Status == PrescriptionStatus.調剤中;
        }

        private async Task Execute回収(CancellationToken token)
        {
            // A null reason means the prompt was cancelled, and nothing is sent to the service.
            var reason = commonDialogService.Prompt("回収理由", "回収理由");

            if (reason is null)
            {
                return;
            }

            // Only null stops the call; an empty reason string is still sent.
            IEnumerable<ResultItem> result = await Row.処方せん回収(reason, token);

            string msg, title;
            if (ResultList.Level(result) != ResultItemLevel.Error)
            {
                msg = "電子処方せんを回収しました。";
                title = "回収成功";
            }
            else
            {
                msg = "電子処方せんの回収に失敗しました。";
                title = "回収失敗";
            }

            ShowResultList(result, msg, title);

            // Collection can move the row out of 調剤中 and into 無効, so reception cancel, collection
            // and undo all need their CanExecute re-evaluated.
            NotifyCanExecuteChanged(受付取消Command);
            NotifyCanExecuteChanged(回収Command);
            NotifyCanExecuteChanged(回収UndoCommand);

            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(Details));
        }

        private bool CanExecute回収Undo()
        {
            // Undo is offered only for rows in the 無効 state.
            return !Loading && Row.Status == PrescriptionStatus.無効;
        }

        private async Task Execute回収Undo(CancellationToken token)
        {
            IEnumerable<ResultItem> result = await Row.処方せん回収Undo(token);

            string msg, title;
            if (ResultList.Level(result) != ResultItemLevel.Error)
            {
                msg = "電子処方せん回収をUNDOしました。";
                title = "回収UNDO成功";
            }
            else
            {
                msg = "電子処方せん回収のUNDOに失敗しました。";
                title = "回収UNDO失敗";
            }

            ShowResultList(result, msg, title);

            NotifyCanExecuteChanged(受付取消Command);
            NotifyCanExecuteChanged(回収Command);
            NotifyCanExecuteChanged(回収UndoCommand);

            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(Details));
        }

        private bool CanExecute中断()
        {
            // Enabled exactly while one of the async commands reports IsRunning.
            return Loading;
        }

        /// <summary>
        /// Cancelling all four is harmless because only the running command holds a live token.
        /// </summary>
        private void Execute中断()
        {
            受付取消AsyncCommand.Cancel();
            調剤結果取消AsyncCommand.Cancel();
            回収AsyncCommand.Cancel();
            回収UndoAsyncCommand.Cancel();
        }

        /// <summary>
        /// Maps a record type to its split fields; built once per view model and never cleared,
        /// like the parsed prescription.
        /// </summary>
        private Dictionary<string, string[]>? dispensingRecords;

        /// <summary>
        /// Returns "" when there is no dispensing document or no record of the given type; a record
        /// shorter than fieldIndex still throws.
        /// </summary>
        private string GetDispensingField(string recordType, int fieldIndex)
        {
            // Checked before the cache, so a row without dispensing XML never builds the
            // dictionary.
            if (Row.DispensingXML is null)
            {
                return "";
            }

            if (dispensingRecords is null)
            {
                dispensingRecords = new Dictionary<string, string[]>();
                // Later lines with the same record type overwrite earlier ones, so only the last
                // record of each type is used. Lines split on '\n' can keep a trailing '\r' on the
                // last field.
                foreach (string line in Row.DispensingXML.Dispensing.DispensingDocument.Split('\n'))
                {
                    // A blank line gives a record under the key "", which no caller asks for.
                    var recs = line.Split(',');
                    dispensingRecords[recs[0]] = recs;
                }
            }

            if (!dispensingRecords.ContainsKey(recordType))
            {
                return "";
            }

            // For example, ("1", 3) returns the fourth comma field of the last type "1" record; if
            // that record has only three fields, this throws IndexOutOfRangeException.
            return dispensingRecords[recordType][fieldIndex];
        }

        private static string FormatEnum<T>(string code) where T : Enum
        {
            // "" or a non-numeric code like "abc" fails TryParse and gives an empty string instead
            // of an exception.
            if (int.TryParse(code, out int value))
            {
                return Enum.ToObject(typeof(T), value).ToString();
            }

            return "";
        }

        private static string FormatDate(string code)
        {
            // Only exact yyyyMMdd text parses; "2024-01-05" or an empty field gives "".
            if (DateTime.TryParseExact(code, "yyyyMMdd", Util.Get西暦Culture(), DateTimeStyles.AssumeLocal, out DateTime dt))
            {
                return string.Format(dt.ToString("yyyy({0})/MM/dd", Util.Get西暦Culture()), Util.EraLongToShort(dt.ToString("gyy", Util.Get和暦Culture())));
            }

            return "";
        }
    }
}
