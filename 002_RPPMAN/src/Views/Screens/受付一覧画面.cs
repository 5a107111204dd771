/*
 * Shows one patient's prescription receptions in a grid, with a patient header bound to
 * c患者BindingSource, whose Children list feeds the grid through 処方せん受付ListBindingSource. The
 * right-hand pane holds an edit control, a print control and an electronic-information control.
 * The Mode property swaps between them and rebuilds the function keys, and SaveConfirm guards
 * every way out of editing. Setting 患者 loads all of that patient's rows into receptDataSet and
 * rebuilds the models, so it must run before any command that reads the current patient or
 * reception. Saving always sends the reception to INsipsManager before
 * tableAdapterManager.UpdateAll writes the dataset. The two network actions keep a
 * CancellationTokenSource each: pressing the same key again cancels the running call, and Closed
 * cancels both.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using RPPMAN.Enums;
using RPPMAN.Factories;
using RPPMAN.Models;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Models.Nsips;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.ViewModels.Input.YAKSUBEdit;
using RPPMAN.ViewModels.Input.患者選択;
using RPPMAN.ViewModels.電子処方せん;
using RPPMAN.Views.Input;
using RPPMAN.Views.電子処方せん;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;

namespace RPPMAN.Views.Screens
{
    public partial class 受付一覧画面 : RPPScreenBase
    {
        /// <summary>
        /// The four screen states; the current one is never stored but read back from control
        /// visibility by Mode.
        /// </summary>
        private enum Modes { 一覧, 編集, 印刷, 電子情報 };

        /// <summary>
        /// Style for the trailing add row of the grid, copied from the grid default with a light
        /// yellow background; its font is kept in step by the FontChanged handler.
        /// </summary>
        private readonly DataGridViewCellStyle m_受付追加行CellStyle;
        /// <summary>
        /// Mode in effect when printing or electronic information was opened, restored by Do印刷終了
        /// and Do電子情報終了, so leaving print from edit goes back into edit.
        /// </summary>
        private Modes m_priv_mode;
        private ModelSet modelset;
        private ModelInterfaces.I患者 m_患者;
        /// <summary>
        /// Non-null only while a dispensing-result registration is awaiting; used both as a busy
        /// flag and to cancel it.
        /// </summary>
        private CancellationTokenSource 調剤結果登録CancellationTokenSource;
        /// <summary>
        /// Row index last seen by CurrentCellChanged, so function keys are rebuilt only when the
        /// row changes, not on every cell move.
        /// </summary>
        private int _currentRowIndex;
        /// <summary>
        /// Category of the last eligibility request, also used as part of the saved PDF file name.
        /// </summary>
        private string 資格確認RequestCategory;
        /// <summary>
        /// Non-null only while an eligibility or drug-information request is awaiting; a second
        /// button press cancels it.
        /// </summary>
        private CancellationTokenSource 資格確認CancellationTokenSource;

        private Modes Mode
        {
            // Print wins over electronic information, then a disabled grid means editing: 編集 is
            // the only mode that disables the grid.
            get 
            {
                if (受付印刷Control1.Visible)
                {
                    return Modes.印刷;
                }
                if (受付電子情報Control1.Visible)
                {
                    return Modes.電子情報;
                }
                return 処方せん受付ListDataGridView.Enabled ? Modes.一覧 : Modes.編集;
            }
            set
            {
                switch (value)
                {
                    case Modes.一覧:
                        // Taken before SaveConfirm, because answering No rejects changes and can
                        // drop an unsaved new reception from the list.
                        int oldcount = 処方せん受付ListBindingSource.Count;

                        // A refusal leaves the screen in its current mode and returns before
                        // UpdateFunctionKeys, so the keys stay as they were.
                        if (!SaveConfirm())
                        {
                            return;
                        }

                        処方せん受付ListDataGridView.Enabled = true;
                        処方せん受付ListDataGridView.AllowUserToAddRows = true;
                        受付編集Control1.IsEdit = false;
                        受付編集Control1.Visible = true;
                        受付印刷Control1.Visible = false;
                        受付電子情報Control1.Visible = false;
                        処方せん受付ListDataGridView.Focus();
                        // Restores the date-then-ID order that 編集 clears; with the sort cleared,
                        // changing a reception's date during editing does not reorder the list
                        // under the user.
                        処方せん受付ListBindingSource.Sort = "調剤日 ASC, ID ASC";

                        I受付 curr = 処方せん受付ListBindingSource.Current as I受付;
                        if (curr != null && curr != 処方せん受付ListBindingSource.Current)
                        {
                            処方せん受付ListBindingSource.Position = 処方せん受付ListBindingSource.Find("ID", curr.ID); // 新規追加行を編集した場合
                        }

                        // The list shrank, so the old position may point past the end; the current
                        // cell moves to the last grid row, which is the add row since
                        // AllowUserToAddRows was just set.
                        if (処方せん受付ListBindingSource.Count < oldcount)
                        {
                            処方せん受付ListDataGridView.CurrentCell = 処方せん受付ListDataGridView[0, 処方せん受付ListDataGridView.RowCount - 1];
                        }
                        break;
                    case Modes.編集:
                        // Editing runs on an unsorted list with the grid disabled and no add row,
                        // so the current reception cannot move or change while the edit control
                        // works on it.
                        処方せん受付ListBindingSource.Sort = "";
                        処方せん受付ListDataGridView.Enabled = false;
                        処方せん受付ListDataGridView.AllowUserToAddRows = false;
                        受付編集Control1.IsEdit = true;
                        受付編集Control1.Visible = true;
                        受付印刷Control1.Visible = false;
                        受付電子情報Control1.Visible = false;
                        受付編集Control1.Focus();

                        var receptEdit = 処方せん受付ListBindingSource.Current as I受付;
                        // Receptions that still need a public-expense ceiling amount open the
                        // patient-payment dialog at once on entering edit.
                        if (receptEdit is not null && receptEdit.Is公費上限額入力が必要())
                        {
                            Do患者負担金額編集();
                        }
                        break;
                    case Modes.印刷:
                        // The grid stays enabled here so the user can pick other receptions;
                        // CurrentChanged then hands the new one to the visible pane.
                        処方せん受付ListDataGridView.Enabled = true;
                        処方せん受付ListDataGridView.AllowUserToAddRows = false;
                        受付編集Control1.Visible = false;
                        受付印刷Control1.Visible = true;
                        受付印刷Control1.受付 = 処方せん受付ListBindingSource.Current as I受付;
                        受付印刷Control1.Focus();
                        break;
                    case Modes.電子情報:
                        処方せん受付ListDataGridView.Enabled = true;
                        処方せん受付ListDataGridView.AllowUserToAddRows = false;
                        受付編集Control1.Visible = false;
                        受付印刷Control1.Visible = false;
                        受付電子情報Control1.Visible = true;
                        受付電子情報Control1.受付 = 処方せん受付ListBindingSource.Current as I受付;
                        受付電子情報Control1.Focus();
                        break;
                    default:
                        break;
                }

                // Every mode change that gets this far rebuilds the function keys through
                // GetFunctionKeys.
                UpdateFunctionKeys();
            }
        }

        public 受付一覧画面()
        {
            InitializeComponent();

            // The style helper lives as long as the screen and is disposed with it.
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();

            Util.EnableDoubleBuffering(処方せん受付ListDataGridView);
            // The edit control works on the same list source as the grid, so its current reception
            // is always the grid's current row.
            受付編集Control1.DataSource = 処方せん受付ListBindingSource;

            m_受付追加行CellStyle = new DataGridViewCellStyle(処方せん受付ListDataGridView.DefaultCellStyle)
            {
                BackColor = Color.LightYellow,
            };

            // The birth date label shows the short date form from Util instead of the raw
            // DateTime.
            生年月日Label1.DataBindings["Text"].Format += (_, e) => e.Value = Util.DateToShortString((DateTime)e.Value);
            // Age is computed from the birth date and today; with the "##" format an age of 0
            // prints as an empty number, giving "(歳)".
            年齢Label1.DataBindings["Text"].Format += (_, e) => e.Value = string.Format("({0:##}歳)", Util.CalcAge((DateTime)e.Value, DateTime.Today));

            // A second binding on the same 資格確認Text property sets the label colour: red when the
            // text contains 無効, black otherwise.
            var bind = new Binding("ForeColor", c患者BindingSource, "資格確認Text");
            bind.Format += (_, e) =>
            {
                if (e.Value is not null && e.Value.ToString().Contains("無効"))
                {
                    e.Value = Color.Red;
                }
                else
                {
                    e.Value = Color.Black;
                }
            };
            label資格確認.DataBindings.Add(bind);
        }

        internal override void Shown()
        {
            // Both the eligibility label and its button follow the configuration switch; the click
            // handler checks the same switch again.
            label資格確認.Visible = button資格確認.Visible = RPPCFG.Instance.資格確認_連携使用;
            // Entering 一覧 runs SaveConfirm, which returns true at once after a fresh load because
            // the dataset has no changes.
            Mode = Modes.一覧;
        }

        internal override void Closed()
        {
            // Cancelling makes any awaiting request throw OperationCanceledException inside its
            // own handler, which then checks IsDisposed before touching the label.
            資格確認CancellationTokenSource?.Cancel();
            調剤結果登録CancellationTokenSource?.Cancel();
        }

        private bool SaveConfirm()
        {
            // Errors block leaving edit mode outright; warnings only ask for confirmation. Both
            // checks apply only in 編集, so in other modes the method goes straight to the change
            // check.
            string error = 受付編集Control1.GetErrorText();
            if (!string.IsNullOrEmpty(error) && Mode == Modes.編集)
            {
                RPPMessageBox.Show("受付データに問題があります。修正してください\n\n" + error, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string warning = 受付編集Control1.GetWarningText();
            if (!string.IsNullOrEmpty(warning) && Mode == Modes.編集)
            {
                var dr = RPPMessageBox.Show("受付データに警告があります。このまま編集を終了してもよろしいですか?\n\n" + warning, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dr != DialogResult.OK)
                {
                    return false;
                }
            }

            // Nothing to save or discard, so the caller may proceed without a prompt.
            if (!receptDataSet.HasChanges())
            {
                return true;
            }

            var curr = this.処方せん受付ListBindingSource.Current as I受付;

            // Dependent fields are recalculated before the prompt so the saved rows are complete;
            // on No the recalculated values are discarded with the rest.
            curr.Calc依存フィールド();
            DialogResult ret = RPPMessageBox.Show("受付データが変更されています。保存しますか?", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (ret)
            {
                case DialogResult.Yes:
                    // Order matters: the reception is sent to INsipsManager, then the dataset is
                    // written, then the assertion checks nothing is left pending, then the
                    // prescription DB row factory attaches to the saved reception.
                    Ioc.Default.GetService<INsipsManager>().Send(curr);
                    tableAdapterManager.UpdateAll(receptDataSet);
                    Util.Assert(!receptDataSet.HasChanges(), receptDataSet);
                    Ioc.Default.GetService<IPrescriptionDBRowFactory>().Attach(curr);
                    return true;
                case DialogResult.No:
                    // Discarding rejects every pending change in the dataset, including an unsaved
                    // new reception, and the edit control reloads to match.
                    receptDataSet.RejectChanges();
                    受付編集Control1.Reload();
                    return true;
                case DialogResult.Cancel:
                    return false;
                default:
                    // DialogResult values outside Yes, No and Cancel are not expected from a
                    // YesNoCancel box; they are logged and treated as Cancel.
                    Logger.Assert(false);
                    return false;
            }
        }

        protected override FunctionKeys GetFunctionKeys()
        {
            var funcs = base.GetFunctionKeys();
            switch (Mode)
            {
                case Modes.一覧:
                    // isExisting is true when an existing reception is current and false on the
                    // add row. All the per-row keys (Do処方, delete, print, 電子情報) depend on it.
                    bool isExisting = false;
                    // CurrentRow is null when the grid is empty; IsNewRow marks the add row.
                    var curr = 処方せん受付ListDataGridView.CurrentRow;
                    if (curr is not null && !curr.IsNewRow)
                    {
                        isExisting = true;
                    }

                    if (isExisting)
                    {
                        // Key 1 copies the selected reception when one exists and starts a new
                        // reception on the add row; key 3 always starts a new one.
                        funcs.AddFunction(1, "Do処方", 選択行の処方内容で新規受付);
                    }
                    else
                    {
                        funcs.AddFunction(1, "新規受付", Do新規受付);
                    }

                    funcs.AddFunction(2, "処方編集", Do受付編集, true);
                    funcs.AddFunction(3, "新規受付", Do新規受付);

                    if (isExisting)
                    {
                        funcs.AddFunction(4, "受付削除", Do受付削除);
                        // Dispensing-result registration is offered only when both electronic
                        // prescriptions and eligibility linkage are configured.
                        if (RPPCFG.Instance.IsEPrescriptionEnabled && RPPCFG.Instance.資格確認_連携使用)
                        {
                            funcs.AddFunction(5, "結果登録", Execute調剤結果登録);
                        }

                        funcs.AddFunction(7, "電子情報", Do電子情報);
                        funcs.AddFunction(8, "印刷", Do印刷);
                    }

                    funcs.AddFunction(12, "閉じる", Do閉じる);
                    SetStatusText("印刷:Ctrl+P----新規日付:Ctrl+A----削除日付:Ctrl+D/DEL----患者一覧に戻る:Ctrl+Q----コピーを記録する:INSERT");
                    funcs.AddShortcut(Do新規受付, Keys.A | Keys.Control);
                    if (isExisting)
                    {
                        funcs.AddShortcut(Do印刷, Keys.P | Keys.Control);
                        funcs.AddShortcut(選択行の処方内容で新規受付, Keys.Insert);
                        funcs.AddShortcut(Do受付削除, Keys.D | Keys.Control, Keys.Delete);
                    }
                    break;
                case Modes.編集:
                    // In edit mode most keys forward to the edit control, and their labels come
                    // from its current selection, so the keys change whenever 受付編集Control1 raises
                    // SelectionChanged.
                    funcs.AddFunction(1, 受付編集Control1.編集項目名, Do項目編集, true);
                    if (!string.IsNullOrEmpty(受付編集Control1.削除項目名))
                    {
                        funcs.AddFunction(2, 受付編集Control1.削除項目名, Do項目削除);
                    }
                    else
                    {
                        funcs.AddFunction(2, RPPCFG.Instance.IsEPrescriptionEnabled ? "処方取込" : "処方QR", Execute処方せん取込);
                    }

                    // Key 3 depends on the kind of row selected in the edit control: medicine bag
                    // printing, preparation editing, or guidance text.
                    if (受付編集Control1.Is処方せん行 || 受付編集Control1.Is受付行)
                    {
                        funcs.AddFunction(3, "薬袋印刷", Do薬袋印刷);
                    }

                    if (受付編集Control1.Is調剤行)
                    {
                        funcs.AddFunction(3, "製剤編集", Do製剤編集);
                    }

                    if (受付編集Control1.Is医薬品行)
                    {
                        funcs.AddFunction(3, "指導文", Do指導文編集);
                    }

                    funcs.AddFunction(4, "介護保険", Exec介護保険編集);
                    funcs.AddFunction(5, "時間区分", Do時間区分編集);
                    funcs.AddFunction(6, "薬学管理", Do薬学管理料編集);
                    funcs.AddFunction(7, "保険公費", Do保険公費編集);
                    funcs.AddFunction(8, "印刷", Do印刷);
                    funcs.AddFunction(9, "重複投薬", Execute重複投薬チェック);

                    funcs.AddFunction(10, "負担金額", Do患者負担金額編集);
                    funcs.AddFunction(11, "YAKSUB", ExecYAKSUBEdit);
                    funcs.AddFunction(12, "戻る", Do編集終了);

                    SetStatusText("印刷:Ctrl+P----編集終了:Ctrl+Q----交付日/処方/薬品削除:DEL----薬学管理料:Ctrl+E");
                    funcs.AddShortcut(Do印刷, Keys.P | Keys.Control);
                    funcs.AddShortcut(Do薬学管理料編集, Keys.E | Keys.Control);
                    if (!string.IsNullOrEmpty(受付編集Control1.削除項目名))
                    {
                        funcs.AddShortcut(Do項目削除, Keys.D | Keys.Control, Keys.Delete);
                    }
                    break;
                case Modes.印刷:
                    // Keys 3 to 11 each choose a report kind; ReportTypeChanged then marks the key
                    // whose handler set that kind.
                    funcs.AddFunction(1, "印刷実行", Do印刷実行, true);
                    funcs.AddFunction(2, "ページ設定", Do印刷ページ設定);
                    funcs.AddFunction(3, "薬剤情報", Do印刷_薬剤情報);
                    funcs.AddFunction(4, "領収書", Do印刷_領収書);
                    funcs.AddFunction(5, "お薬手帳", Do印刷_お薬手帳);
                    funcs.AddFunction(6, "相互作用", Do印刷_相互作用);
                    funcs.AddFunction(7, "指導文書", Do印刷_指導文書);
                    funcs.AddFunction(8, "一般名", Exec印刷_一般名);
                    funcs.AddFunction(9, "薬歴印刷", Do印刷_薬歴);
                    funcs.AddFunction(10, "調剤録", Do印刷_調剤録);
                    funcs.AddFunction(11, "調剤明細書", Do印刷_調剤明細書);

                    funcs.AddFunction(12, "戻る", Do印刷終了);

                    SetStatusText("印刷実行:Ctrl+P----相互作用:Ctrl+I----指導文書:Ctrl+Z----薬剤情報:Ctrl+X----戻る:Ctrl+Q");
                    funcs.AddShortcut(Do印刷実行, Keys.P | Keys.Control);
                    funcs.AddShortcut(Do印刷_相互作用, Keys.I | Keys.Control);
                    funcs.AddShortcut(Do印刷_指導文書, Keys.Z | Keys.Control, Keys.V | Keys.Control);
                    funcs.AddShortcut(Do印刷_薬剤情報, Keys.X | Keys.Control, Keys.R | Keys.Control);
                    break;
                case Modes.電子情報:
                    // Electronic-information mode has its own print and page setup, a notebook
                    // report and a QR code of the dispensing CSV.
                    funcs.AddFunction(1, "印刷実行", Do電子情報印刷, true);
                    funcs.AddFunction(2, "ページ設定", Do電子情報ページ設定, true);
                    funcs.AddFunction(5, "お薬手帳", Do電子情報_お薬手帳);
                    funcs.AddFunction(9, "QRコード", ShowQRCode);
                    funcs.AddFunction(12, "戻る", Do電子情報終了);

                    SetStatusText("印刷実行:Ctrl+P----戻る:Ctrl+Q");
                    funcs.AddShortcut(Do電子情報印刷, Keys.P | Keys.Control);
                    break;
            }
            return funcs;
        }

        private void 受付印刷Control1_ReportTypeChanged(object sender, EventArgs e)
        {
            // Maps the print control's report kind to the function key whose handler sets it, e.g.
            // LFD comes from key 3 (Do印刷_薬剤情報). 介護領収書 has no key on this screen, so -1 is passed.
            // Any other kind throws.
            switch (受付印刷Control1.ReportType)
            {
                case "LFD":
                    FunctionKeyCheck(3);
                    break;
                case "LFC":
                    FunctionKeyCheck(4);
                    break;
                case "LFH":
                    FunctionKeyCheck(5);
                    break;
                case "LFI":
                    FunctionKeyCheck(6);
                    break;
                case "LFS":
                    FunctionKeyCheck(7);
                    break;
                case "一般名":
                    FunctionKeyCheck(8);
                    break;
                case "LFB":
                    FunctionKeyCheck(9);
                    break;
                case "LFT":
                    FunctionKeyCheck(10);
                    break;
                case "調剤明細書":
                    FunctionKeyCheck(11);
                    break;
                case "介護領収書":
                    FunctionKeyCheck(-1);
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        public ModelInterfaces.I患者 患者
        {
            set
            {
                // Loading a patient replaces everything: the dataset is cleared and refilled,
                // models are rebuilt and both binding sources are repointed.
                m_患者 = value;

                // Constraints are off while tables fill one by one, so child rows may arrive
                // before their parents; they are restored after FixConstraints.
                receptDataSet.EnforceConstraints = false;
                receptDataSet.Clear();

                // Only the one patient row is copied into PATMAS, which is why modelset.患者List[0]
                // below is this patient.
                receptDataSet.PATMAS.ImportRow((DataRow)m_患者.DataRow);

                // The drug master tables are filled in full, not per patient.
                medmasTableAdapter.Fill(receptDataSet.MEDMAS);
                meddocTableAdapter.Fill(receptDataSet.MEDDOC);

                rPPSTMHISTTableAdapter.FillByPerson(receptDataSet.RPPSTMHIST, (short)m_患者.ID);
                rppstmbyoinTableAdapter.FillByPerson(receptDataSet.RPPSTMBYOIN, (short)m_患者.ID);
                rppstminfoTableAdapter.FillByPerson(receptDataSet.RPPSTMINFO, (short)m_患者.ID);
                // A failure reading RPPSTMPHY only shows a message; loading continues with that
                // table left empty.
                try
                {
                    rppstmphyTableAdapter.FillByPerson(receptDataSet.RPPSTMPHY, (short)m_患者.ID);
                }
                catch (OleDbException)
                {
                    RPPMessageBox.Show("データベース構造に対して異なる変更が行われたため、本バージョンでは介護テスト版のデータは使用できません。");
                }
                rppstmtekiyouTableAdapter.FillByPerson(receptDataSet.RPPSTMTEKIYOU, (short)m_患者.ID);
                自己負担限度額TableAdapter1.FillByPerson(receptDataSet.自己負担限度額, m_患者.ID);
                他病院負担額TableAdapter1.FillByPerson(receptDataSet.他病院負担額, m_患者.ID);

                receptDataSet.FixConstraints();
                Util.EnforceConstraints(receptDataSet);

                modelset = new ModelSetForEdit(receptDataSet);
                // The model built from the dataset, not the passed-in I患者, becomes the bound
                // patient, so later code reading c患者BindingSource works on edit models.
                var 患者 = modelset.患者List[0];
                c患者BindingSource.Clear();
                c患者BindingSource.Add(患者);
                // The receptions' list is taken again from the patient just added; Mono's binding does
                // not follow a first item by itself.
                c患者BindingSource.CurrencyManager.Refresh();
                // Sorted by date then ID, the last position is the most recent reception, which
                // becomes current after loading.
                処方せん受付ListBindingSource.Sort = "調剤日 ASC, ID ASC";
                処方せん受付ListBindingSource.Position = 処方せん受付ListBindingSource.Count - 1;
            }
        }

        /// <summary>
        /// 基本的には呼び出し元の受付Sendボタンの結果と同じ結果が行われるようにすること
        /// </summary>
        public void Create受付From(I処方せん 処方せん)
        {
            // Loading the prescription's patient clears and refills the dataset, so the
            // prescription's own reception is rebound to the freshly loaded patient model below.
            this.患者 = 処方せん.処方せん受付.患者;
            if (処方せん.処方せん受付 is 受付ForEdit from受付ForEdit)
            {
                from受付ForEdit.患者 = c患者BindingSource.Current as I患者;
            }

            // Looks for a reception of today whose first prescription has the same medical
            // institution ID; when both IDs are null they also compare equal.
            var 患者受付s = from 受付 in ((ICompositeModelBase<IPATMASRow, IRPPSTMHISTRow, I受付>)処方せん.処方せん受付.患者).Children
                            where 受付.調剤日 == DateTime.Today
                            && 受付.Children.FirstOrDefault()?.医療機関?.ID == 処方せん.医療機関?.ID
                            select 受付;

            I受付 newReceipt = 患者受付s.FirstOrDefault();
            if (newReceipt is not null)
            {
                // A match gets the prescription added to it; otherwise a new reception copying the
                // prescription's reception is created.
                処方せん.同一内容で新規作成(newReceipt);
            }
            else
            {
                newReceipt = 処方せん.処方せん受付.同一内容で新規作成();
            }

            // The dependent fields (the patient's code on the prescription, line and drug rows
            // among them) are written first, as SaveConfirm does.
            newReceipt.Calc依存フィールド();
            Ioc.Default.GetService<INsipsManager>().Send(newReceipt);
            tableAdapterManager.UpdateAll(receptDataSet);
            // The ID is read after UpdateAll, and the patient is then reloaded so the grid shows
            // the saved state; the new or updated reception is found again by that ID.
            int id = newReceipt.ID;

            this.患者 = m_患者;
            処方せん受付ListDataGridView.Focus();
            int index = 処方せん受付ListBindingSource.Find("ID", id);
            処方せん受付ListBindingSource.Position = index;
        }

        private void 処方せん受付ListDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click opens editing only from the list; in other modes it does nothing.
            if (Mode == Modes.一覧)
            {
                Do受付編集();
            }
        }

        private void 処方せん受付ListDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter edits and Delete deletes the current reception; both mark the key handled so
            // the grid does not also move or delete a row.
            if (e.KeyCode == Keys.Enter)
            {
                Do受付編集();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Delete)
            {
                Do受付削除();
                e.Handled = true;
            }
        }

        private void 処方せん受付ListDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is DateTime dt)
            {
                // DateTime.MinValue marks a bad dispensing date and is shown as an error text;
                // CellErrorTextNeeded adds the matching error icon text.
                if (dt == DateTime.MinValue)
                {
                    e.Value = "エラー";
                }
                else
                {
                    e.Value = Util.DateToShortString((DateTime)e.Value);
                }
            }

            // Runs after the date formatting, so the add row always shows the placeholder in the
            // yellow style whatever its value.
            if (処方せん受付ListDataGridView.Rows[e.RowIndex].IsNewRow)
            {
                e.Value = " ･･/･･/･･";
                e.CellStyle = m_受付追加行CellStyle;
            }
        }

        private void 処方せん受付ListDataGridView_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
        {
            var view = (DataGridView)sender;
            var cell = view[e.ColumnIndex, e.RowIndex];

            // The add row never gets an error mark, even though its value may be a default date.
            if (view.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }

            if (cell.Value is DateTime dt)
            {
                if (dt == DateTime.MinValue)
                {
                    e.ErrorText = "調剤日データ異常";
                }
            }
        }

        private void Do閉じる()
        {
            Logger.Assert(Mode == Modes.一覧);
            Close();
        }

        private void Do編集終了()
        {
            Logger.Assert(Mode == Modes.編集);
            受付編集Control1.Focus();
            Mode = Modes.一覧;
        }

        private void Do受付編集()
        {
            Logger.Assert(Mode == Modes.一覧);

            var ro = 処方せん受付ListDataGridView.CurrentRow;
            // With no row or on the add row, the edit command starts a new reception instead.
            if (ro == null || ro.IsNewRow)
            {
                Do新規受付();
                return;
            }

            var curr = 処方せん受付ListBindingSource.Current as I受付;
            // Receptions dated before today need an explicit Yes before editing; any other answer
            // leaves the screen in 一覧.
            if (curr.調剤日 < DateTime.Today && RPPMessageBox.Show(string.Format("過去({0})の受付ですが、編集を行いますか?", Util.DateToShortString(curr.調剤日)), "編集確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            Mode = Modes.編集;
        }

        private void Do受付削除()
        {
            Logger.Assert(Mode == Modes.一覧);
            Logger.Assert(!receptDataSet.HasChanges());

            // Nothing to delete on an empty grid or the add row.
            if (処方せん受付ListDataGridView.CurrentRow == null || 処方せん受付ListDataGridView.CurrentRow.IsNewRow)
            {
                return;
            }

            var curr = this.処方せん受付ListBindingSource.Current as I受付;

            if (RPPMessageBox.Show(string.Format("{0}の受付データを削除しますがよろしいですか?", Util.DateToShortString(curr.調剤日)), "削除確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The deletion is sent to INsipsManager before the row is deleted and the deletion
            // written to the database.
            Ioc.Default.GetService<INsipsManager>().Send(Nsips更新区分.削除, curr);
            curr.Delete();
            tableAdapterManager.UpdateAll(receptDataSet);
        }

        private void Do新規受付()
        {
            Logger.Assert(Mode == Modes.一覧);
            Logger.Assert(!receptDataSet.HasChanges());

            ((CurrencyManager)this.BindingContext[処方せん受付ListDataGridView.DataSource, 処方せん受付ListDataGridView.DataMember]).CancelCurrentEdit();

            // Binding is suspended while the new reception is built, so the grid and edit control
            // do not see it half set up. Clearing the sort makes it append at the end, where
            // Position Count - 1 finds it.
            // The add row goes first (編集 has none): a grid that adds its placeholder reception
            // whenever the list moves (Mono's) would otherwise make that the current one.
            処方せん受付ListDataGridView.AllowUserToAddRows = false;
            処方せん受付ListBindingSource.SuspendBinding();
            処方せん受付ListBindingSource.Sort = "";

            I患者 comp = c患者BindingSource[0] as I患者;
            // Read before NewChild adds the new reception to the patient, so it reflects only
            // existing receptions.
            var is3月以内受付あり = comp.Is3月以内受付あり();
            var curr = comp.NewChild();

            ((IPersonModelBase)curr).SetPersonData(comp);
            // A new reception is always dated today; the home-care fees below are only set when
            // HisFlag is on.
            curr.調剤日 = DateTime.Today;

            if (RPPCFG.Instance.HisFlag)
            {
                curr.Set薬学管理料回数(薬学管理料Types.無菌製剤, 1);
                // With a reception within three months the reduced home-visit fee is chosen,
                // otherwise the outpatient one.
                if (is3月以内受付あり)
                {
                    curr.Set薬学管理料回数(薬学管理料Types.在宅患者訪問薬剤管理指導料減算, 1);
                }
                else
                {
                    curr.Set薬学管理料回数(薬学管理料Types.在宅患者訪問薬剤管理指導料通院, 1);
                }
            }

            if (RPPCFG.Instance.新規受付調剤管理料)
            {
                curr.Set薬学管理料回数(薬学管理料Types.一包化加算の加算, 1);
            }

            処方せん受付ListBindingSource.ResumeBinding();
            Logger.Assert(curr.患者負担金額計算.患者負担金額_1円単位 >= 0);
            処方せん受付ListDataGridView.Focus();
            // The new reception is still unsaved; leaving edit goes through SaveConfirm, and
            // answering No there removes it again.
            処方せん受付ListBindingSource.Position = 処方せん受付ListBindingSource.Count - 1;
            Mode = Modes.編集;
        }

        private void 選択行の処方内容で新規受付()
        {
            Logger.Assert(Mode == Modes.一覧);
            Logger.Assert(!receptDataSet.HasChanges());

            var curr = this.処方せん受付ListBindingSource.Current as I受付;
            // Copying needs a Yes; the current reception is the source, shown by its date in the
            // prompt.
            if (RPPMessageBox.Show(string.Format("Do処方しますがよろしいですか?\n(Ditto {0})", Util.DateToShortString(curr.調剤日)), "作成確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Sort is cleared while the copy is created and saved, then restored before moving to
            // the last row.
            処方せん受付ListBindingSource.Sort = "";
            I受付 newreceipt = curr.同一内容で新規作成();

            Ioc.Default.GetService<INsipsManager>().Send(newreceipt);
            // Unlike a new reception, the copy is sent and saved at once, without entering edit
            // mode.
            tableAdapterManager.UpdateAll(receptDataSet);

            処方せん受付ListBindingSource.Sort = "調剤日 ASC, ID ASC";
            処方せん受付ListDataGridView.Focus();
            処方せん受付ListBindingSource.Position = 処方せん受付ListBindingSource.Count - 1;

            // The warning text is read after moving to the last row, so it is meant to describe
            // the copy just made.
            var warning = 受付編集Control1.GetWarningText();
            if (!string.IsNullOrEmpty(warning))
            {
                RPPMessageBox.Show("Do処方された新規受付に警告があります。\n\n" + warning, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Do項目編集()
        {
            受付編集Control1.Do項目編集();
        }

        private void Do項目削除()
        {
            受付編集Control1.Do項目削除();
        }

        private void Do薬袋印刷()
        {
            // Pending changes must be saved before printing the medicine bag; there is no discard
            // choice, and Cancel skips the print.
            if (receptDataSet.HasChanges())
            {
                var curr = this.処方せん受付ListBindingSource.Current as I受付;
                curr.Calc依存フィールド();

                if (RPPMessageBox.Show("受付データの変更が保存されていません。\n保存してよろしいですか?", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    Ioc.Default.GetService<INsipsManager>().Send(curr);
                    tableAdapterManager.UpdateAll(receptDataSet);
                    Util.Assert(!receptDataSet.HasChanges(), receptDataSet);
                }
                else
                {
                    return;
                }
            }

            受付編集Control1.Do薬袋印刷();
        }

        private void Do製剤編集()
        {
            受付編集Control1.Do製剤編集();
        }

        private void Do指導文編集()
        {
            受付編集Control1.Do指導文編集();
        }

        private void ExecYAKSUBEdit()
        {
            var vm = new YAKSUBEditDialogViewModel(Ioc.Default.GetService<CommunityToolkit.Mvvm.Messaging.IMessenger>());
            var dlg = new YAKSUBEditDialog(vm);
            // The WPF dialog is owned by this WinForms window's handle, so it stays in front of it
            // while modal; the other WPF dialogs here do the same.
            var helper = new System.Windows.Interop.WindowInteropHelper(dlg);
            helper.Owner = Handle;

            dlg.ShowDialog();
        }

        private void Do時間区分編集()
        {
            受付編集Control1.Do時間区分編集();
        }

        private void Do薬学管理料編集()
        {
            受付編集Control1.Do薬学管理料編集();
        }

        private void Do保険公費編集()
        {
            受付編集Control1.Do保険公費編集();
        }

        private void Exec介護保険編集()
        {
            受付編集Control1.Exec介護保険編集();
        }

        private void Do印刷()
        {
            // Remembered before any switch, so Do印刷終了 returns to edit when printing started there.
            m_priv_mode = Mode;

            if (Mode == Modes.編集)
            {
                // Leaving edit runs SaveConfirm; if the user refuses, Mode is still 編集 and
                // printing is abandoned.
                Mode = Modes.一覧;
                if (Mode == Modes.編集)
                {
                    return;
                }
            }
            Logger.Assert(Mode == Modes.一覧);

            var ro = 処方せん受付ListDataGridView.CurrentRow;
            // Printing needs a saved reception; the add row or an empty grid only shows an error.
            if (ro == null || ro.IsNewRow)
            {
                RPPMessageBox.Show("印刷対象となる受付データがありません。", "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Mode = Modes.印刷;
        }

        private void Do電子情報()
        {
            // Same steps as Do印刷, ending in electronic-information mode instead.
            m_priv_mode = Mode;

            if (Mode == Modes.編集)
            {
                Mode = Modes.一覧;
                if (Mode == Modes.編集)
                {
                    return;
                }
            }
            Logger.Assert(Mode == Modes.一覧);

            var ro = 処方せん受付ListDataGridView.CurrentRow;
            if (ro == null || ro.IsNewRow)
            {
                RPPMessageBox.Show("電子情報対象となる受付データがありあｍせん。", "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Mode = Modes.電子情報;
        }

        private void Do相互作用()
        {
            var dlg = new 相互作用Dialog();
            dlg.受付 = this.処方せん受付ListBindingSource.Current as I受付;
            dlg.Font = Font;
            dlg.ShowDialog();
        }

        private void Do患者負担金額編集()
        {
            var dlg = new 患者負担金額編集Dialog();
            var curr = this.処方せん受付ListBindingSource.Current as I受付;

            dlg.Font = Font;
            // The dialog edits a copy loaded from the current reception; only OK writes it back,
            // and ResetCalc then clears the cached payment calculation.
            dlg.LoadFromModel(curr);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.SaveToModel(curr);
                curr.ResetCalc();
            }
        }

        private void Do印刷実行()
        {
            Logger.Assert(Mode == Modes.印刷);
            受付印刷Control1.印刷実行();
        }

        private void Do電子情報印刷()
        {
            Logger.Assert(Mode == Modes.電子情報);
            受付電子情報Control1.印刷実行();
        }

        private void Do印刷ページ設定()
        {
            Logger.Assert(Mode == Modes.印刷);
            受付印刷Control1.ページ設定();
        }

        private void Do電子情報ページ設定()
        {
            Logger.Assert(Mode == Modes.電子情報);
            受付電子情報Control1.ページ設定();
        }

        private void Do印刷終了()
        {
            Logger.Assert(Mode == Modes.印刷);
            Mode = m_priv_mode;
        }

        private void Do電子情報終了()
        {
            Logger.Assert(Mode == Modes.電子情報);
            Mode = m_priv_mode;
        }

        private void Exec印刷_一般名()
        {
            // Each of these report handlers only hands a report kind code to the print control,
            // which raises ReportTypeChanged in turn.
            受付印刷Control1.SetKind("一般名");
        }

        private void Do印刷_薬歴()
        {
            受付印刷Control1.SetKind("LFB");
        }

        private void Do印刷_相互作用()
        {
            受付印刷Control1.SetKind("LFI");
        }

        private void Do印刷_指導文書()
        {
            受付印刷Control1.SetKind("LFS");
        }

        private void Do印刷_薬剤情報()
        {
            受付印刷Control1.SetKind("LFD");
        }

        private void Do印刷_領収書()
        {
            受付印刷Control1.SetKind("LFC");
        }

        private void Do印刷_調剤録()
        {
            受付印刷Control1.SetKind("LFT");
        }

        private void Do印刷_お薬手帳()
        {
            受付印刷Control1.SetKind("LFH");
        }

        private void Do電子情報_お薬手帳()
        {
            // The electronic-information pane takes its own kind code for the notebook report.
            受付電子情報Control1.SetKind("E_LFH");
        }

        private void Do印刷_調剤明細書()
        {
            受付印刷Control1.SetKind("調剤明細書");
        }

        public void Execute処方せん取込()
        {
            var receipt = this.処方せん受付ListBindingSource.Current as I受付;
            var dlg = Ioc.Default.GetService<Func<処方せん取込Dialog>>()();
            dlg.受付 = receipt;
            var helper = new System.Windows.Interop.WindowInteropHelper(dlg);
            helper.Owner = Handle;
            // A null dialog result counts as cancel.
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                // The drug master tables are refilled with constraints relaxed before the
                // prescription is merged into the current reception.
                Util.WithoutConstraints(receptDataSet, () =>
                {
                    medmasTableAdapter.Fill(receptDataSet.MEDMAS);
                    meddocTableAdapter.Fill(receptDataSet.MEDDOC);
                });
                // The imported prescription goes into the current reception, keeps its electronic
                // prescription ID, and takes drug prices as of the reception's date; it stays
                // unsaved until SaveConfirm.
                var newReceipt = dlg.処方せん.同一内容で新規作成(receipt);
                newReceipt.電子処方せんID = dlg.処方せん.電子処方せんID;
                newReceipt.薬価更新(receipt.調剤日);
            }
        }

        private void Execute重複投薬チェック()
        {
            var curr = this.処方せん受付ListBindingSource.Current as I受付;
            // The scope keeps scoped services resolved for the dialog alive until it closes.
            using (var scope = ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            {
                var vm = Ioc.Default.GetService<Func<I重複投薬チェックDialogViewModel>>()();
                vm.受付 = curr;
                var dlg = new 重複投薬チェックDialog(vm);
                var helper = new System.Windows.Interop.WindowInteropHelper(dlg);
                helper.Owner = Handle;
                dlg.ShowDialog();
            }
        }

        private async void Execute調剤結果登録()
        {
            Logger.Assert(Mode == Modes.一覧);
            Logger.Assert(!receptDataSet.HasChanges());

            // A press while a registration is still running cancels it instead of starting
            // another.
            if (調剤結果登録CancellationTokenSource != null)
            {
                調剤結果登録CancellationTokenSource.Cancel();
                return;
            }

            var curr = this.処方せん受付ListBindingSource.Current as I受付;
            I調剤結果Registerer prescriptionResultRegisterer = Ioc.Default.GetService<I調剤結果Registerer>();
            // Receptions without an electronic prescription to register stop here with a message
            // naming their date.
            if (!prescriptionResultRegisterer.HasRegisterTarget(curr))
            {
                RPPMessageBox.Show($"調剤結果登録対象の電子処方せんがありません\n(調剤日:{Util.DateToShortString(curr.調剤日)})");
                return;
            }

            if (RPPMessageBox.Show($"調剤結果を資格確認ネットワークに登録しますがよろしいですか?\n(調剤日:{Util.DateToShortString(curr.調剤日)})", "登録確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                調剤結果登録CancellationTokenSource = new CancellationTokenSource();
                ShowLoading();
                var resultItems = await prescriptionResultRegisterer.Register(curr, 調剤結果登録CancellationTokenSource.Token);

                SetProgressMax(0);

                string megaSlxText;
                string title;
                // Only an overall Error level counts as failure; results with lower levels are
                // reported as success, and the full list is shown either way.
                if (ResultList.Level(resultItems) != ResultItemLevel.Error)
                {
                    megaSlxText = "調剤結果を資格確認ネットワークに登録しました。";
                    title = "登録成功";
                }
                else
                {
                    megaSlxText = "調剤結果の資格確認ネットワーク登録に失敗しました。";
                    title = "登録失敗";
                }

                var vm = Ioc.Default.GetService<Func<IResultListDialogViewModel>>()();
                vm.SetData(resultItems, megaSlxText, title);

                var dlg = new ResultListDialog(vm);
                var helper = new System.Windows.Interop.WindowInteropHelper(dlg);
                helper.Owner = Handle;
                dlg.ShowDialog();
            }
            catch (OperationCanceledException)
            {
                SetProgressMax(0);
                RPPMessageBox.Show("調剤結果登録を中断しました。");
            }
            finally
            {
                SetProgressMax(0);
                // Cleared in every outcome, so the next press starts a new registration.
                調剤結果登録CancellationTokenSource = null;
            }
        }

        private void ShowQRCode()
        {
            // The QR code holds the dispensing CSV text of the reception shown in the
            // electronic-information pane.
            var 電子お薬手帳Data = new DispensingCSV(受付電子情報Control1.受付, RPPCFG.Instance).ToString();

            var qrCode = new QRCode();
            qrCode.Encode(電子お薬手帳Data);

            new QRCodeForm() { Text = "RPPMAN - 電子お薬手帳QRコード", Data = qrCode }.ShowDialog();
        }

        private void 処方せん受付ListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // In the print and electronic-information modes the grid stays usable, so the pane
            // follows the newly current reception.
            switch (Mode)
            {
                case Modes.印刷:
                    受付印刷Control1.受付 = this.処方せん受付ListBindingSource.Current as I受付;
                    break;
                case Modes.電子情報:
                    受付電子情報Control1.受付 = this.処方せん受付ListBindingSource.Current as I受付;
                    break;
            }
        }

        private void 受付編集Control1_SelectionChanged(object sender, EventArgs e)
        {
            // MainForm is null before the screen is attached; function keys can only be rebuilt
            // once it is set.
            if (MainForm != null)
            {
                UpdateFunctionKeys();
            }
        }

        private void 受付一覧Form_FontChanged(object sender, EventArgs e)
        {
            m_受付追加行CellStyle.Font = Util.CreateFont(m_受付追加行CellStyle.Font, this.Font.Size);
        }

        private void 処方せん受付ListDataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            if (MainForm == null)
            {
                return;
            }
            if (処方せん受付ListDataGridView.CurrentCell == null)
            {
                return;
            }
            // Cell moves within the same row leave the keys alone; only a row change can switch
            // between existing-row and add-row keys.
            if (_currentRowIndex == 処方せん受付ListDataGridView.CurrentCell.RowIndex)
            {
                return;
            }
            UpdateFunctionKeys();
            _currentRowIndex = 処方せん受付ListDataGridView.CurrentCell.RowIndex;
        }

        private void 患者BindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            ErrorDialog.Show(e.Exception);
        }

        private void 処方せん受付ListBindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            ErrorDialog.Show(e.Exception);
        }

        private void 処方せん受付ListDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Repaints the grid so CellFormatting re-runs and the add-row style stays right after
            // the selection moves.
            処方せん受付ListDataGridView.Refresh();
        }

        private void Use資格確認Result(資格確認Response res, List<ResultOfQualificationConfirmation> resultList)
        {
            // An empty result list is treated as a failed confirmation.
            if (!resultList.Any())
            {
                Show資格確認Fail(res);
                return;
            }
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            {
                var dlg = Ioc.Default.GetService<Func<Input.I資格確認結果反映Dialog>>()();
                dlg.患者 = m_患者;
                dlg.Set資格確認結果(res, resultList);
                if (dlg is Window window)
                {
                    var helper = new System.Windows.Interop.WindowInteropHelper(window);
                    helper.Owner = Handle;
                }

                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    // The first result's confirmation date decides in Apply資格確認 whether the stored
                    // patient row is updated.
                    Apply資格確認(resultList.First().資格確認日, dlg.ApplyDiffList);
                }
            }
        }

        private void Show資格確認Fail(資格確認Response res)
        {
            患者一覧画面.Show資格確認Fail(res);
        }

        private void Apply資格確認(DateTime 資格確認日, IEnumerable<I患者DiffViewModel> diffList)
        {
            // Pending list edits are cancelled before the patient changes are applied.
            処方せん受付ListBindingSource.CancelEdit();
            // The stored patient is updated and written through its own PATMAS adapter only when
            // it has no confirmation date yet or the new one is not older.
            if (!m_患者.資格確認日.HasValue ||
                資格確認日 >= m_患者.資格確認日.Value)
            {
                m_患者.Apply資格確認(diffList);
                if (m_患者.DataRow is DataRow row)
                {
                    using var tbanabpter = new PATMASTableAdapter();
                    tbanabpter.Update(row);
                }
            }
            if (c患者BindingSource.Current is I患者 curr)
            {
                // The bound patient model always gets the differences; AcceptChanges on its table
                // keeps them out of HasChanges, so SaveConfirm does not prompt for them.
                curr.Apply資格確認(diffList);
                (curr.DataRow as DataRow)?.Table.AcceptChanges();
            }

            if (Mode == Modes.編集)
            {
                var currreceipt = 処方せん受付ListBindingSource.Current as I受付;
                if (currreceipt is null)
                {
                    return;
                }
                // 処方せん受付ListBindingSource は患者情報がバインドされていない為、手動バインド。
                currreceipt.Apply資格確認(diffList);
            }

            // Rereads the bound confirmation text so the label and its colour show the new state.
            label資格確認.DataBindings["Text"].ReadValue();
        }

        private void Show薬剤情報等Result(薬剤情報等Response res)
        {
            if (res.Header.ResultCode == 処理結果区分_薬剤診療.正常終了)
            {
                // Stored per patient and request category, e.g. ID 123 with category 薬剤情報 gives
                // 123薬剤情報.pdf in the 薬剤情報等 folder.
                string filename = $@"{Util.GetDataDirectory()}薬剤情報等\{m_患者.ID}{資格確認RequestCategory}.pdf";
                string tmpfilename = $@"{filename}.old";
                // One previous copy is kept with an .old suffix; an older .old is deleted first so
                // the move cannot fail on an existing file.
                if (File.Exists(tmpfilename))
                {
                    File.Delete(tmpfilename);
                }
                if (File.Exists(filename))
                {
                    File.Move(filename, tmpfilename);
                }
                // The received file is copied into place and then deleted, before the stored copy
                // is opened.
                File.Copy(res.FileInfo.FullName, filename);
                File.Delete(res.FileInfo.FullName);
                PDFForm.ShowPDF(filename, "薬剤情報");
            }
            else
            {
                Show薬剤情報等Fail(res);
            }
        }

        private void Show薬剤情報等Fail(薬剤情報等Response res)
        {
            RPPMessageBox.Show($@"薬剤情報取得エラー: [{res.Header.MessageId}] {res.Header.MessageContents}");
        }

        private async void Button資格確認_Click(object sender, EventArgs e)
        {
            if (!RPPCFG.Instance.資格確認_連携使用)
            {
                RPPMessageBox.Show("オンライン資格確認機能を使用するには資格確認端末共有フォルダの設定が必要です。");
                return;
            }
            if (資格確認CancellationTokenSource != null)
            {
                資格確認CancellationTokenSource.Cancel();
                return;
            }

            DateTime 調剤日 = DateTime.Today;
            // In edit mode the request uses the date of the reception being edited; otherwise
            // today.
            if (Mode == Modes.編集)
            {
                if (処方せん受付ListBindingSource.Current is I受付 affectedReceipt)
                {
                    調剤日 = affectedReceipt.調剤日;
                }
            }

            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            {
                var searchInfo = new QualificationConfirmSearchInfo();
                searchInfo.SetData(m_患者, 調剤日);

                var dlg = Ioc.Default.GetService<Func<Input.I資格確認要求Dialog>>()();

                dlg.SearchInfo = searchInfo;

                dlg.要求種別Visible = true;
                if (dlg is Window window)
                {
                    var helper = new System.Windows.Interop.WindowInteropHelper(window);
                    helper.Owner = Handle;
                }

                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    try
                    {
                        資格確認CancellationTokenSource = new CancellationTokenSource();
                        ShowLoading();

                        DateTime today = DateTime.Today;
                        // Drug information is requested for the two years up to today.
                        DateTime twoYearsAgo = today.AddYears(-2);
                        switch (dlg.要求種別)
                        {
                            case 要求種別.資格確認:
                                資格確認RequestCategory = "資格確認";
                                // The label text is replaced with a progress message while
                                // waiting; the finally block rereads the bound value to restore
                                // it.
                                label資格確認.Text = "確認中...";
                                資格確認Response res1 = await 資格確認Request.SendAsync(RPPCFG.Instance, searchInfo, 資格確認CancellationTokenSource.Token);
                                Read連携資格確認Result(res1);
                                break;
                            case 要求種別.薬剤情報:
                                資格確認RequestCategory = "薬剤情報";
                                label資格確認.Text = "薬剤情報取得中...";
                                薬剤情報等Response res2 = await 薬剤情報等Request.SendAsync(資格確認CancellationTokenSource.Token, RPPCFG.Instance, searchInfo, 要求ファイル種別_薬剤診療.薬剤要求ファイルのみを要求, twoYearsAgo, today);
                                Read連携薬剤情報Result(res2);
                                break;
                            case 要求種別.薬剤診療情報:
                                資格確認RequestCategory = "薬剤診療情報";
                                label資格確認.Text = "薬剤情報・診療情報取得中...";
                                薬剤情報等Response res3 = await 薬剤情報等Request.SendAsync(資格確認CancellationTokenSource.Token, RPPCFG.Instance, searchInfo, 要求ファイル種別_薬剤診療.薬剤診療要求ファイルを要求, twoYearsAgo, today);
                                Read連携薬剤情報Result(res3);
                                break;
                            default:
                                throw new NotImplementedException(dlg.要求種別.ToString());
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        SetProgressMax(0);
                        // The screen may have been closed while awaiting, so the label is touched
                        // only if it still exists.
                        if (!IsDisposed)
                        {
                            label資格確認.DataBindings["Text"].ReadValue();
                        }
                        RPPMessageBox.Show("資格確認要求を中断しました。");
                    }
                    finally
                    {
                        SetProgressMax(0);
                        if (!IsDisposed)
                        {
                            label資格確認.DataBindings["Text"].ReadValue();
                        }
                        // Cleared in every outcome so the button starts a new request next time.
                        資格確認CancellationTokenSource = null;
                    }
                }
            }
        }

        private void Read連携資格確認Result(資格確認Response res)
        {
            SetProgressMax(0);
            var resultList = new List<ResultOfQualificationConfirmation>();
            // A missing body or result list leaves the list empty, which Use資格確認Result treats as
            // failure.
            if (res.Body?.ResultList is not null)
            {
                foreach (ResultOfQualificationConfirmation ret in res.Body.ResultList)
                {
                    resultList.Add(ret);
                }
            }
            Use資格確認Result(res, resultList);
        }

        private void Read連携薬剤情報Result(薬剤情報等Response res)
        {
            SetProgressMax(0);
            Show薬剤情報等Result(res);
        }
    }
}
