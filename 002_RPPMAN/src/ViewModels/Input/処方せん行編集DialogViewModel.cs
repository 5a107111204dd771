/*
 * Backs a modal dialog that edits one I処方せん row. LoadFromModel or NewData fills the date, 指示種別,
 * split and free-text fields, and picks a 医療機関 and a 医師 from lists loaded from the MEDMAS and
 * MEDDOC tables; SaveToModel writes these values back. Both lists are shown through default
 * ICollectionViews: each view's current item is the selection, and its Filter is rebuilt by
 * Search医療機関 or Search医師. The 医師 filter keys on the selected 医療機関, so every 医療機関 change reruns it.
 * The State property switches among basic editing, two selection modes and two record-edit modes,
 * setting the enabled flags and status text and re-querying the commands, while SetError and
 * ClearError keep the validation state that CloseCommand checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Properties;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Views;
using RPPMAN.Views.Input;
using CommunityToolkit.Mvvm.Input;

namespace RPPMAN.ViewModels.Input
{
    /// <summary>
    /// Implements IInputControl&lt;I処方せん&gt; through LoadFromModel and SaveToModel, while NewData
    /// prepares a blank row from an I受付. Dispose only writes the splitter positions back to
    /// Settings.Default.
    /// </summary>
    public class 処方せん行編集DialogViewModel
        : ViewModelBase
        , I処方せん行編集DialogViewModel
        , IInputControl<I処方せん>
    {
        /// <summary>
        /// Shows the error and confirmation boxes; callers block on the returned task until the box
        /// is closed.
        /// </summary>
        private readonly IDialogService dialogService;

        public RPPMAN.Views.受付内容ListControl OwnerControl { get; set; }
        /// <summary>
        /// When set, Execute医療機関新規 and Execute医師新規 prefill the new record from this object; when
        /// null, the new record starts blank.
        /// </summary>
        public RPPMAN.ModelInterfaces.PrescriptionCSV.IPrescriptionCSV PrescriptionFile { get; set; }

        public event EventHandler ValueChanged;
        protected void RaiseValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Pairs a 指示種別コード with its display text; ToString returns the text, so list controls show
        /// the label rather than the type name.
        /// </summary>
        public class 指示種別ViewModel : I指示種別ViewModel
        {
            public 指示種別ViewModel(指示種別コード code, string text)
            {
                this.code = code;
                this.text = text;
            }
            public 指示種別コード Code { get { return code; } }
            public override string ToString()
            {
                return text;
            }
            private readonly string text;
            private readonly 指示種別コード code;
        }

        /// <summary>
        /// Fixed choices offered by 指示種別List. The first entry, なし, is the default chosen in the
        /// constructor, and it makes SaveToModel store null split fields.
        /// </summary>
        private readonly 指示種別ViewModel[] _指示種別List = new 指示種別ViewModel[]
        {
            new 指示種別ViewModel(指示種別コード.なし      , "----"      ),
            new 指示種別ViewModel(指示種別コード.分割指示  , "分割指示"  ),
            new 指示種別ViewModel(指示種別コード.リフィル  , "リフィル"  )
        };

        /// <summary>
        /// The order of steps matters here: the lists must exist before GetDefaultView wraps them,
        /// and every command must exist before State is assigned, because the State setter
        /// re-queries all of them.
        /// </summary>
        public 処方せん行編集DialogViewModel(
            IDialogService dialogService,
            IMessenger messenger
        )
            : base(messenger)
        {
            _医療機関List = new 医療機関ViewModelList(Messenger);
            _医師List = new 医師ViewModelList(Messenger);

            this.dialogService = dialogService;

            医療機関検索Command = new RelayCommand(Execute医療機関検索, CanExecute医療機関検索);
            医療機関新規Command = new RelayCommand(Execute医療機関新規, CanExecute医療機関新規);
            医療機関編集Command = new RelayCommand(Execute医療機関編集, CanExecute医療機関編集);
            医療機関登録Command = new RelayCommand(Execute医療機関登録, CanExecute医療機関登録);
            医療機関中止Command = new RelayCommand(Execute医療機関中止, CanExecute医療機関中止);

            医師検索Command = new RelayCommand(Execute医師検索, CanExecute医師検索);
            医師新規Command = new RelayCommand(Execute医師新規, CanExecute医師新規);
            医師編集Command = new RelayCommand(Execute医師編集, CanExecute医師編集);
            医師削除Command = new RelayCommand(Execute医師削除, CanExecute医師削除);
            医師登録Command = new RelayCommand(Execute医師登録, CanExecute医師登録);
            医師中止Command = new RelayCommand(Execute医師中止, CanExecute医師中止);

            CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);

            NewCommand = new RelayCommand(ExecuteNew, CanExecuteNew);
            EditCommand = new RelayCommand(ExecuteEdit, CanExecuteEdit);
            CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);

            // CloseCommand(true) depends on HasErrors, so both Close and Cancel are re-queried
            // whenever any property's error set changes.
            ErrorsChanged += (_, e) =>
            {
                NotifyCanExecuteChanged(CloseCommand);
                NotifyCanExecuteChanged(CancelCommand);
            };

            // The default view is the one WPF bindings to _医療機関List use, so its current item is
            // what the UI shows as selected and what Selected医療機関 reads.
            _医療機関ListView = CollectionViewSource.GetDefaultView(_医療機関List);
            // Runs after every selection move: it copies the name into the search box, reruns the
            // 医師 filter for the new 医療機関 ID, and sets an error when the selection is null or has
            // no Row (a marker item). It then subscribes to the new item's ErrorsChanged so that
            // 医療機関登録Command tracks the item's own validation.
            _医療機関ListView.CurrentChanged += (_, e) =>
            {
                医療機関検索 = Selected医療機関?.医療機関名;
                Search医師();

                OnPropertyChanged("Selected医療機関");
                ClearError("Selected医療機関");
                if (Selected医療機関?.Row == null)
                {
                    SetError("医療機関が選択されていません。", "Selected医療機関");
                }

                if (Selected医療機関 != null)
                {
                    Selected医療機関.ErrorsChanged += Selected医療機関_ErrorsChanged;
                }

                NotifyCanExecuteChanged(医療機関編集Command);
                NotifyCanExecuteChanged(医師新規Command);
                NotifyCanExecuteChanged(NewCommand);
                NotifyCanExecuteChanged(EditCommand);
            };
            // CurrentChanging fires before the item moves, so Selected医療機関 is still the old item
            // here; this unsubscribe pairs with the subscribe in CurrentChanged.
            _医療機関ListView.CurrentChanging += (_, e) =>
            {
                if (Selected医療機関 != null)
                {
                    Selected医療機関.ErrorsChanged -= Selected医療機関_ErrorsChanged;
                }
            };

            _医師ListView = CollectionViewSource.GetDefaultView(_医師List);
            // Mirrors the 医療機関 handler: it copies the name to the search box, sets an error when
            // no real 医師 row is selected, and hooks the new item's ErrorsChanged for 医師登録Command.
            _医師ListView.CurrentChanged += (_, e) =>
            {
                医師検索 = Selected医師?.医師名;

                OnPropertyChanged("Selected医師");
                ClearError("Selected医師");
                if (Selected医師?.Row == null)
                {
                    SetError("医師が選択されていません。", "Selected医師");
                }

                if (Selected医師 != null)
                {
                    Selected医師.ErrorsChanged += Selected医師_ErrorsChanged;
                }

                NotifyCanExecuteChanged(医師編集Command);
                NotifyCanExecuteChanged(医師削除Command);
                NotifyCanExecuteChanged(EditCommand);
            };
            // Detaches from the outgoing 医師 before the current item moves, pairing with the
            // subscribe above.
            _医師ListView.CurrentChanging += (_, e) =>
            {
                if (Selected医師 != null)
                {
                    Selected医師.ErrorsChanged -= Selected医師_ErrorsChanged;
                }
            };

            // Restores the splitter positions that Dispose saved.
            Split1Distance = Settings.Default.処方せんSplit1Distance;
            Split2Distance = Settings.Default.処方せんSplit2Distance;
            Split3Distance = Settings.Default.処方せんSplit3Distance;

            State = 処方せん行編集DialogViewModelStates.基本情報編集;

            // Going through the setter also runs Validate分割指示, which clears both split errors
            // because the kind is なし.
            指示種別 = 指示種別List.First();

         }

        private void Selected医療機関_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            NotifyCanExecuteChanged(医療機関登録Command);
        }

        private void Selected医師_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            NotifyCanExecuteChanged(医師登録Command);
        }

        /// <summary>
        /// The casts truncate the fractional part, so a distance of 212.6 is stored as 212.
        /// </summary>
        public void Dispose()
        {
            Settings.Default.処方せんSplit1Distance = (int)Split1Distance;
            Settings.Default.処方せんSplit2Distance = (int)Split2Distance;
            Settings.Default.処方せんSplit3Distance = (int)Split3Distance;
        }

        /// <summary>
        /// Prepares a new row with today's date. If 受付 already has a child 処方せん, that child's 医療機関
        /// is selected and locked, and both filters are applied. Otherwise the filters leave only
        /// the new-医療機関 marker and no 医師 at all, so the user must create a 医療機関 first.
        /// </summary>
        public void NewData(I受付 受付)
        {
            交付日 = Util.DateToShortString(DateTime.Today);

            _医療機関List.Load(受付.MEDMAS);
            var 処方せん = 受付.Children.FirstOrDefault();
            if (処方せん != null)
            {
                var 医療機関ID = 処方せん.医療機関.ID.ToString();

                // First throws InvalidOperationException if no loaded 医療機関ViewModel has this ID.
                Selected医療機関 = 医療機関List.OfType<医療機関ViewModel>().First(x => x.ID == 医療機関ID);

                Is医療機関Enabled = false;
            }
            else
            {
                Selected医療機関 = null;

                Is医療機関Enabled = true;
            }

            _医師List.Load(受付.MEDDOC);

            // Leaves no 医師 selected, so the user has to pick one before the error state allows OK.
            Selected医師 = null;

            if (処方せん != null)
            {
                Search医療機関();
                Search医師();
            }
            else
            {
                // Only the add-new marker passes, and the 医師 filter rejects every item.
                _医療機関ListView.Filter = (x) => x is 新規医療機関MarkerViewModel;
                _医師ListView.Filter = (x) => false;
            }
        }

        /// <summary>
        /// Copies a stored row into the dialog. 処方せん受付 is the first child of the model's 処方せん受付,
        /// and it supplies the 医療機関 that both the selection and the 医師 match use.
        /// </summary>
        public void LoadFromModel(I処方せん model)
        {
            var 処方せん = model;

            交付日 = Util.DateToShortString(処方せん.処方日);

            var 処方せん受付 = 処方せん.処方せん受付.Children.First();

            後発品への変更不可 = 処方せん.後発品変更不可;

            // 指示種別 is set before 分割指示回 and 分割指示回数. Each setter reruns Validate分割指示, so only the
            // result of the last assignment remains.
            指示種別 = 指示種別List.FirstOrDefault(x => x.Code == 処方せん.指示種別);
            分割指示回 = 処方せん.分割回;
            分割指示回数 = 処方せん.分割指示回数;
            // A row stored as なし but with a non-null 分割指示回数 is shown as 分割指示, so the stored count
            // stays visible and validated.
            if ((処方せん.指示種別 == 指示種別コード.なし) && (分割指示回数 != null))
            {
                指示種別 = 指示種別List.FirstOrDefault(x => x.Code == 指示種別コード.分割指示);
            }

            疑義照会結果 = 処方せん.疑義照会結果;

            _医療機関List.Load(処方せん.処方せん受付.MEDMAS);
            var 医療機関ID = 処方せん受付.医療機関?.ID;
            if (医療機関ID != null)
            {
                // FirstOrDefault yields null for an unknown ID, which leaves no selection and sets
                // the "not selected" error.
                Selected医療機関 = 医療機関List.OfType<医療機関ViewModel>().FirstOrDefault(x => x.ID == 医療機関ID.ToString());
            }

            _医師List.Load(処方せん.処方せん受付.MEDDOC);
            var 医師ID = 処方せん.医師?.ID;
            if (医師ID != null)
            {
                var doccode = 医師ID.doccode.ToString();
                // The match needs both the 医療機関ID of the first child and the doccode, so a 医師
                // under another 医療機関 with the same code is not picked.
                Selected医師 = 医師List.OfType<医師ViewModel>().FirstOrDefault(x => x.医療機関ID == 医療機関ID && x.ID == doccode);
            }

            // Only the first child row may change the 医療機関; every later row shows it read-only.
            Is医療機関Enabled = 処方せん == 処方せん受付;

            // The CurrentChanged handlers have already put the selected names into the search
            // boxes, so these calls narrow each list to entries that match the selection and move
            // focus to them.
            Execute医療機関検索();
            Execute医師検索();
        }

        /// <summary>
        /// Precondition: Selected医療機関 and Selected医師 must be real view models with rows, or the
        /// casts below yield null and throw. CloseCommand(true) only runs when HasErrors is false,
        /// and that rules out both missing selections.
        /// </summary>
        public void SaveToModel(I処方せん model)
        {
            var 処方せん = model;
            var MEDMASDataTable = 処方せん.処方せん受付.MEDMAS as ReceptDataSet.MEDMASDataTable;
            var dataSet = MEDMASDataTable?.DataSet;

            処方せん.処方日 = Util.ParseShortDate(交付日);

            // Constraints are switched off only if they were on, so that re-pointing the parent
            // rows cannot fail partway through. They are switched back on at the end.
            var 制約を無効化 = dataSet?.EnforceConstraints ?? false;
            if (制約を無効化)
            {
                dataSet.EnforceConstraints = false;
            }

            var 医療機関行 = (Selected医療機関 as 医療機関ViewModel).Row;
            // Links the row to the chosen MEDMAS row and also copies medknj into medname.
            処方せん.医療機関.DataRow.MEDMASRow = 医療機関行;
            処方せん.医療機関.DataRow.medname = 医療機関行.medknj;

            var 医師行 = (Selected医師 as 医師ViewModel).Row;
            処方せん.医師.DataRow.MEDDOCRowParent = 医師行;
            処方せん.医師.氏名 = 医師行.docknj;
            処方せん.医師.フリガナ = 医師行.docank;

            処方せん.後発品変更不可 = 後発品への変更不可;

            処方せん.指示種別 = 指示種別.Code;
            // For any kind other than なし the split fields are stored. For なし they are set to null,
            // so values left over in the dialog are not saved.
            if (指示種別 is { Code: not 指示種別コード.なし })
            {
                処方せん.分割回 = 分割指示回;
                処方せん.分割指示回数 = 分割指示回数;
            }
            else
            {
                処方せん.分割回 = null;
                処方せん.分割指示回数 = null;
            }

            処方せん.疑義照会結果 = 疑義照会結果;

            if (制約を無効化)
            {
                // Re-enabling EnforceConstraints makes the DataSet check every constraint again,
                // and it throws ConstraintException if the relinked rows break one.
                dataSet.EnforceConstraints = true;
            }
        }

        #region state

        /// <summary>
        /// Each state sets the three enable flags and the shortcut hint. The two edit states also
        /// send a FocusMessage on Token to move focus into the editor, and an unknown value throws
        /// NotImplementedException.
        /// </summary>
        public 処方せん行編集DialogViewModelStates State
        {
            get { return state; }
            set
            {
                SetProperty(ref state, value);

                // The switch runs even when SetProperty finds the value unchanged, so assigning
                // the same state again re-sends focus messages and refreshes the commands.
                switch (value)
                {
                    case 処方せん行編集DialogViewModelStates.基本情報編集:
                        Is基本情報編集Enabled = true;
                        Is医療機関編集Enabled = false;
                        Is医師編集Enabled = false;

                        StatusText = "OK:Ctrl+S----キャンセル:Ctrl+Q";
                        break;

                    case 処方せん行編集DialogViewModelStates.医療機関選択:
                        Is基本情報編集Enabled = true;
                        Is医療機関編集Enabled = false;
                        Is医師編集Enabled = false;

                        StatusText = "病院(新規:Ctrl+A----編集:Ctrl+E)----OK:Ctrl+S----キャンセル:Ctrl+Q";
                        break;

                    case 処方せん行編集DialogViewModelStates.医療機関編集:
                        Is基本情報編集Enabled = false;
                        Is医療機関編集Enabled = true;
                        Is医師編集Enabled = false;

                        StatusText = "病院(登録:Ctrl+S----中止:Ctrl+Q)";

                        Messenger.Send(new FocusMessage("医療機関編集"), Token);
                        break;

                    case 処方せん行編集DialogViewModelStates.医師選択:
                        Is基本情報編集Enabled = true;
                        Is医療機関編集Enabled = false;
                        Is医師編集Enabled = false;

                        StatusText = "医師(新規:Ctrl+A----編集:Ctrl+E)----OK:Ctrl+S----キャンセル:Ctrl+Q";
                        break;

                    case 処方せん行編集DialogViewModelStates.医師編集:
                        Is基本情報編集Enabled = false;
                        Is医療機関編集Enabled = false;
                        Is医師編集Enabled = true;

                        StatusText = "医師(登録:Ctrl+S----中止:Ctrl+Q)";

                        Messenger.Send(new FocusMessage("医師編集"), Token);
                        break;

                    default:
                        throw new NotImplementedException();
                }

                NotifyCanExecuteChanged(医療機関登録Command);
                NotifyCanExecuteChanged(医療機関中止Command);
                NotifyCanExecuteChanged(医師登録Command);
                NotifyCanExecuteChanged(医師中止Command);

                NotifyCanExecuteChanged(CloseCommand);
                NotifyCanExecuteChanged(NewCommand);
                NotifyCanExecuteChanged(EditCommand);
                NotifyCanExecuteChanged(CancelCommand);
            }
        }
        private 処方せん行編集DialogViewModelStates state;

        #endregion

        //---------------------------------------------------------------------

        #region 基本情報編集

        public bool Is基本情報編集Enabled
        {
            get { return is基本情報編集Enabled; }
            set
            {
                // Is指示内容編集Enabled is derived from this flag, so its change is raised here, and
                // every command that checks basic editing is re-queried.
                SetProperty(ref is基本情報編集Enabled, value);
                OnPropertyChanged("Is指示内容編集Enabled");

                NotifyCanExecuteChanged(医療機関検索Command);
                NotifyCanExecuteChanged(医療機関新規Command);
                NotifyCanExecuteChanged(医療機関編集Command);
                NotifyCanExecuteChanged(医師検索Command);
                NotifyCanExecuteChanged(医師新規Command);
                NotifyCanExecuteChanged(医師編集Command);
                NotifyCanExecuteChanged(医師削除Command);

                NotifyCanExecuteChanged(NewCommand);
                NotifyCanExecuteChanged(EditCommand);
            }
        }
        private bool is基本情報編集Enabled;

        public string 交付日
        {
            get => _交付日;
            set
            {
                SetProperty(ref _交付日, value);

                ClearError("交付日");
                // A value is valid only if it has exactly two '/' characters and also passes
                // Util.TryParseShortDate. A string with one slash is rejected even when it would
                // parse, and null is rejected.
                if (value is null || value.Count(x => x == '/') != 2 || !Util.TryParseShortDate(value, out _))
                {
                    SetError("日付が正しく入力されていません。", "交付日");
                }
            }
        }
        private string _交付日;

        public bool 後発品への変更不可
        {
            get => _後発品への変更不可;
            set => SetProperty(ref _後発品への変更不可, value);
        }
        private bool _後発品への変更不可;

        public IEnumerable<I指示種別ViewModel> 指示種別List
        {
            get => _指示種別List;
        }

        public I指示種別ViewModel 指示種別
        {
            get => _指示種別;
            set
            {
                // Besides the value change, this raises Is指示内容編集Enabled and revalidates, because
                // switching to なし clears the split errors.
                SetProperty(ref _指示種別, value);
                OnPropertyChanged("Is指示内容編集Enabled");
                Validate分割指示();
            }
        }
        private I指示種別ViewModel _指示種別;

        #endregion

        //---------------------------------------------------------------------

        #region 指示内容

        public bool Is指示内容編集Enabled
        {
            // True only while basic editing is on and the kind is null or anything except なし.
            get
            {
                if (!Is基本情報編集Enabled)
                {
                    return false;
                }
                if (指示種別 is null or { Code: not 指示種別コード.なし })
                {
                    return true;
                }
                return false;
            }
        }

        public int? 分割指示回数
        {
            get => _分割指示回数;
            set
            {
                SetProperty(ref _分割指示回数, value);
                Validate分割指示();
            }
        }
        private int? _分割指示回数;

        public int? 分割指示回
        {
            get => _分割指示回;
            set
            {
                SetProperty(ref _分割指示回, value);
                Validate分割指示();
            }
        }
        private int? _分割指示回;

        public string 疑義照会結果
        {
            get => _疑義照会結果;
            set => SetProperty(ref _疑義照会結果, value);
        }
        private string _疑義照会結果;

        /// <summary>
        /// When collapsed, the text follows a tab with CRLF replaced by spaces, so "a\r\nb" shows
        /// as "疑義照会結果：\ta b". The change notification for this header comes from the
        /// Is疑義照会結果Expanded setter.
        /// </summary>
        public string 疑義照会結果Header
        {
            get
            {
                if (Is疑義照会結果Expanded || 疑義照会結果 == null)
                {
                    return "疑義照会結果";
                }
                else
                {
                    return "疑義照会結果：\t" + 疑義照会結果.Replace("\r\n", " ");
                }
            }
        }

        public bool Is疑義照会結果Expanded
        {
            get => is疑義照会結果Expanded;
            set { SetProperty(ref is疑義照会結果Expanded, value); OnPropertyChanged("疑義照会結果Header"); }
        }
        private bool is疑義照会結果Expanded;

        /// <summary>
        /// Clears both split errors, then records at most one error, stopping at the first failed
        /// check. For example, count 3 with 回 4 flags 分割指示回, and count 1 flags 分割指示回数. A null 指示種別
        /// is checked like a split kind.
        /// </summary>
        private void Validate分割指示()
        {
            ClearError("分割指示回数");
            ClearError("分割指示回");
            if (指示種別 is { Code: 指示種別コード.なし })
            {
                return;
            }

            if (分割指示回数 == null)
            {
                SetError("入力されていません", "分割指示回数");
                return;
            }
            if (分割指示回 == null)
            {
                SetError("入力されていません", "分割指示回");
                return;
            }

            if (分割指示回数 < 2)
            {
                SetError("分割になっていません", "分割指示回数");
                return;
            }
            if (分割指示回 > 分割指示回数)
            {
                SetError("分割回数より多くなっています", "分割指示回");
                return;
            }
        }

        #endregion

        //---------------------------------------------------------------------

        #region 医療機関

        public bool Is医療機関Enabled
        {
            get { return is医療機関Enabled; }
            set
            {
                SetProperty(ref is医療機関Enabled, value);
            }
        }
        private bool is医療機関Enabled;

        public string 医療機関検索
        {
            get { return _医療機関検索; }
            set
            {
                SetProperty(ref _医療機関検索, value);
            }
        }
        private string _医療機関検索;

        public ICommand 医療機関検索Command { get; private set; }
        private bool CanExecute医療機関検索()
        {
            return Is基本情報編集Enabled;
        }
        private void Execute医療機関検索()
        {
            Search医療機関();
            Messenger.Send(new FocusMessage("医療機関一覧"), Token);
        }
        /// <summary>
        /// The search text is captured when the filter is built, so later typing has no effect
        /// until the search runs again. Non-医療機関ViewModel items, such as the marker, always pass,
        /// and empty text matches everything.
        /// </summary>
        private void Search医療機関()
        {
            var input = 医療機関検索;
            _医療機関ListView.Filter = x =>
            {
                if (!(x is 医療機関ViewModel model)) return true;

                if (string.IsNullOrEmpty(input)) return true;

                if (ContainsIgnoreCharType(model.医療機関名, input)) return true;
                if (ContainsIgnoreCharType(model.フリガナ, input)) return true;

                return false;
            };
        }
        /// <summary>
        /// Uses the current culture and ignores case, hiragana/katakana and full/half width, so
        /// half-width "ｱ" finds "あ". CompareInfo.IndexOf throws ArgumentNullException if either
        /// string is null.
        /// </summary>
        private static bool ContainsIgnoreCharType(string source, string value)
        {
            CompareInfo compare = CultureInfo.CurrentCulture.CompareInfo;
            CompareOptions option =
                CompareOptions.IgnoreCase |
                CompareOptions.IgnoreKanaType |
                CompareOptions.IgnoreWidth;

            return (compare.IndexOf(source, value, option) >= 0);
        }

        public IEnumerable<I医療機関ViewModel> 医療機関List
        {
            get { return _医療機関List; }
        }
        private readonly 医療機関ViewModelList _医療機関List;

        /// <summary>
        /// There is no backing field: the selection is the view's current item, and setting it runs
        /// the CurrentChanging and CurrentChanged handlers above.
        /// </summary>
        public I医療機関ViewModel Selected医療機関
        {
            get { return _医療機関ListView.CurrentItem as I医療機関ViewModel; }
            set { _医療機関ListView.MoveCurrentTo(value); }
        }

        private readonly ICollectionView _医療機関ListView;

        public bool Is医療機関編集Enabled
        {
            get { return is医療機関編集Enabled; }
            set
            {
                SetProperty(ref is医療機関編集Enabled, value);
            }
        }
        private bool is医療機関編集Enabled;

        public ICommand 医療機関新規Command { get; private set; }
        private bool CanExecute医療機関新規()
        {
            return Is基本情報編集Enabled;
        }
        /// <summary>
        /// When Util.IsAcademic is set and five or more real 医療機関 are loaded, an error box is shown
        /// and nothing is added. Wait blocks until the box closes.
        /// </summary>
        private void Execute医療機関新規()
        {
            if (Util.IsAcademic && 医療機関List.OfType<医療機関ViewModel>().Count() >= 5)
            {
                dialogService.ShowError("アカデミック版ではこれ以上医療機関を登録できません。", "RPPMAN", "OK", () =>
                {
                    return;
                })
                .Wait();
                return;
            }

            // Clearing the search and refiltering first stops the new item from being hidden by
            // the old text before it becomes current.
            医療機関検索 = "";
            Search医療機関();
            _医療機関ListView.MoveCurrentTo(_医療機関List.AddNew());

            if (PrescriptionFile != null)
            {
                // Format "d" writes the enum's integer value as text. Hyphens are stripped from
                // the postal code.
                Selected医療機関.点数表 = PrescriptionFile.医療機関コード種別.ToString("d");
                Selected医療機関.都道府県 = PrescriptionFile.医療機関都道府県.ToString("d");
                Selected医療機関.コード = PrescriptionFile.医療機関コード;
                Selected医療機関.医療機関名 = PrescriptionFile.医療機関名称;
                Selected医療機関.郵便番号 = PrescriptionFile.医療機関郵便番号?.Replace("-", "");
                Selected医療機関.住所1 = PrescriptionFile.医療機関所在地;
                Selected医療機関.電話番号 = PrescriptionFile.医療機関電話番号;
            }

            State = 処方せん行編集DialogViewModelStates.医療機関編集;
        }

        public ICommand 医療機関編集Command { get; private set; }
        private bool CanExecute医療機関編集()
        {
            if (Is基本情報編集Enabled)
            {
                // Requiring Row keeps the marker item from being edited.
                return Selected医療機関?.Row != null;
            }
            return false;
        }
        private void Execute医療機関編集()
        {
            State = 処方せん行編集DialogViewModelStates.医療機関編集;
        }

        public ICommand 医療機関登録Command { get; private set; }
        private bool CanExecute医療機関登録()
        {
            return State == 処方せん行編集DialogViewModelStates.医療機関編集 && !医療機関HasError();
        }
        /// <summary>
        /// Commits the pending edits of the list, then returns to selection and focuses the list.
        /// </summary>
        private void Execute医療機関登録()
        {
            _医療機関List.SaveChanges();
            State = 処方せん行編集DialogViewModelStates.医療機関選択;
            Messenger.Send(new FocusMessage("医療機関一覧"), Token);
        }

        public ICommand 医療機関中止Command { get; private set; }
        private bool CanExecute医療機関中止()
        {
            return State == 処方せん行編集DialogViewModelStates.医療機関編集;
        }
        private void Execute医療機関中止()
        {
            // Discards the pending edits, including a record just added, then returns to
            // selection.
            _医療機関List.RejectChanges();
            State = 処方せん行編集DialogViewModelStates.医療機関選択;
            Messenger.Send(new FocusMessage("医療機関一覧"), Token);
        }

        #endregion

        //---------------------------------------------------------------------

        #region 医師

        public string 医師検索
        {
            get { return _医師検索; }
            set
            {
                SetProperty(ref _医師検索, value);
            }
        }
        private string _医師検索;

        public ICommand 医師検索Command { get; private set; }
        private bool CanExecute医師検索()
        {
            return Is基本情報編集Enabled;
        }
        private void Execute医師検索()
        {
            Search医師();
            Messenger.Send(new FocusMessage("医師一覧"), Token);
        }
        /// <summary>
        /// Rebuilt whenever the selected 医療機関 changes, because each 医師 must belong to it (compared
        /// as strings). Deleted entries are always hidden, and non-医師ViewModel items pass only
        /// while a real 医療機関 row is selected.
        /// </summary>
        private void Search医師()
        {
            var input = 医師検索;
            _医師ListView.Filter = x =>
            {
                if (!(x is 医師ViewModel model))
                {
                    return Selected医療機関?.Row != null;
                }

                if (model.IsDeleted) return false;
                if (model.医療機関ID.ToString() != Selected医療機関?.ID) return false;
                if (string.IsNullOrEmpty(input)) return true;

                if (ContainsIgnoreCharType(model.医師名, input)) return true;
                if (ContainsIgnoreCharType(model.フリガナ, input)) return true;

                return false;
            };
        }

        public IEnumerable<I医師ViewModel> 医師List
        {
            get { return _医師List; }
        }
        private readonly 医師ViewModelList _医師List;

        public I医師ViewModel Selected医師
        {
            get { return _医師ListView.CurrentItem as I医師ViewModel; }
            set { _医師ListView.MoveCurrentTo(value); }
        }
        private readonly ICollectionView _医師ListView;

        public bool Is医師編集Enabled
        {
            get { return is医師編集Enabled; }
            set
            {
                SetProperty(ref is医師編集Enabled, value);
            }
        }
        private bool is医師編集Enabled;

        public ICommand 医師新規Command { get; private set; }
        private bool CanExecute医師新規()
        {
            if (Is基本情報編集Enabled)
            {
                return Selected医療機関?.Row != null;
            }
            return false;
        }
        private void Execute医師新規()
        {
            医師検索 = "";
            Search医師();
            // CanExecute requires a 医療機関 row, so Selected医療機関 is non-null here. int.Parse throws
            // FormatException if its ID is not numeric.
            Selected医師 = _医師List.AddNew(int.Parse(Selected医療機関.ID));

            if (PrescriptionFile is not null)
            {
                Selected医師.フリガナ = PrescriptionFile.医師カナ氏名;
                Selected医師.医師名 = PrescriptionFile.医師漢字氏名;
            }

            State = 処方せん行編集DialogViewModelStates.医師編集;
        }

        public ICommand 医師編集Command { get; private set; }
        private bool CanExecute医師編集()
        {
            if (Is基本情報編集Enabled)
            {
                return Selected医師?.Row != null;
            }
            return false;
        }
        private void Execute医師編集()
        {
            State = 処方せん行編集DialogViewModelStates.医師編集;
        }

        public ICommand 医師削除Command { get; private set; }
        private bool CanExecute医師削除()
        {
            if (Is基本情報編集Enabled)
            {
                return Selected医師?.Row != null;
            }
            return false;
        }
        /// <summary>
        /// Asks for confirmation and blocks on Result; the record is deleted only on a true result.
        /// </summary>
        private void Execute医師削除()
        {
            var 医師 = _医師ListView.CurrentItem as 医師ViewModel;
            if (dialogService.ShowMessage(
                $"医師データ「{医師.医師名}」を削除してよろしいですか？",
                "RPPMAN", "はい", "いいえ", r =>
                {
                    return;
                })
                .Result)
            {
                _医師List.Delete(医師);
            }
        }

        public ICommand 医師登録Command { get; private set; }
        private bool CanExecute医師登録()
        {
            return State == 処方せん行編集DialogViewModelStates.医師編集 && !医師HasError();
        }
        /// <summary>
        /// Commits the pending 医師 edits and returns to 医師 selection with focus on the list.
        /// </summary>
        private void Execute医師登録()
        {
            _医師List.SaveChanges();
            State = 処方せん行編集DialogViewModelStates.医師選択;
            Messenger.Send(new FocusMessage("医師一覧"), Token);
        }

        public ICommand 医師中止Command { get; private set; }
        private bool CanExecute医師中止()
        {
            return State == 処方せん行編集DialogViewModelStates.医師編集;
        }
        private void Execute医師中止()
        {
            // Discards the pending 医師 edits, including a new record, before leaving the edit
            // state.
            _医師List.RejectChanges();
            State = 処方せん行編集DialogViewModelStates.医師選択;
            Messenger.Send(new FocusMessage("医師一覧"), Token);
        }

        #endregion

        //---------------------------------------------------------------------

        #region close

        public ICommand CloseCommand { get; private set; }
        /// <summary>
        /// Closing is blocked in both edit states. Cancel (false) is otherwise always allowed,
        /// while OK (true) also needs HasErrors false, which covers the date, the split fields and
        /// the two selections.
        /// </summary>
        private bool CanExecuteClose(bool dialogResult)
        {
            switch (state)
            {
                case 処方せん行編集DialogViewModelStates.医療機関編集:
                case 処方せん行編集DialogViewModelStates.医師編集:
                    return false;
            }

            if (!dialogResult)
            {
                return true;
            }

            return !HasErrors;
        }
        private void ExecuteClose(bool dialogResult)
        {
            // The result goes to the recipients registered for Token.
            Messenger.Send(new DialogResultMessage(dialogResult), Token);
        }

        #endregion

        //---------------------------------------------------------------------

        #region Splitters

        public double Split1Distance
        {
            get { return split1Distance; }
            set
            {
                SetProperty(ref split1Distance, value);
            }
        }
        private double split1Distance;

        public double Split2Distance
        {
            get { return split2Distance; }
            set
            {
                SetProperty(ref split2Distance, value);
            }
        }
        private double split2Distance;

        public double Split3Distance
        {
            get { return split3Distance; }
            set
            {
                SetProperty(ref split3Distance, value);
            }
        }
        private double split3Distance;

        #endregion

        //---------------------------------------------------------------------

        #region Commands

        public ICommand NewCommand { get; private set; }
        /// <summary>
        /// New works only in the two selection states; in every other state it is disabled.
        /// </summary>
        private bool CanExecuteNew()
        {
            switch (State)
            {
                case 処方せん行編集DialogViewModelStates.医療機関選択:
                    return CanExecute医療機関新規();
                case 処方せん行編集DialogViewModelStates.医師選択:
                    return CanExecute医師新規();
            }
            return false;
        }
        private void ExecuteNew()
        {
            switch (State)
            {
                case 処方せん行編集DialogViewModelStates.医療機関選択:
                    Execute医療機関新規();
                    break;

                case 処方せん行編集DialogViewModelStates.医師選択:
                    Execute医師新規();
                    break;
            }
        }

        public ICommand EditCommand { get; private set; }
        /// <summary>
        /// In a selection state, Edit falls back to creating a record, so with the marker selected
        /// in 医療機関選択 it adds a new 医療機関.
        /// </summary>
        private bool CanExecuteEdit()
        {
            switch (State)
            {
                case 処方せん行編集DialogViewModelStates.医療機関選択:
                    return CanExecute医療機関編集() || CanExecute医療機関新規();
                case 処方せん行編集DialogViewModelStates.医師選択:
                    return CanExecute医師編集() || CanExecute医師新規();
            }
            return false;
        }
        private void ExecuteEdit()
        {
            switch (State)
            {
                case 処方せん行編集DialogViewModelStates.医療機関選択:
                    if (CanExecute医療機関編集())
                    {
                        Execute医療機関編集();
                    }
                    else
                    {
                        Execute医療機関新規();
                    }
                    break;

                case 処方せん行編集DialogViewModelStates.医師選択:
                    if (CanExecute医師編集())
                    {
                        Execute医師編集();
                    }
                    else
                    {
                        Execute医師新規();
                    }
                    break;
            }
        }

        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// In an edit state Cancel aborts the edit. In any other state it closes the dialog with
        /// false.
        /// </summary>
        private bool CanExecuteCancel()
        {
            switch (State)
            {
                case 処方せん行編集DialogViewModelStates.医療機関編集:
                    return CanExecute医療機関中止();
                case 処方せん行編集DialogViewModelStates.医師編集:
                    return CanExecute医師中止();

                default:
                    return CanExecuteClose(false);
            }
        }
        private void ExecuteCancel()
        {
            switch (State)
            {
                case 処方せん行編集DialogViewModelStates.医療機関編集:
                    Execute医療機関中止();
                    break;
                case 処方せん行編集DialogViewModelStates.医師編集:
                    Execute医師中止();
                    break;

                default:
                    ExecuteClose(false);
                    break;
            }
        }

        #endregion

        //---------------------------------------------------------------------

        #region 保存時のError検証

        public string StatusText
        {
            get { return statusText; }
            set { SetProperty(ref statusText, value); }
        }
        private string statusText;

        /// <summary>
        /// A missing selection counts as an error, so the 登録 commands stay disabled until something
        /// is selected.
        /// </summary>
        private bool 医療機関HasError()
        {
            var 医療機関 = this.Selected医療機関;
            if (医療機関 == null)
            {
                return true;
            }

            return 医療機関.HasErrors;
        }
        private bool 医師HasError()
        {
            var 医師 = this.Selected医師;
            if (医師 == null)
            {
                return true;
            }

            return 医師.HasErrors;
        }

        #endregion

        //---------------------------------------------------------------------
    }
}
