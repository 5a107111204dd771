/*
 * Backs the main menu window: the constructor builds one RelayCommand per menu action, picks a
 * dialog font from the FontSize setting and then checks the KOUMODE table. Actions open their
 * screens in one of two ways. Some open WinForms dialogs directly or wrap an RPPScreenBase in a
 * modal MainForm. Others build a child view model and send it in a ShowChildScreenMessage through
 * the messenger under Token. The CSV calculation action lets non-academic builds through only
 * after a password check and a fee check. After the config dialog closes, the enabled flags and
 * the can-execute state of every public ICommand property are raised again, so settings-dependent
 * commands refresh.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.Nsips;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.ViewModels.Debug;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.ReturnReceipt;
using RPPMAN.ViewModels.Input.YAKSUBEdit;
using RPPMAN.ViewModels.薬品画像管理;
using RPPMAN.ViewModels.電子処方せん;
using RPPMAN.ViewModels.手帳割合;
using RPPMAN.Views;
using RPPMAN.Views.Recept;
using RPPMAN.Views.Screens;
using SimpleInjector.Lifestyles;
using System;
using System.Windows.Forms;
using System.Windows.Input;
using static RPPMAN.Models.RPPCFG;

namespace RPPMAN.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Factories are kept instead of instances, so each action call gets a fresh object.
        /// createConfigDialog is invoked inside a SimpleInjector thread scope in ExecuteConfig.
        /// </summary>
        private readonly Func<MasterUpdater> createMasterUpdater;
        private readonly Func<ConfigDialog> createConfigDialog;
        private readonly Func<PhotoUpdater> createPhotoUpdater;
        private readonly Func<RevisionsDownloader> createRevisionsDownloader;
        private readonly Func<I電子処方せんDialogViewModel> create電子処方せんDialogViewModel;
        private readonly Func<I後発品割合Errors> create後発品割合Errors;
        /// <summary>
        /// Injected settings used for the Nsips batch dialog and for the can-execute test of
        /// 電子処方せんCommand.
        /// </summary>
        private readonly ModelInterfaces.IConfig config;
        public MainWindowViewModel(
            Func<MasterUpdater> createMasterUpdater,
            Func<ConfigDialog> createConfigDialog,
            Func<PhotoUpdater> createPhotoUpdater,
            Func<RevisionsDownloader> createRevisionsDownloader,
            Func<I電子処方せんDialogViewModel> create電子処方せんDialogViewModel,
            Func<I後発品割合Errors> create後発品割合Errors,
            ModelInterfaces.IConfig config,
            IMessenger messenger) : base(messenger)
        {
            this.createMasterUpdater = createMasterUpdater;
            this.createConfigDialog = createConfigDialog;
            this.createPhotoUpdater = createPhotoUpdater;
            this.createRevisionsDownloader = createRevisionsDownloader;
            this.create電子処方せんDialogViewModel = create電子処方せんDialogViewModel;
            this.create後発品割合Errors = create後発品割合Errors;
            this.config = config;
            // Commands built without a CanExecute delegate can always execute; only NsipsCommand
            // and 電子処方せんCommand below take a predicate.
            this._処方せん編集Command = new CommunityToolkit.Mvvm.Input.RelayCommand(Execute処方せん編集);
            this._calcCsvCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteCalcCsv);
            this._dasnCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteDasn);
            this._chkCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteChk);
            this._noteCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteNote);
            this.ReturnReceiptCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteReturnReceipt);
            this._configCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteConfig);
            this._printerCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecutePrinter);
            this._genericCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteGeneric);
            this._zaimasCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteZaimas);
            this._薬袋Command = new CommunityToolkit.Mvvm.Input.RelayCommand(Execute薬袋);
            this._yaksubCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteYaksub);
            this._手帳割合Command = new CommunityToolkit.Mvvm.Input.RelayCommand(Execute手帳割合);
            this.ManageMasterCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteManageMaster);
            this.PhotoCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecutePhoto);
            this.ShowDebugCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteShowDebug);
            // Both predicates read settings, so their enabled state only changes when someone
            // raises NotifyCanExecuteChanged, as ExecuteConfig does after the settings dialog.
            this.NsipsCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(ExecuteNsips, CanExecuteNsips);
            this.電子処方せんCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(Execute電子処方せん, CanExecute電子処方せん);
            System.Drawing.FontFamily family = System.Drawing.FontFamily.GenericSansSerif;
            System.Drawing.FontStyle regular = System.Drawing.FontStyle.Regular;
            // "L" gives 9.75 points and "LL" gives 12. "M", any other value and null all fall to
            // the default of 9, because a switch on a null string takes the default branch.
            switch (RPPCFG.Instance.FontSize)
            {
                case "M":
                default:
                    this._dialogFont = new System.Drawing.Font(family, 9, regular);
                    break;
                case "L":
                    this._dialogFont = new System.Drawing.Font(family, 9.75f, regular);
                    break;
                case "LL":
                    this._dialogFont = new System.Drawing.Font(family, 12, regular);
                    break;
            }
            // Must run after _dialogFont is assigned, because the dialog it may open applies that
            // font.
            this.CheckKouMode();
        }
        /// <summary>
        /// Shared by every WinForms dialog this view model opens directly, so they all follow the
        /// FontSize setting.
        /// </summary>
        private readonly System.Drawing.Font _dialogFont;
        private readonly ICommand _処方せん編集Command;
        private readonly ICommand _calcCsvCommand;
        private readonly ICommand _dasnCommand;
        private readonly ICommand _chkCommand;
        private readonly ICommand _noteCommand;
        private readonly ICommand _configCommand;
        private readonly ICommand _printerCommand;
        private readonly ICommand _genericCommand;
        private readonly ICommand _zaimasCommand;
        private readonly ICommand _薬袋Command;
        private readonly ICommand _yaksubCommand;
        private readonly ICommand _手帳割合Command;
        /// <summary>
        /// Opens the 後発品調剤体制加算 dialog at startup when the KOUMODE table has no row for the current
        /// month.
        /// </summary>
        private void CheckKouMode()
        {
            ReceptDataSet.KOUMODEDataTable koumodeDataTable = new ReceptDataSet.KOUMODEDataTable();
            KOUMODETableAdapter koumodeTableAdapter = new KOUMODETableAdapter();
            DateTime date;
            // The adapter is disposed right after Fill; the lookup below works only on the
            // in-memory table.
            using (koumodeTableAdapter)
            {
                koumodeTableAdapter.Fill(koumodeDataTable);
            }
            date = DateTime.Today;
            // DateTime.Today already has no time part; setting the day to 1 gives the month key,
            // so the 17th of a month is looked up as the 1st of the same month and year.
            date = new DateTime(date.Year, date.Month, 1);
            if (koumodeDataTable.FindByyear_month(date) == null)
            {
                this.Show後発品調剤体制加算Dialog();
            }
        }
        private void Show後発品調剤体制加算Dialog()
        {
            // The dialog receives the factory rather than an errors object; using disposes the
            // form once the modal dialog closes.
            using (RPPMAN.Views.後発品調剤体制加算Dialog 後発品調剤体制加算Dialog = new RPPMAN.Views.後発品調剤体制加算Dialog(create後発品割合Errors))
            {
                後発品調剤体制加算Dialog.Font = this._dialogFont;
                後発品調剤体制加算Dialog.ShowDialog();
            }
        }
        /// <summary>
        /// Blocks until the wrapping MainForm is closed, then disposes it; the screen object is not
        /// reused.
        /// </summary>
        private void ShowChildScreen(RPPScreenBase screen)
        {
            using (RPPMAN.Views.MainForm mainForm = new RPPMAN.Views.MainForm(screen))
            {
                mainForm.ShowDialog();
            }
        }
        /// <summary>
        /// Refuses to open the patient list when the configured basic fee code, read against the
        /// 平成30年 revision, yields no master entry or one whose 調剤行為コード is 0. In that case it shows
        /// an error and returns.
        /// </summary>
        private void Execute処方せん編集()
        {
            Models.C調剤行為マスター mr = Models.C調剤行為マスター.FromCode(
                (Enums.調剤基本料コード)Instance.BasModeH30,
                Enums.改定.平成30年);
            if (mr == null || mr.調剤行為コード == 0)
            {
                RPPMessageBox.Show("調剤基本料種別が設定されておりません。「6 基本設定」にて設定をお願いします。", this.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            this.ShowChildScreen(new 患者一覧画面());
        }
        private void ExecuteCalcCsv()
        {
            // Academic builds skip both gates. Otherwise the password must match first, and only
            // then is the fee status checked.
            if (!Util.IsAcademic)
            {
                if (!this.CheckPassword())
                {
                    return;
                }
                if (!this.Check会費())
                {
                    return;
                }
            }
            // The provider stays registered for as long as the CALCCSV screen is open, because
            // ShowChildScreen is modal and runs inside this using. If the month dialog returns
            // anything but OK, no screen is shown.
            using (CALCCSVTypeDescriptionProvider typeProvider = new CALCCSVTypeDescriptionProvider())
            {
                using (RPPMAN.Views.MonthInputForm monthInputForm = new RPPMAN.Views.MonthInputForm())
                {
                    typeProvider.AddProviders();
                    if (monthInputForm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    CALCCSV画面 calccsv = new CALCCSV画面();
                    // The month form's Result and Warnings are handed to the screen before it is
                    // displayed.
                    calccsv.SetData(monthInputForm.Result, monthInputForm.Warnings);
                    this.ShowChildScreen(calccsv);
                }
            }
        }
        /// <summary>
        /// Derives a password from 都道府県 and YkkCode and compares it with the stored one. If they
        /// differ, it shows PasswordDialog, reads the stored password again and compares once more.
        /// A null YkkCode, a FormatException or an OverflowException all show the same error and
        /// return false.
        /// </summary>
        private bool CheckPassword()
        {
            string expected = Instance.Password;
            string actual = null;
            if (Instance.YkkCode == null)
            {
                RPPMessageBox.Show("薬局コードが正しく設定されていません。", this.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try
            {
                actual = Util.CalcPassword(Instance.都道府県, Instance.YkkCode);
            }
            catch (FormatException)
            {
                RPPMessageBox.Show("薬局コードが正しく設定されていません。", this.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (OverflowException)
            {
                RPPMessageBox.Show("薬局コードが正しく設定されていません。", this.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (expected == actual)
            {
                return true;
            }
            // The dialog's result is ignored; success depends only on whether Instance.Password
            // matches after the dialog closes.
            using (PasswordDialog dialog = new PasswordDialog())
            {
                dialog.ShowDialog();
            }
            expected = RPPMAN.Models.RPPCFG.Instance.Password;
            return expected == actual;
        }
        /// <summary>
        /// Loads config.xml from the data directory and checks fee status for today. OK passes
        /// silently. WARN shows a warning but still allows the action. NG or any other value shows
        /// an error and refuses.
        /// </summary>
        private bool Check会費()
        {
            C会費納入情報 info = new C会費納入情報();
            info.Load(
                Util.GetDataDirectory() +
                "config.xml");
            switch (info.Check(System.DateTime.Today, RPPMAN.Models.RPPCFG.Instance.都道府県, RPPMAN.Models.RPPCFG.Instance.YkkCode))
            {
                case C会費納入情報.CheckResult.OK:
                    return true;
                case C会費納入情報.CheckResult.WARN:
                    RPPMessageBox.Show("本年度の会費支払情報がありませんので、\n来月からこの機能は使用できなくなります。", this.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return true;
                case C会費納入情報.CheckResult.NG:
                default:
                    RPPMessageBox.Show("本年度の会費支払情報がありませんので、\nこの機能は使用できません。", this.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
            }
        }
        private void ExecuteDasn()
        {
            this.ShowChildScreen(new DASN画面());
        }
        private void ExecuteChk()
        {
            this.ShowChildScreen(new CHK画面());
        }
        private void ExecuteNote()
        {
            this.ShowChildScreen(new Note画面());
        }
        private void ExecuteReturnReceipt()
        {
            // The view model is built here and sent with Token; showing it is left to whichever
            // recipient is registered for this message type and token.
            ShowChildScreenMessage<ReturnReceiptDialogViewModel> message = new ShowChildScreenMessage<ReturnReceiptDialogViewModel>(new ReturnReceiptDialogViewModel(this.Messenger));
            this.Messenger.Send(message, Token);
        }
        private void ExecuteConfig()
        {
            // Anything other than Yes leaves settings untouched and skips the refresh below.
            if (RPPMessageBox.Show("基本設定の変更を行いますか？", this.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            // The scope keeps scoped services resolved by createConfigDialog alive until the
            // dialog closes, then disposes them.
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            {
                ConfigDialog config = createConfigDialog();
                config.FontSize = RPPMAN.Models.RPPCFG.Instance.FontSizeInDIP();
                config.ShowDialog();
            }
            // These two getters read settings directly and have no backing field, so bindings only
            // see new values when these notifications are raised.
            OnPropertyChanged(nameof(IsNsipsEnabled));
            OnPropertyChanged(nameof(Is電子処方せんEnabled));
            // Walks all public properties by reflection and skips those whose value is not an
            // ICommand. A command property added later is therefore refreshed without changing
            // this loop.
            foreach (System.Reflection.PropertyInfo property in this.GetType().GetProperties())
            {
                if (property.GetValue(this) is ICommand command)
                {
                    NotifyCanExecuteChanged(command);
                }
            }
        }
        private void ExecutePrinter()
        {
            this.ShowChildScreen(new 各印刷設定画面());
        }
        private void ExecuteGeneric()
        {
            Show後発品調剤体制加算Dialog();
        }
        private void ExecuteZaimas()
        {
            using (RPPMAN.Views.用法設定Dialog 用法設定Dialog = new RPPMAN.Views.用法設定Dialog())
            {
                用法設定Dialog.Font = this._dialogFont;
                用法設定Dialog.ShowDialog();
            }
        }
        private void Execute薬袋()
        {
            WindowsApplication1.Program.MainFormShowDialog();
        }
        private void ExecuteYaksub()
        {
            ShowChildScreenMessage<YAKSUBEditDialogViewModel> message = new ShowChildScreenMessage<YAKSUBEditDialogViewModel>(new YAKSUBEditDialogViewModel(this.Messenger));
            this.Messenger.Send(message, Token);
        }
        private void Execute手帳割合()
        {
            // The 手帳割合 view model gets the same errors factory that the 後発品調剤体制加算 dialog uses.
            ShowChildScreenMessage<手帳割合DialogViewModel> message = new ShowChildScreenMessage<手帳割合DialogViewModel>(new 手帳割合DialogViewModel(this.Messenger, create後発品割合Errors));
            this.Messenger.Send(message, Token);
        }
        private void ExecuteManageMaster()
        {
            // The master-management view model receives the updater and downloader factories, so
            // it can create a new instance per operation.
            ShowChildScreenMessage<ManageMasterViewModel> message = new ShowChildScreenMessage<ManageMasterViewModel>(new ManageMasterViewModel(createMasterUpdater, createRevisionsDownloader, this.Messenger));
            this.Messenger.Send(message, Token);
        }
        private void ExecutePhoto()
        {
            ShowChildScreenMessage<薬品画像管理ViewModel> message = new ShowChildScreenMessage<薬品画像管理ViewModel>(new 薬品画像管理ViewModel(createPhotoUpdater, this.Messenger));
            this.Messenger.Send(message, Token);
        }
        private void ExecuteShowDebug()
        {
            ShowChildScreenMessage<DebugWindowViewModel> message = new ShowChildScreenMessage<DebugWindowViewModel>(new DebugWindowViewModel(this.Messenger));
            this.Messenger.Send(message, Token);
        }
        /// <summary>
        /// Each getter reads the current settings on every call, so the value is always current but
        /// is announced only when PropertyChanged is raised.
        /// </summary>
        public bool IsNsipsEnabled { get { return Instance.IsNsipsEnabled; } }
        public bool Is電子処方せんEnabled { get { return Instance.IsEPrescriptionEnabled; } }
        /// <summary>
        /// The title switches on Util.IsAcademic and is also used as the caption of every message
        /// box shown here.
        /// </summary>
        public string Title { get { return Util.IsAcademic ? "RPPMAN アカデミック版" : "RPPMAN"; } }
        public string Version { get { return Util.GetVersion(); } }
        public ICommand 処方せん編集Command { get { return this._処方せん編集Command; } }
        public ICommand CalcCsvCommand { get { return this._calcCsvCommand; } }
        public ICommand DasnCommand { get { return this._dasnCommand; } }
        public ICommand ChkCommand { get { return this._chkCommand; } }
        public ICommand NoteCommand { get { return this._noteCommand; } }
        public ICommand ReturnReceiptCommand { get; }
        public ICommand ConfigCommand { get { return this._configCommand; } }
        public ICommand PrinterCommand { get { return this._printerCommand; } }
        public ICommand GenericCommand { get { return this._genericCommand; } }
        public ICommand ZaimasCommand { get { return this._zaimasCommand; } }
        public ICommand 薬袋Command { get { return this._薬袋Command; } }
        public ICommand YaksubCommand { get { return this._yaksubCommand; } }
        public ICommand 手帳割合Command { get { return this._手帳割合Command; } }
        public ICommand ManageMasterCommand { get; }
        public ICommand PhotoCommand { get; }
        public ICommand ShowDebugCommand { get; }
        public ICommand NsipsCommand { get; }
        /// <summary>
        /// Reads the same setting as IsNsipsEnabled, so the command and the flag agree after a
        /// refresh.
        /// </summary>
        private bool CanExecuteNsips()
        {
            return Instance.IsNsipsEnabled;
        }
        private void ExecuteNsips()
        {
            ShowChildScreenMessage<NsipsBatchDialogViewModel> message = new ShowChildScreenMessage<NsipsBatchDialogViewModel>(new NsipsBatchDialogViewModel(config, this.Messenger));
            this.Messenger.Send(message, Token);
        }
        public ICommand 電子処方せんCommand { get; }
        /// <summary>
        /// Unlike Is電子処方せんEnabled, this reads the injected config's 資格確認_連携使用 value.
        /// </summary>
        private bool CanExecute電子処方せん() => config.資格確認_連携使用;
        private void Execute電子処方せん()
        {
            // A new dialog view model comes from the factory on every execution.
            ShowChildScreenMessage<I電子処方せんDialogViewModel> message = new ShowChildScreenMessage<I電子処方せんDialogViewModel>(create電子処方せんDialogViewModel());
            this.Messenger.Send(message, Token);
        }
    }
}
