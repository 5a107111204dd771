/*
 * Imports a prescription into a dialog from four sources: QR text typed or scanned into a text
 * field, a serial QR reader, a face-recognition result file, or an online request made with an
 * access code. Serial input is buffered, debounced by a timer and parsed on the UI thread.
 * Text-field input is normalized by FixQRText and parsed by the Read command. Electronic responses
 * are checked, saved, and their embedded document fed through the same Parse, which builds the
 * ordered row view models whose errors gate closing with OK. 患者マスタ or 受付 must be set before any
 * parse, and ViewLoaded must run before the serial reader delivers data.
 */
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using RPPMAN.Factories;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.ViewModels.Input.患者選択;
using RPPMAN.ViewModels.Input.処方せん取込;
using RPPMAN.ViewModels.電子処方せん;
using RPPMAN.Views;
using RPPMAN.Views.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.処方せん取込
{
    public class 処方せん取込DialogViewModel : ViewModelBase, I処方せん取込DialogViewModel
    {
        private readonly ModelInterfaces.IConfig config;
        private readonly Func<I処方せん取込患者選択Dialog> create患者選択Dialog;
        private readonly Func<I処方せん行編集Dialog> create処方せん行編集Dialog;
        private readonly Func<I調剤行編集Dialog> create調剤行編集Dialog;
        private readonly Func<I医薬品行編集Dialog> create医薬品行編集Dialog;
        private readonly Func<I重複投薬チェックDialogViewModel> create重複投薬チェックDialogViewModel;
        private readonly Func<I受付中一覧DialogViewModel> create受付中一覧DialogViewModel;
        private readonly IPrescriptionDBRowFactory prescriptionDBRowFactory;
        /// <summary>
        /// Fixed CSV edit-data factory handed to every PrescriptionCSV.Parse call made by
        /// ParsePrescription.
        /// </summary>
        private readonly ModelInterfaces.IEditDataFactory editDataFactory = new Models.PrescriptionCSV.EditDataFactory();
        private readonly string readerDeviceName;
        private SerialPort readerDevice;
        /// <summary>
        /// Debounce timer: each serial chunk pushes its due time out again, so the buffer is parsed
        /// only once the reader falls silent.
        /// </summary>
        private readonly Timer readerTimer;
        /// <summary>
        /// Accumulates filtered serial characters for one scan; it is null between scans and
        /// recreated by the first chunk of the next.
        /// </summary>
        private StringBuilder readerBuffer;

        public 処方せん取込DialogViewModel(
            Func<I処方せん取込患者選択Dialog> create患者選択Dialog,
            Func<I処方せん行編集Dialog> create処方せん行編集Dialog,
            Func<I調剤行編集Dialog> create調剤行編集Dialog,
            Func<I医薬品行編集Dialog> create医薬品行編集Dialog,
            Func<I重複投薬チェックDialogViewModel> create重複投薬チェックDialogViewModel,
            Func<I受付中一覧DialogViewModel> create受付中一覧DialogViewModel,
            IPrescriptionDBRowFactory prescriptionDBRowFactory,
            ModelInterfaces.IConfig config,
            IMessenger messenger)
            : base(messenger)
        {
            this.config = config;
            this.create患者選択Dialog = create患者選択Dialog;
            this.create処方せん行編集Dialog = create処方せん行編集Dialog;
            this.create調剤行編集Dialog = create調剤行編集Dialog;
            this.create医薬品行編集Dialog = create医薬品行編集Dialog;
            this.create重複投薬チェックDialogViewModel = create重複投薬チェックDialogViewModel;
            this.create受付中一覧DialogViewModel = create受付中一覧DialogViewModel;
            this.prescriptionDBRowFactory = prescriptionDBRowFactory;

            readerDeviceName = config.ReaderDevice;
            readerTimer = new Timer(ReaderTimerCallback);

            ReadCommand = new RelayCommand(ExecuteRead, CanExecuteRead);
            CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);
            LoadFaceCommand = new RelayCommand(ExecuteLoadFace, CanExecuteLoadFace);
            // The two async commands keep their fields so Loading can read IsRunning and 中断 can
            // cancel them; their IsRunning changes are forwarded to dependent bindings.
            loadFromAccessCodeCommand = new AsyncRelayCommand(ExecuteLoadFromAccessCode, CanExecuteLoadFromAccessCode);
            ((INotifyPropertyChanged)loadFromAccessCodeCommand).PropertyChanged += OnAsyncRelayCommandPropertyChanged;
            ShowDupeCommand = new RelayCommand(ExecuteShowDupe, CanExecuteShowDupe);
            showAcceptingCommand = new AsyncRelayCommand(ExecuteShowAccepting, CanExecuteShowAccepting);
            ((INotifyPropertyChanged)showAcceptingCommand).PropertyChanged += OnAsyncRelayCommandPropertyChanged;
            中断Command = new RelayCommand(Execute中断, CanExecute中断);

            // Base validation errors change whether OK is allowed, so Close's CanExecute is
            // re-queried whenever they change.
            ErrorsChanged += (_, __) =>
            {
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            };
        }

        /// <summary>
        /// Raised when either async command starts or finishes. It refreshes Loading and the
        /// enabled state of both async commands, 中断, and the bindable
        /// CanExecuteLoadFromAccessCodeCommand mirror, all of which depend on Loading.
        /// </summary>
        private void OnAsyncRelayCommandPropertyChanged(object source, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsRunning")
            {
                OnPropertyChanged("Loading");
                NotifyCanExecuteChanged((ICommand)loadFromAccessCodeCommand);
                OnPropertyChanged("CanExecuteLoadFromAccessCodeCommand");

                NotifyCanExecuteChanged((ICommand)showAcceptingCommand);

                NotifyCanExecuteChanged(中断Command);
            }
        }

        /// <summary>
        /// Opens the configured serial reader, if one is returned, and sets the opening
        /// instruction; without a port the status tells the user to scan into the text field
        /// instead. Any failure while creating or opening the port is reported in Status rather
        /// than thrown.
        /// </summary>
        public void ViewLoaded()
        {
            try
            {
                readerDevice = Models.ReaderDevice.CreateSerialPort(readerDeviceName);
                // IsHID depends on whether a port was created, so the view is told to re-read it
                // once creation has been attempted.
                OnPropertyChanged("IsHID");
                if (readerDevice != null)
                {
                    // Incoming bytes are decoded with code page 932 before ReadExisting turns them
                    // into text.
                    readerDevice.Encoding = Encoding.GetEncoding(932);
                    readerDevice.DataReceived += ReaderDevice_DataReceived;
                    readerDevice.Open();

                    Status = "QRコードリーダーに接続しました。読み取りを行ってください";
                }
                else if (Is電子処方せんEnabled)
                {
                    Status = "QRコードの場合は左の入力欄に読み取って「読み込み」ボタンを押してください";
                }
                else
                {
                    Status = "左の入力欄に読み取って「読み込み」ボタンを押してください";
                }
            }
            catch (Exception ex)
            {
                Status = $"QRコードリーダーに接続できませんでした。設定を確認してください({ex.Message})";
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread for each chunk of data. Control characters other
        /// than CR and LF are dropped; everything else is appended to the current scan's buffer.
        /// </summary>
        private void ReaderDevice_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (readerBuffer == null)
            {
                readerBuffer = new StringBuilder();
            }

            string str = readerDevice.ReadExisting();
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (' ' <= c || c == '\r' || c == '\n')
                {
                    readerBuffer.Append(c);
                }
            }

            // Restarts the one-shot timer at 200 ms. For chunks at 0, 150 and 300 ms, the callback
            // fires once, at about 500 ms, with all three chunks.
            readerTimer.Change(200, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a timer thread. It takes the buffered text and clears the buffer so the next
        /// scan starts empty, then marshals Parse to the UI dispatcher because Parse sets bound
        /// properties and builds collection views.
        /// </summary>
        private void ReaderTimerCallback(object state)
        {
            string readerText = readerBuffer.ToString();
            readerBuffer = null;

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Parse(readerText);
            });
        }

        /// <summary>
        /// Shared final step for the serial reader, the Read command and electronic responses.
        /// Items and 処方せん are replaced only when the text has a prescription version record and
        /// parses without errors; otherwise only Status changes.
        /// </summary>
        private void Parse(string text)
        {
            IPrescriptionCSV csv = ParsePrescription(text);
            IVersionRecord versionRecord = csv.Records.OfType<IVersionRecord>().FirstOrDefault();
            if (versionRecord == null || !versionRecord.Is処方せん)
            {
                // Keeps the status short; a 45-character non-prescription text is shown as its
                // first 30 characters.
                if (text.Length > 30)
                {
                    text = text.Substring(0, 30);
                }
                Status = $"処方せんではないようです:{text}";
                return;
            }
            if (csv.HasErrors)
            {
                Status = $"読み込みエラー:{csv.ErrorText}";
                return;
            }

            // ToList runs the lazy 処方せんItems iterator exactly once, so each row view model and its
            // event wiring exists only once.
            Items = 処方せんItems(csv).ToList();
            CurrentItem = Items.FirstOrDefault();
            処方せん = csv.EditData;

            Status = "読み込みました";
            // Clears the input field after a successful load; FixQRText ignores the empty value
            // and the Read command is disabled again.
            QRText = "";
        }

        public string QRText
        {
            get { return qrText; }
            set
            {
                // FixQRText may rewrite the stored field after the new value is set, and Read's
                // enabled state depends on the result.
                SetProperty(ref qrText, value);
                FixQRText();
                NotifyCanExecuteChanged(ReadCommand);
            }
        }
        private string qrText;

        public ICommand ReadCommand { get; private set; }
        public ICommand CloseCommand { get; private set; }

        public ICommand EditItemCommand
        {
            get { return editItemCommand; }
            set { SetProperty(ref editItemCommand, value); }
        }
        private ICommand editItemCommand;

        /// <summary>
        /// Setting the rows also binds the default collection view's current item to CurrentItem.
        /// It subscribes to each row's ErrorsChanged so the OK button follows row validation.
        /// </summary>
        public IEnumerable<I処方せんItemViewModel> Items
        {
            get { return items; }
            set
            {
                SetProperty(ref items, value);

                var itemsView = CollectionViewSource.GetDefaultView(Items);
                itemsView.CurrentChanged += (_, __) =>
                {
                    CurrentItem = itemsView.CurrentItem as I処方せんItemViewModel;
                };

                this.NotifyCanExecuteChanged<bool>(CloseCommand);

                if (items != null)
                {
                    foreach (I処方せんItemViewModel item in items)
                    {
                        item.ErrorsChanged += (_, __) =>
                        {
                            this.NotifyCanExecuteChanged<bool>(CloseCommand);
                        };
                    }
                }
            }
        }
        private IEnumerable<I処方せんItemViewModel> items;

        public I処方せんItemViewModel CurrentItem
        {
            get { return currentItem; }
            set
            {
                SetProperty(ref currentItem, value);
                // The toolbar edit command follows the selected row; it is null when nothing is
                // selected.
                EditItemCommand = value?.EditCommand;
            }
        }
        private I処方せんItemViewModel currentItem;

        /// <summary>
        /// True when ViewLoaded created no serial port, so input is expected only through the text
        /// field.
        /// </summary>
        public bool IsHID => readerDevice == null;

        public string Status
        {
            get { return status; }
            set { SetProperty(ref status, value); }
        }
        private string status;

        /// <summary>
        /// True while either the access-code request or the accepting-list request is in progress;
        /// the other commands' CanExecute checks use it to block overlapping work.
        /// </summary>
        public bool Loading
        {
            get
            {
                if (loadFromAccessCodeCommand.IsRunning)
                {
                    return true;
                }
                if (showAcceptingCommand.IsRunning)
                {
                    return true;
                }
                return false;
            }
        }

        public string AccessCode
        {
            get { return accessCode; }
            set { SetProperty(ref accessCode, value); }
        }
        private string accessCode;

        public ICommand LoadFaceCommand { get; private set; }

        public ICommand LoadFromAccessCodeCommand => loadFromAccessCodeCommand;
        private IAsyncRelayCommand loadFromAccessCodeCommand;

        /// <summary>
        /// Last electronic response loaded, from either the face-recognition file or the
        /// access-code request; the duplicate-medication dialog reads it.
        /// </summary>
        private 処方せん受付Response response;
        private readonly IAsyncRelayCommand showAcceptingCommand;

        /// <summary>
        /// Yields rows in display order: patient, prescription, then for each 剤 its own row, each
        /// drug followed by its drug supplements, then that 剤's usage supplements, and finally the
        /// remarks.
        /// </summary>
        private IEnumerable<I処方せんItemViewModel> 処方せんItems(IPrescriptionCSV 処方せん)
        {
            患者ViewModel 患者 = new 患者ViewModel(処方せん, create患者選択Dialog, 患者マスタ, Messenger);
            yield return 患者;

            処方せんViewModel 処方せん行 = new 処方せんViewModel(処方せん, create処方せん行編集Dialog, 既存処方せんList, Messenger);
            // The prescription row is validated again whenever the patient row's Selected value
            // changes.
            患者.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(患者ViewModel.Selected))
                {
                    処方せん行.Validate();
                }
            };
            yield return 処方せん行;

            foreach (I剤情報 剤情報 in 処方せん.剤List)
            {
                yield return new 剤ViewModel(剤情報, create調剤行編集Dialog, Messenger);

                foreach (I薬品情報 薬品情報 in 剤情報.薬品情報List)
                {
                    yield return new 薬品ViewModel(薬品情報, create医薬品行編集Dialog, Messenger);

                    foreach (I薬品補足Record record in 薬品情報.薬品補足List)
                    {
                        yield return new 薬品補足ViewModel(record, Messenger);
                    }
                }

                foreach (I用法補足Record record in 剤情報.用法補足List)
                {
                    yield return new 用法補足ViewModel(record, Messenger);
                }
            }

            foreach (I備考Record record in 処方せん.備考List)
            {
                yield return new 備考ViewModel(record, Messenger);
            }
        }

        /// <summary>
        /// Read is allowed only when no request is running and the field parses to a prescription,
        /// as checked in QRTextIsValid.
        /// </summary>
        private bool CanExecuteRead()
        {
            return (!Loading && QRTextIsValid());
        }

        private void ExecuteRead()
        {
            Parse(QRText);
        }

        /// <summary>
        /// Closing with false (cancel) is always allowed; closing with true requires HasErrors to
        /// be false, which also means rows must be loaded.
        /// </summary>
        private bool CanExecuteClose(bool dialogResult)
        {
            if (!dialogResult)
            {
                return true;
            }

            return (!HasErrors);
        }

        private void ExecuteClose(bool dialogResult)
        {
            // The serial port is closed before the result message is sent, so it is released
            // whichever way the dialog closes.
            readerDevice?.Close();

            Messenger.Send(new DialogResultMessage(dialogResult), Token);
        }

        private bool CanExecuteLoadFace()
        {
            return (!Loading && config.資格確認_顔認証使用);
        }

        /// <summary>
        /// Loads the first file in the face-recognition result folder that matches the response
        /// name pattern. The file is deleted after loading so it is not picked up again, and the
        /// response is then processed with no access code.
        /// </summary>
        public void ExecuteLoadFace()
        {
            string fileName = Directory.EnumerateFiles(config.資格確認_顔認証結果Folder, "EPSsiPIR08res_*.*", SearchOption.TopDirectoryOnly).FirstOrDefault();
            if (fileName == null)
            {
                RPPMessageBox.Show("顔認証結果がありません。");
                return;
            }
            string filePath = Path.Combine(config.資格確認_顔認証結果Folder, fileName);
            response = Models.PrescriptionProtocol.処方せん受付Response.Load(filePath);

            // The duplicate check needs only a loaded response, so it is enabled before
            // LoadResponse, even if LoadResponse then reports an error.
            NotifyCanExecuteChanged(ShowDupeCommand);

            response.FileInfo.Delete();

            LoadResponse(response, null);
        }

        private bool CanExecuteLoadFromAccessCode()
        {
            return (!Loading && 受付 != null && config.資格確認_連携使用);
        }

        public bool CanExecuteLoadFromAccessCodeCommand => CanExecuteLoadFromAccessCode();

        private async Task ExecuteLoadFromAccessCode(CancellationToken token)
        {
            try
            {
                // The access code is copied before the await so the value saved with the
                // prescription is the one that was sent, even if the field changes during the
                // request.
                string accessCode = AccessCode;

                response = await Models.PrescriptionProtocol.処方せん受付Request.SendAsync(config, 受付, accessCode, token);

                NotifyCanExecuteChanged(ShowDupeCommand);

                LoadResponse(response, accessCode);
            }
            catch (OperationCanceledException)
            {
                RPPMessageBox.Show("電子処方せん取得を中断しました。");
            }
        }

        /// <summary>
        /// Processes an electronic prescription response. Header or body errors stop processing. An
        /// expiry or signature-verification problem is only shown as a warning or error box, and
        /// processing continues. The raw prescription bytes are then saved and the embedded
        /// document is parsed into the dialog.
        /// </summary>
        private void LoadResponse(処方せん受付Response response, string accessCode)
        {
            if (response.MessageHeader.SegmentOfResult == 処理結果区分.エラー)
            {
                RPPMessageBox.Show($"電子処方せん取得エラー\r\n\r\n【{response.MessageHeader.ErrorCode}】{response.MessageHeader.ErrorMessage}",
                    "電子処方せん取得エラー",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            else if (response.MessageBody.ProcessingResultStatus == 処理結果状況.異常終了)
            {
                RPPMessageBox.Show($"電子処方せん取得エラー\r\n\r\n【{response.MessageBody.ProcessingResultCode}】{response.MessageBody.ProcessingResultMessage}",
                    "電子処方せん取得エラー",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // A missing expiry flag is treated as within the validity period.
            if (response.MessageBody.ExpireFlg != null && response.MessageBody.ExpireFlg != Models.PrescriptionProtocol.処方せん有効期限フラグ.有効期限内)
            {
                RPPMessageBox.Show($"有効期限外\r\n\r\n【{response.MessageBody.ExpireFlg}】{response.MessageBody.ExpireInfo}",
                    "有効期限外",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            byte[] prescriptionInfo = response.MessageBody.PrescriptionInfo;
            var verifyReturn = Models.PrescriptionXML.PrescriptionXML.Verify(config, prescriptionInfo);

            System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.None;
            string title = null;
            // Only Error and Warning produce a message box; any other return code leaves title
            // null and nothing is shown.
            switch (verifyReturn.ReturnCode)
            {
                case Models.PrescriptionXML.ESigService.ReturnCode.Error:
                    icon = System.Windows.Forms.MessageBoxIcon.Error;
                    title = "署名検証エラー";
                    break;
                case Models.PrescriptionXML.ESigService.ReturnCode.Warning:
                    icon = System.Windows.Forms.MessageBoxIcon.Warning;
                    title = "署名検証警告";
                    break;
            }
            if (title != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(title);
                sb.AppendLine();
                foreach (var result in verifyReturn.VerifyResults)
                {
                    sb.AppendFormat("【{0}】{1}\n", result.ReasonCode, result.ReasonMessage);
                }
                RPPMessageBox.Show(sb.ToString(), title,
                    System.Windows.Forms.MessageBoxButtons.OK, icon);
            }

            // Stores the raw prescription bytes on the row found by prescription ID, together with
            // the access code, which is null for face-recognition loads.
            prescriptionDBRowFactory.FindByPrescriptionId(response.MessageBody.PrescriptionId).SavePrescription(accessCode, prescriptionInfo);
            Models.PrescriptionXML.PrescriptionXML prescriptionXML = Models.PrescriptionXML.PrescriptionXML.Parse(prescriptionInfo);

            // Parse assigns 処方せん only on success, so comparing references shows whether this
            // document was actually loaded. Only then is the electronic prescription ID set; after
            // a failed parse, the earlier prescription is left untouched.
            I処方せん loaded処方せん = 処方せん;
            Parse(prescriptionXML.Prescription.PrescriptionDocument);

            if (処方せん != null && !ReferenceEquals(処方せん, loaded処方せん))
            {
                処方せん.電子処方せんID = response.MessageBody.PrescriptionId;
            }
        }

        public ICommand ShowDupeCommand { get; }

        /// <summary>
        /// Enabled once any electronic response has been loaded from either source.
        /// </summary>
        private bool CanExecuteShowDupe()
        {
            return response != null;
        }

        private void ExecuteShowDupe()
        {
            var vm = create重複投薬チェックDialogViewModel();
            vm.LoadResponse(response);
            var message = new ShowChildScreenMessage<I重複投薬チェックDialogViewModel>(vm);
            Messenger.Send(message, Token);
        }

        public ICommand ShowAcceptingCommand => showAcceptingCommand;

        private bool CanExecuteShowAccepting()
        {
            return (!Loading && 受付 != null && config.資格確認_連携使用);
        }

        private async Task ExecuteShowAccepting(CancellationToken token)
        {
            try
            {
                // This local response hides the field, so fetching the accepting list does not
                // replace the response that the duplicate check uses.
                var response = await 処方箋ID検索Request.SendAsync(config, 受付, token);
                LoadAcceptingResponse(response);
            }
            catch (OperationCanceledException)
            {
                RPPMessageBox.Show("受付中一覧取得を中断しました。");
            }
        }

        /// <summary>
        /// Applies the same two error checks as LoadResponse, then opens the accepting-list dialog
        /// as a child screen through the messenger on this dialog's Token.
        /// </summary>
        private void LoadAcceptingResponse(処方箋ID検索Response response)
        {
            if (response.MessageHeader.SegmentOfResult == 処理結果区分.エラー)
            {
                RPPMessageBox.Show($"受付中一覧取得エラー\r\n\r\n【{response.MessageHeader.ErrorCode}】{response.MessageHeader.ErrorMessage}",
                    "受付中一覧取得エラー",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            else if (response.MessageBody.ProcessingResultStatus == 処理結果状況.異常終了)
            {
                RPPMessageBox.Show($"受付中一覧取得エラー\r\n\r\n【{response.MessageBody.ProcessingResultCode}】{response.MessageBody.ProcessingResultMessage}",
                    "受付中一覧取得エラー",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            var vm = create受付中一覧DialogViewModel();
            vm.LoadResponse(response);
            var message = new ShowChildScreenMessage<I受付中一覧DialogViewModel>(vm);
            Messenger.Send(message, Token);
        }

        public ICommand 中断Command { get; }

        private bool CanExecute中断()
        {
            return Loading;
        }

        /// <summary>
        /// Requests cancellation on both async commands. The running command's execute method shows
        /// its interrupted message when its request throws OperationCanceledException.
        /// </summary>
        private void Execute中断()
        {
            loadFromAccessCodeCommand.Cancel();
            showAcceptingCommand.Cancel();
        }

        public override bool HasErrors
        {
            get
            {
                // Reports errors until a prescription has been loaded (items null), so OK stays
                // disabled; after that, any row with errors also blocks OK.
                if (base.HasErrors)
                {
                    return true;
                }

                if (items == null)
                {
                    return true;
                }
                return items.Any((item) => item.HasErrors);
            }
        }

        public ViewModels.Input.患者選択.I患者マスタ 患者マスタ { get; set; }

        public I受付 受付 { get; set; }

        public I処方せん 処方せん { get; private set; }

        /// <summary>
        /// Parses against the patient master when one is set, otherwise against the reception. If
        /// neither is set it throws InvalidOperationException, which FixQRText and QRTextIsValid
        /// catch but Parse does not.
        /// </summary>
        private IPrescriptionCSV ParsePrescription(string text)
        {
            if (患者マスタ != null)
            {
                return Models.PrescriptionCSV.PrescriptionCSV.Parse(text, 患者マスタ.Items, editDataFactory);
            }
            else if (受付 != null)
            {
                return Models.PrescriptionCSV.PrescriptionCSV.Parse(text, 受付, editDataFactory);
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Loaded from the database on first access and cached for the lifetime of this view model;
        /// the prescription row view model receives it.
        /// </summary>
        public IEnumerable<I処方せん> 既存処方せんList
        {
            get
            {
                if (_既存処方せんList == null)
                {
                    _既存処方せんList = new List<I処方せん>(Load既存処方せんList());
                }
                return _既存処方せんList;
            }
        }
        IEnumerable<I処方せん> _既存処方せんList;

        public bool Is電子処方せんEnabled => Models.RPPCFG.Instance.IsEPrescriptionEnabled;

        /// <summary>
        /// The title, group header and margins switch between the combined import layout and the
        /// plain QR-only layout, depending on the global electronic-prescription setting.
        /// </summary>
        public string Title
        {
            get
            {
                if (Is電子処方せんEnabled)
                {
                    return "処方せん取込";
                }
                else
                {
                    return "処方せんQRコード読み込み";
                }
            }
        }

        public string QRGroupHeader
        {
            get
            {
                if (Is電子処方せんEnabled)
                {
                    return "QRコード";
                }
                else
                {
                    return null;
                }
            }
        }

        public System.Windows.Thickness QRGroupMargin
        {
            get
            {
                if (Is電子処方せんEnabled)
                {
                    return new System.Windows.Thickness(3);
                }
                else
                {
                    return new System.Windows.Thickness(0);
                }
            }
        }

        public System.Windows.Thickness QRGroupBorderThickness
        {
            get
            {
                if (Is電子処方せんEnabled)
                {
                    return new System.Windows.Thickness(2);
                }
                else
                {
                    return new System.Windows.Thickness(0);
                }
            }
        }

        /// <summary>
        /// Loads this month's patients, reception history and hospital rows, then yields every
        /// prescription under every reception of every patient.
        /// </summary>
        private IEnumerable<I処方せん> Load既存処方せんList()
        {
            // Constraints are turned off because only three tables of the dataset are filled, so
            // related rows outside these fills do not raise constraint errors.
            ReceptDataSet dt = new ReceptDataSet
            {
                EnforceConstraints = false
            };

            string targetMonth = Util.DateToShortString(DateTime.Today);
            using (PATMASTableAdapter patmasTableAdapter = new PATMASTableAdapter())
            {
                patmasTableAdapter.FillByMonth(dt.PATMAS, targetMonth);
            }
            using (RPPSTMHISTTableAdapter rppstmhistTableAdapter = new RPPSTMHISTTableAdapter())
            {
                rppstmhistTableAdapter.FillByMonth(dt.RPPSTMHIST, targetMonth);
            }
            using (RPPSTMBYOINTableAdapter rppstmbyoinTableAdapter = new RPPSTMBYOINTableAdapter())
            {
                rppstmbyoinTableAdapter.FillByMonth(dt.RPPSTMBYOIN, targetMonth);
            }
            Models.ModelSetForEdit modelSet = new Models.ModelSetForEdit(dt);

            foreach (I患者 患者 in modelSet.患者List)
            {
                // The patient is cast to its composite model type to reach the reception children.
                foreach (I受付 受付 in ((ICompositeModelBase<ReceptDataSetInterfaces.IPATMASRow, ReceptDataSetInterfaces.IRPPSTMHISTRow, I受付>)患者).Children)
                {
                    foreach (I処方せん 処方せん in 受付.Children)
                    {
                        yield return 処方せん;
                    }
                }
            }
        }

        /// <summary>
        /// Normalizes text from a reader that types into the field and sets a progress message.
        /// Under 5 characters it waits for more. Up to 9 characters, it keeps only JAHIS when the
        /// text ends with it, or waits while a J is present. Otherwise, text not starting with
        /// JAHIS is cleared. A successful trial parse means all codes are in.
        /// </summary>
        private void FixQRText()
        {
            if (string.IsNullOrWhiteSpace(qrText))
            {
                return;
            }

            // 先頭に余分な文字がつく場合がある
            qrText = qrText.TrimStart();

            if (qrText.Length < 5)
            {
                return;
            }

            if (qrText.Length <= 9)
            {
                // For example, "xxxxJAHIS" (9 characters) becomes "JAHIS", while "xxJAH" contains
                // J and is left to grow.
                if (qrText.EndsWith("JAHIS"))
                {
                    qrText = "JAHIS";
                }
                else if (qrText.Contains("J"))
                {
                    // A 5–9 character text without any J falls through and is cleared by the next
                    // check, as with "abcde".
                    return;
                }
            }

            if (!qrText.StartsWith("JAHIS"))
            {
                // 複数のQRコードの場合、JAHISで始まらないものはスルーする
                Status = "QRコードが複数ある場合は、左のものから順に読み取ってください";
                qrText = "";
                return;
            }

            // A parse failure here only means more QR codes are still to come, so the exception
            // becomes a prompt instead of an error.
            try
            {
                ParsePrescription(qrText);
                Status = "QRコードを全て読み取り終わったら「読み込み」ボタンを押してください";
            }
            catch (Exception)
            {
                Status = "次のQRコードを読み取ってください";
            }
        }

        /// <summary>
        /// Used by CanExecuteRead. It is true only for non-blank text that parses and carries a
        /// prescription version record; any exception, including a missing patient master and
        /// reception, gives false.
        /// </summary>
        private bool QRTextIsValid()
        {
            string text = QRText;

            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            try
            {
                IVersionRecord versionRecord = ParsePrescription(text).Records.OfType<IVersionRecord>().FirstOrDefault();
                return (versionRecord != null && versionRecord.Is処方せん);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
