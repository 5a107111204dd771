/*
 * Runs the patient list screen: a searchable grid of patients on the left and, on the right,
 * either the edit control or the print control, switched by the Mode property, which is read back
 * from the controls' state. Patient rows come from the PATMAS table through the table adapter, and
 * Load患者Data rebuilds the model set and the filtered view that the binding source shows. It runs
 * again after each insert and after each return from the 受付一覧 child screen. Edits stay pending in
 * receptDataSet until SaveConfirm writes them or CancelConfirm rejects them, while deletions are
 * written at once. Qualification results come from a watched folder of face-authentication result
 * files or from an awaited request, and end in either a failure message or a patient-selection
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.ReceptDataSetTableAdapters;
using static RPPMAN.Util;
using RPPMAN.ModelInterfaces;
using CommunityToolkit.Mvvm.DependencyInjection;
using RPPMAN.Models.資格確認;
using System.Threading;
using RPPMAN.Views.Input;
using System.Windows.Interop;
using RPPMAN.ViewModels.Input.患者選択;
using System.IO;
using SimpleInjector.Lifestyles;

namespace RPPMAN.Views.Screens
{
    public partial class 患者一覧画面 : RPPScreenBase, I患者マスタ
    {
        /// <summary>
        /// Builds the designer controls first, because every later step uses them, and loads the
        /// patient data last, after the add-row style and the edit control's binding are in place.
        /// </summary>
        public 患者一覧画面()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            // The UIStyle lives exactly as long as the screen and is disposed with it.
            Disposed += (_, e) => uiStyle.Dispose();

            EnableDoubleBuffering(c患者DataGridView);

            患者編集Control1.基準日 = DateTime.Today;
            // The edit control shares the grid's binding source, so it always shows the patient
            // that is current in the grid.
            患者編集Control1.DataSource = c患者BindingSource;

            // A copy of the grid's default style with a yellow background, used only for the add
            // row in 患者DataGridView_CellFormatting.
            m_患者追加行CellStyle = new DataGridViewCellStyle(c患者DataGridView.DefaultCellStyle) { BackColor = System.Drawing.Color.LightYellow };

            Load患者Data();
        }

        private RPPMAN.Models.ModelSet m_modelset;
        private readonly DataGridViewCellStyle m_患者追加行CellStyle;
        /// <summary>
        /// Snapshot of the pending changes taken when editing starts; IsChanged compares against it
        /// so that changes made before the edit don't count as unsaved input.
        /// </summary>
        private DataSet m_changes_before_edit;
        private Filtered患者ListView _filtered患者List;
        /// <summary>
        /// Holds a value only while a request from Execute資格確認 is awaited; it is set back to null
        /// in that method's finally block.
        /// </summary>
        private CancellationTokenSource 資格確認CancellationTokenSource;

        public bool Is資格確認使用中 => 資格確認CancellationTokenSource != null;

        /// <summary>
        /// Reloads PATMAS and rebinds the grid while keeping the grid position. For example, if the
        /// fifth row is current it is moved to row 0 during the reload and then set back to index 4
        /// in the new list.
        /// </summary>
        private void Load患者Data()
        {
            var pos = c患者BindingSource.Position;

            c患者BindingSource.SuspendBinding();
            // .NET's SuspendBinding takes the position off the list; Mono's keeps it, and its grid
            // fails where the reloaded list is shorter: the first line is kept instead.
            c患者BindingSource.Position = 0;

            // The old model set is disposed before the refill because the new one is built over
            // the same refilled dataset.
            m_modelset?.Dispose();
            pATMASTableAdapter.Fill(receptDataSet.PATMAS);
            m_modelset = new ModelSetForEdit(receptDataSet);

            _filtered患者List = new Filtered患者ListView(this, m_modelset.患者List);
            // Rows the grid adds on its own become C新規患者 placeholders, which Is既存患者選択中 treats as
            // no stored patient.
            _filtered患者List.AddingNew += (_, e) => e.NewObject = new C新規患者(m_modelset);

            c患者BindingSource.DataSource = _filtered患者List;

            c患者BindingSource.ResumeBinding();
            c患者BindingSource.Position = pos;
        }


        /// <summary>
        /// Starts in 一覧 with the cursor in the search box. When face authentication is configured,
        /// the result folder is watched and any files already there are read at once.
        /// </summary>
        internal override void Shown()
        {
            Mode = Modes.一覧;
            searchTextBox.Focus();
            try
            {
                if (RPPCFG.Instance.資格確認_顔認証使用)
                {
                    // Setting the watcher's Path throws ArgumentException when the folder can't be
                    // reached, which ends startup of the watcher with an error message.
                    fileSystemWatcherFace.Path = RPPCFG.Instance.資格確認_顔認証結果Folder;
                }
            }
            catch (ArgumentException ex)
            {
                RPPMessageBox.Show("オンライン資格確認端末に接続できません。\nオンライン資格確認端末の稼働状況とネットワーク接続を確認してください\r\n\r\n" + ex.Message, "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!string.IsNullOrEmpty(fileSystemWatcherFace.Path) && RPPCFG.Instance.資格確認_顔認証結果自動読み込み)
            {
                fileSystemWatcherFace.EnableRaisingEvents = true;
                // Reads results already in the folder, because the watcher only reports changes
                // made after it is enabled.
                Read顔認証資格確認Result();
            }
        }

        /// <summary>
        /// Stops folder events and cancels any running qualification request so neither reaches a
        /// closed screen.
        /// </summary>
        internal override void Closed()
        {
            fileSystemWatcherFace.EnableRaisingEvents = false;
            資格確認CancellationTokenSource?.Cancel();
        }

        private enum Modes
        {
            一覧,
            編集,
            印刷,
        }

        /// <summary>
        /// The getter derives the mode from the controls that the setter changes, so the two stay
        /// consistent. Visibility of the print control is checked first because 印刷 also leaves the
        /// grid enabled. 編集 is the only mode that disables the grid.
        /// </summary>
        private Modes Mode
        {
            get
            {
                if (患者印刷Control1.Visible)
                {
                    return Modes.印刷;
                }
                else if (c患者DataGridView.Enabled)
                {
                    return Modes.一覧;
                }
                else
                {
                    return Modes.編集;
                }
            }
            set
            {
                switch (value)
                {
                    case Modes.一覧:
                        c患者DataGridView.Enabled = true;
                        c患者DataGridView.AllowUserToAddRows = true;
                        c患者BindingNavigator.Enabled = true;
                        searchTextBox.Enabled = true;
                        患者編集Control1.IsEdit = false;
                        患者編集Control1.Visible = true;
                        患者印刷Control1.Visible = false;
                        _filtered患者List.EnableUpdate = true;
                        break;
                    case Modes.編集:
                        // 編集 needs a current patient for the edit control to work on.
                        Logger.Assert(Selected != null);
                        c患者DataGridView.Enabled = false;
                        c患者BindingNavigator.Enabled = false;
                        searchTextBox.Enabled = false;
                        患者編集Control1.IsEdit = true;
                        患者編集Control1.Visible = true;
                        患者印刷Control1.Visible = false;
                        患者編集Control1.Focus();
                        _filtered患者List.EnableUpdate = false;
                        break;
                    case Modes.印刷:
                        c患者DataGridView.Enabled = true;
                        c患者BindingNavigator.Enabled = true;
                        searchTextBox.Enabled = true;
                        患者編集Control1.Visible = false;
                        患者印刷Control1.Visible = true;
                        患者印刷Control1.患者 = c患者BindingSource.Current as I患者;
                        患者印刷Control1.Focus();
                        _filtered患者List.EnableUpdate = false;
                        break;
                }

                UpdateFunctionKeys();
            }
        }

        /// <summary>
        /// The key set depends on the mode and, in 一覧, on whether a stored patient is current,
        /// which is why selection and search changes call UpdateFunctionKeys.
        /// </summary>
        protected override FunctionKeys GetFunctionKeys()
        {
            var Functions = base.GetFunctionKeys();
            switch (Mode)
            {
                case 患者一覧画面.Modes.一覧:
                    if (Is既存患者選択中())
                    {
                        Functions.AddFunction(1, "受付一覧", Do受付一覧, true);
                        Functions.AddFunction(2, "介護一覧", Show介護一覧);
                    }
                    // F3 is always offered in 一覧; only its label depends on whether
                    // e-prescriptions are enabled.
                    Functions.AddFunction(3, RPPCFG.Instance.IsEPrescriptionEnabled ? "処方取込" : "処方QR", Execute処方せん取込);
                    Functions.AddFunction(5, "新規患者", Do新規患者);
                    if (Is既存患者選択中())
                    {
                        Functions.AddFunction(6, "患者編集", Do患者編集);
                        Functions.AddFunction(7, "患者削除", Do患者削除);
                    }
                    Functions.AddFunction(8, "印刷", Do印刷);
                    if (RPPCFG.Instance.資格確認_連携使用)
                    {
                        Functions.AddFunction(9, "資格確認", Execute資格確認);
                    }
                    // The face-result key appears only when Shown has set a watcher path.
                    if (RPPCFG.Instance.資格確認_顔認証使用 && !string.IsNullOrWhiteSpace(fileSystemWatcherFace.Path))
                    {
                        Functions.AddFunction(10, "顔認証読込", Execute顔認証結果読込);
                    }
                    Functions.AddFunction(12, "閉じる", Do閉じる);
                    SetStatusText("印刷:Ctrl+P"
                        + "----新規患者:Ctrl+A"
                        + "----患者編集:Ctrl+E"
                        + "----患者削除:DEL"
                        + "----処方編集:Ctrl+F"
                        + "----閉じる:Ctrl+Q"
                        + "\u3000  マイナンバーカードを読み取ると資格確認結果から選択するウィンドウが開きます"
                        );
                    Functions.AddShortcut(Do印刷, Keys.Control | Keys.P);
                    Functions.AddShortcut(Do新規患者, Keys.Control | Keys.A);
                    if (Is既存患者選択中())
                    {
                        Functions.AddShortcut(Do患者編集, Keys.Control | Keys.E);
                    }
                    // Delete is registered regardless of selection. Do患者削除 returns when no stored
                    // patient is current.
                    Functions.AddShortcut(Do患者削除, Keys.Control | Keys.D, Keys.Delete);
                    Functions.AddShortcut(Do受付一覧, Keys.Control | Keys.F);
                    break;
                case Modes.編集:
                    Functions.AddFunction(1, "OK", Do編集終了, true);
                    Functions.AddFunction(12, "キャンセル", Do編集キャンセル);
                    SetStatusText("OK:Ctrl+S"
                        + "----キャンセル:Ctrl+Q");
                    break;
                case Modes.印刷:
                    Functions.AddFunction(1, "印刷実行", Do印刷実行, true);
                    Functions.AddFunction(2, "ページ設定", Do印刷ページ設定);
                    Functions.AddFunction(6, "手帳印刷", Do手帳印刷);
                    Functions.AddFunction(7, "患者印刷", Do患者印刷);
                    Functions.AddFunction(8, "表紙印刷", Do表紙印刷);
                    Functions.AddFunction(12, "戻る", Do印刷終了);
                    SetStatusText("手帳印刷(F6) 患者印刷(F7) 表紙印刷(F8) 戻る(Ctrl+Q)");

                    // Marks the key of the report kind currently chosen in the print control.
                    UpdateFunctionKeyCheck();
                    break;
            }

            return Functions;
        }

        private void 患者印刷Control1_ReportTypeChanged(object sender, EventArgs e)
        {
            UpdateFunctionKeyCheck();
        }

        /// <summary>
        /// Maps the print control's report type to the key number of the matching Do手帳印刷, Do患者印刷 or
        /// Do表紙印刷 action. Any other type throws.
        /// </summary>
        private void UpdateFunctionKeyCheck()
        {
            switch (患者印刷Control1.ReportType)
            {
                case "LRF":
                    FunctionKeyCheck(6);
                    break;
                case "LRM":
                    FunctionKeyCheck(7);
                    break;
                case "LRN":
                    FunctionKeyCheck(8);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        internal I患者 Selected => c患者BindingSource.Current as I患者;

        /// <summary>
        /// Returns false, and stays in 編集, when validation fails. Otherwise it writes all pending
        /// PATMAS changes.
        /// </summary>
        private bool SaveConfirm()
        {
            if (!患者編集Control1.ValidateChildren())
            {
                RPPMessageBox.Show("入力に問題があります。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            var 患者 = (c患者BindingSource.Current as I患者);
            // Derived fields are computed before the row is written so they are saved with it.
            患者.Calc依存フィールド();
            // The row state is read before Update, because a successful update accepts the changes
            // and the row is then no longer Added.
            var dataRowState = ((DataRow)患者.DataRow).RowState;
            pATMASTableAdapter.Update(receptDataSet.PATMAS);
            // After an insert, the new patient's ID is kept so IsMatch keeps that row visible in
            // the reloaded list even if it doesn't match the search text.
            if (dataRowState == DataRowState.Added)
            {
                _新規患者ID = 患者.ID;
                Load患者Data();
            }
            return true;
        }

        /// <summary>
        /// -1 means no just-saved patient is being kept visible.
        /// </summary>
        private int _新規患者ID = -1;

        /// <summary>
        /// Cancelling with no real change since editing began rejects at once. Otherwise the user
        /// must confirm. Either way all pending changes in receptDataSet are dropped and the
        /// filtered view is rebuilt so rejected rows disappear.
        /// </summary>
        private bool CancelConfirm()
        {
            if (!IsChanged())
            {
                receptDataSet.RejectChanges();
                _filtered患者List.Update();
                return true;
            }
            else if (RPPMessageBox.Show("入力情報が破棄されますがよろしいですか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                receptDataSet.RejectChanges();
                _filtered患者List.Update();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether the pending changes differ from the snapshot taken at the start of
        /// editing. With no snapshot, any pending change counts. Otherwise tables, row counts and
        /// each column value are compared row by row in order.
        /// </summary>
        private bool IsChanged()
        {
            if (receptDataSet.HasChanges() == false) return false;

            // GetChanges returns null when nothing is pending, so a null snapshot means there were
            // no changes before this edit.
            if (m_changes_before_edit == null) return true;

            DataSet changes = receptDataSet.GetChanges();
            foreach (DataTable table in changes.Tables)
            {
                // A table with changes that had none before editing has changed.
                var tableBefore = m_changes_before_edit.Tables[table.TableName];

                if (tableBefore == null) return true;

                if (table.Rows.Count != tableBefore.Rows.Count) return true;

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    DataRow rowBefore = tableBefore.Rows[i];

                    foreach (DataColumn col in table.Columns)
                    {
                        object value = row[col.ColumnName];
                        object valueBefore = rowBefore[col.ColumnName];

                        // Two nulls count as equal; one null and one value count as a change.
                        if (value != null || valueBefore != null)
                        {
                            if (value == null || valueBefore == null) return true;

                            if (value.Equals(valueBefore) == false)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private void 患者DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Do受付一覧();
        }

        private void 患者DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    Do受付一覧();
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Typing in the grid is redirected to the search box so a search can start without
        /// clicking. Enter is left to 患者DataGridView_KeyDown.
        /// </summary>
        private void 患者DataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)Keys.Enter)) return;

            searchTextBox.Focus();
            // SendKeys reads these characters as codes, so they are put in the box as text.
            if ("+^%~(){}[]".IndexOf(e.KeyChar) >= 0)
                searchTextBox.SelectedText = e.KeyChar.ToString();
            else
                SendKeys.Send(e.KeyChar.ToString());
        }

        /// <summary>
        /// Up and Down in the search box move the grid's selection by handing the key to the grid.
        /// </summary>
        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    e.Handled = true;
                    c患者DataGridView.Focus();
                    SendKeys.Send("{Up}");
                    break;
                case Keys.Down:
                    e.Handled = true;
                    c患者DataGridView.Focus();
                    SendKeys.Send("{Down}");
                    break;
            }
        }

        /// <summary>
        /// Fills only the add row: column 0 shows the next ID and column 1 a placeholder text.
        /// </summary>
        private void 患者DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (c患者DataGridView.Rows[e.RowIndex].IsNewRow == false) return;

            switch (e.ColumnIndex)
            {
                case 0:
                    // Max of the IDs plus 1, with 0 added so an empty list gives 1. For example,
                    // IDs 3 and 7 give 8.
                    e.Value = (m_modelset.患者List.Select(患者 => 患者.ID).Concat(new[] { 0 })).Max() + 1;
                    break;
                case 1:
                    e.Value = "New Patient...";
                    break;
                default:
                    Logger.Assert(false);
                    break;
            }
            e.CellStyle = m_患者追加行CellStyle;
        }

        /// <summary>
        /// The view bound to the grid; its filter is the search text set in
        /// SearchTextBox_TextChanged.
        /// </summary>
        class Filtered患者ListView : FilteredListView<I患者>, ITypedList
        {
            private readonly 患者一覧画面 outer;

            protected override bool IsMatch(I患者 item, string filter)
            {
                // Rows added in this session always match, so a new patient being edited stays
                // listed.
                if (((DataRow)item.DataRow).RowState == DataRowState.Added) return true;
                if (outer != null && item.ID == outer._新規患者ID) return true;
                filter = filter.Trim();
                // A blank filter matches no stored patient, so the grid shows stored patients only
                // after something is typed.
                if (string.IsNullOrEmpty(filter)) return false;

                // A patient matches when the text is contained in the name, the フリガナ, the phone
                // number or the birth-date string.
                if (Contains(item.氏名, filter)) return true;
                if (Contains(item.フリガナ, filter)) return true;
                if (Contains(item.Tel, filter)) return true;
                if (Contains(item.生年月日String, filter)) return true;

                return false;
            }

            internal Filtered患者ListView(患者一覧画面 outer, IEnumerable<I患者> data) : base(data)
            {
                this.outer = outer;

                Update();
            }

            /// <summary>
            /// Supplies the combined properties of C患者 and IPersonModelBase, from which the grid
            /// columns' data properties ID and 氏名 are looked up.
            /// </summary>
            PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                return ConcatProperties(typeof(RPPMAN.Models.C患者), typeof(IPersonModelBase));
            }

            string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Opens 受付一覧 for the selected patient. With no current row, or on the add row, it starts a
        /// new patient instead.
        /// </summary>
        private void Do受付一覧()
        {
            Logger.Assert(Mode == Modes.一覧 || Mode == Modes.印刷);
            Util.Assert(receptDataSet.HasChanges() == false, receptDataSet);

            if (c患者DataGridView.CurrentRow == null || c患者DataGridView.CurrentRow.IsNewRow)
            {
                Do新規患者();
            }
            else
            {
                Show受付一覧(screen => screen.患者 = Selected);
            }
        }

        /// <summary>
        /// Shared by every path that opens 受付一覧. init sets up the child screen. 患者, when given, is
        /// checked by 高齢者チェック instead of the selection.
        /// </summary>
        private void Show受付一覧(Action<受付一覧画面> init, I患者 患者 = null)
        {
            // Folder events are off while the child screen is shown, so face results are not read
            // over it.
            fileSystemWatcherFace.EnableRaisingEvents = false;
            高齢者チェック(患者);
            受付一覧画面 childScreen = new 受付一覧画面();
            init(childScreen);
            ShowChildScreen(childScreen);

            // The child screen may have changed patient data, so the list and keys are rebuilt
            // afterwards.
            Load患者Data();
            UpdateFunctionKeys();

            // Enabling events on a folder that has gone throws FileNotFoundException, which is
            // reported here.
            if (!string.IsNullOrEmpty(fileSystemWatcherFace.Path))
            {
                try
                {
                    if (RPPCFG.Instance.資格確認_顔認証結果自動読み込み)
                    {
                        fileSystemWatcherFace.EnableRaisingEvents = true;
                    }
                }
                catch (FileNotFoundException ex)
                {
                    RPPMessageBox.Show("オンライン資格確認端末に接続できません。\nオンライン資格確認端末の稼働状況とネットワーク接続を確認してください\r\n\r\n" + ex.Message, "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens 介護一覧 for the selection; a selection that is not a C患者 is passed as null.
        /// </summary>
        private void Show介護一覧()
        {
            Logger.Assert(Mode == Modes.一覧 || Mode == Modes.印刷);

            ShowChildScreen(new 介護一覧画面() { 患者 = Selected as C患者 });
            UpdateFunctionKeys();
        }


        /// <summary>
        /// Opens the prescription import dialog. When it succeeds, 受付一覧 opens with a receipt
        /// created from the prescription, and the prescription's patient is the one checked by
        /// 高齢者チェック.
        /// </summary>
        public void Execute処方せん取込()
        {
            var service = Ioc.Default.GetService<Func<処方せん取込Dialog>>();
            var dialog = service();
            dialog.患者マスタ = this;
            // Makes the screen's window the owner of the WPF dialog so the dialog stays in front
            // of it.
            new WindowInteropHelper(dialog)
            {
                Owner = this.Handle
            };
            if (dialog.ShowDialog() == true)
            {
                Show受付一覧(s => s.Create受付From(dialog.処方せん), dialog.処方せん.処方せん受付.患者);
            }
        }

        /// <summary>
        /// Adds a PATMAS row with default values, makes it current and starts editing it. Nothing
        /// is written until SaveConfirm.
        /// </summary>
        private void Do新規患者()
        {
            Logger.Assert(Mode == Modes.一覧);
            Logger.Assert(receptDataSet.HasChanges() == false);

            // The academic edition stops at 10 rows in PATMAS.
            if (Util.IsAcademic && receptDataSet.PATMAS.Count >= 10)
            {
                RPPMessageBox.Show("アカデミック版ではこれ以上患者を登録できません。", "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ((CurrencyManager)BindingContext[c患者DataGridView.DataSource, c患者DataGridView.DataMember]).CancelCurrentEdit();
            // No add row while the patient is edited (一覧 puts it back): a grid that adds its
            // placeholder patient when the list moves (Mono's) would make that the current one.
            c患者DataGridView.AllowUserToAddRows = false;
            var newRow = receptDataSet.PATMAS.NewPATMASRow();
            newRow.patcod = receptDataSet.PATMAS.GetNextPatCod();
            newRow.sabun = 0;
            newRow.patsex = "0";
            newRow.ntekbn = "0";
            newRow.mfkchk = "0";
            newRow.payrte1 = -1;
            newRow.payrte2 = -1;
            newRow.skpayrte = "0";
            newRow.ropayrte = "0";
            newRow.inflev = RPPCFG.Instance.情報レベル.ToString();
            newRow.高齢者負担割合確認済 = false;
            receptDataSet.PATMAS.AddPATMASRow(newRow);
            c患者DataGridView.Focus();
            // The added row is taken to be last in the view, since IsMatch always matches Added
            // rows.
            c患者BindingSource.Position = (c患者BindingSource.Count) - 1;

            Do患者編集();
        }

        /// <summary>
        /// The snapshot is taken before the mode changes, so IsChanged later sees only what this
        /// edit changed.
        /// </summary>
        private void Do患者編集()
        {
            Logger.Assert(Mode == Modes.一覧);
            m_changes_before_edit = receptDataSet.GetChanges();
            Mode = Modes.編集;
        }

        /// <summary>
        /// Returns with no action when the current row is not a stored patient, which is what lets
        /// Delete stay registered in every state.
        /// </summary>
        private void Do患者削除()
        {
            if (!Is既存患者選択中() || c患者BindingSource.Current is not I患者 患者)
            {
                return;
            }

            // Patients with 受付 data are not deleted.
            if (Has受付(患者))
            {
                RPPMessageBox.Show("受付データが存在しますので削除できません。", "削除できません", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The default button is No, so pressing Enter keeps the patient.
            if (RPPMessageBox.Show($"患者データ「{患者.ID}:{患者.氏名}」を削除してよろしいですか", "削除確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // The deletion is written to the database at once, not held for an edit session.
            // No add row while the list loses the line: a grid (Mono's) whose current line goes
            // moves to the next one, and the add row made current becomes a new patient.
            c患者DataGridView.AllowUserToAddRows = false;
            患者.Delete();
            c患者DataGridView.AllowUserToAddRows = true;
            pATMASTableAdapter.Update(receptDataSet.PATMAS);
        }

        private void Do印刷()
        {
            Logger.Assert(Mode == Modes.一覧);
            Mode = Modes.印刷;
        }

        private void Do印刷実行()
        {
            Logger.Assert(Mode == Modes.印刷);
            患者印刷Control1.印刷実行();
        }

        private void Do印刷ページ設定()
        {
            Logger.Assert(Mode == Modes.印刷);
            患者印刷Control1.ページ設定();
        }

        private void Do閉じる()
        {
            Logger.Assert(Mode == Modes.一覧);
            Close();
        }

        private void Do編集終了()
        {
            Logger.Assert(Mode == Modes.編集);
            // On failed validation the screen stays in 編集 with the user's input.
            if (!SaveConfirm()) return;

            Mode = Modes.一覧;
            c患者DataGridView.Focus();
        }

        private void Do編集キャンセル()
        {
            Logger.Assert(Mode == Modes.編集);
            // If the user declines to discard the input, editing continues.
            if (!CancelConfirm()) return;

            Mode = Modes.一覧;
            c患者DataGridView.Focus();
        }

        private void Do印刷終了()
        {
            Logger.Assert(Mode == Modes.印刷);
            Mode = Modes.一覧;
            c患者DataGridView.Focus();
        }

        private void Do手帳印刷()
        {
            患者印刷Control1.SetKind("LRF");
        }

        private void Do患者印刷()
        {
            患者印刷Control1.SetKind("LRM");
        }

        private void Do表紙印刷()
        {
            患者印刷Control1.SetKind("LRN");
        }

        /// <summary>
        /// Searching drops the just-saved patient kept visible by IsMatch, so results follow the
        /// new text.
        /// </summary>
        private void SearchTextBox_TextChanged(object sender, EventArgs e)
        {
            _新規患者ID = -1;
            // No add row while the list is searched again: a grid whose add row is current when
            // its empty list gets rows (Mono's) makes that row a new patient and fails.
            c患者DataGridView.AllowUserToAddRows = false;
            c患者BindingSource.Filter = searchTextBox.Text;
            c患者DataGridView.AllowUserToAddRows = true;
            UpdateFunctionKeys();
        }

        /// <summary>
        /// In 印刷 the print control follows the selection. The keys are refreshed in every mode
        /// because some depend on whether a stored patient is current.
        /// </summary>
        private void 患者BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (Mode == Modes.印刷)
            {
                患者印刷Control1.患者 = c患者BindingSource.Current as I患者;
            }
            UpdateFunctionKeys();
        }

        /// <summary>
        /// Gives the navigator, its position box and the add-row style the screen's new font size.
        /// </summary>
        private void 患者一覧Form_FontChanged(object sender, EventArgs e)
        {
            c患者BindingNavigator.Font = CreateFont(c患者BindingNavigator.Font, Font.Size);
            bindingNavigatorPositionItem.Font = CreateFont(bindingNavigatorPositionItem.Font, Font.Size);
            m_患者追加行CellStyle.Font = CreateFont(m_患者追加行CellStyle.Font, Font.Size);
        }

        /// <summary>
        /// Reports whether RPPSTMHIST holds any rows for the patient's ID.
        /// </summary>
        bool Has受付(I患者 患者)
        {
            using var adapter = new RPPSTMHISTTableAdapter();
            return adapter.GetDataByPerson((Int16)患者.ID).Count > 0;
        }

        /// <summary>
        /// False when nothing is current or when the current item is the C新規患者 placeholder from the
        /// add row.
        /// </summary>
        private bool Is既存患者選択中()
        {
            if (!(c患者BindingSource.Current is I患者 患者))
            {
                return false;
            }
            if (患者 is C新規患者)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Defaults to the selected patient. The 後期 check comes first, so at most one dialog is
        /// shown, and on OK only that patient's row is written at once.
        /// </summary>
        private void 高齢者チェック(I患者 患者 = null)
        {
            if (患者 == null)
            {
                患者 = Selected;
            }

            if (患者.Is後期高齢者負担割合確認が必要())
            {
                var dialog = new 後期高齢者負担割合Dialog();
                dialog.LoadFromModel(患者);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dialog.SaveToModel(患者);
                    pATMASTableAdapter.Update((ReceptDataSet.PATMASRow)患者.DataRow);
                }
            }
            else if (患者.Is高齢者負担割合確認が必要())
            {
                var dialog = new 高齢者負担割合Dialog();
                dialog.LoadFromModel(患者);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dialog.SaveToModel(患者);
                    pATMASTableAdapter.Update((ReceptDataSet.PATMASRow)患者.DataRow);
                }
            }
        }

        /// <summary>
        /// Lets a dialog add a patient with the same defaults as Do新規患者 plus 先発品印字. It returns null
        /// at the academic limit, and nothing is saved until SaveChanges.
        /// </summary>
        I患者 I患者マスタ.AddNew()
        {
            if (Util.IsAcademic && receptDataSet.PATMAS.Count >= 10)
            {
                RPPMessageBox.Show("アカデミック版ではこれ以上患者を登録できません。", "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            var newRow = receptDataSet.PATMAS.NewPATMASRow();
            newRow.patcod = receptDataSet.PATMAS.GetNextPatCod();
            newRow.sabun = 0;
            newRow.patsex = "0";
            newRow.ntekbn = "0";
            newRow.mfkchk = "0";
            newRow.payrte1 = -1;
            newRow.payrte2 = -1;
            newRow.skpayrte = "0";
            newRow.ropayrte = "0";
            newRow.inflev = RPPCFG.Instance.情報レベル.ToString();
            newRow.高齢者負担割合確認済 = false;
            newRow.先発品印字 = false;
            receptDataSet.PATMAS.AddPATMASRow(newRow);
            // The added row is taken from the end of the view, where Added rows are listed.
            return (I患者)c患者BindingSource[^1];
        }

        void I患者マスタ.SaveChanges()
        {
            pATMASTableAdapter.Update(receptDataSet.PATMAS);
        }

        /// <summary>
        /// Drops every pending change in the dataset, not only the dialog's own, and rebuilds the
        /// view.
        /// </summary>
        void I患者マスタ.RejectChanges()
        {
            receptDataSet.RejectChanges();
            _filtered患者List.Update();
        }

        /// <summary>
        /// Exposes the whole patient list, not only the rows that match the search.
        /// </summary>
        IEnumerable<I患者> I患者マスタ.Items => m_modelset.患者List;

        /// <summary>
        /// Changed, Created and Renamed all lead to the same read. Because SynchronizingObject is
        /// the screen, these handlers run on the UI thread.
        /// </summary>
        private void FileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
        {
            Read顔認証資格確認Result();
        }

        private void FileSystemWatcher1_Created(object sender, FileSystemEventArgs e)
        {
            Read顔認証資格確認Result();
        }

        private void FileSystemWatcher1_Renamed(object sender, RenamedEventArgs e)
        {
            Read顔認証資格確認Result();
        }

        /// <summary>
        /// Manual reading from the result folder, using the same file pattern as the watcher, with
        /// a message when no file is there.
        /// </summary>
        private void Execute顔認証結果読込()
        {
            if (!Directory.EnumerateFiles(fileSystemWatcherFace.Path, "OQSsiquc01res_*.*", System.IO.SearchOption.TopDirectoryOnly).Any())
            {
                RPPMessageBox.Show("顔認証結果がありません。");
                return;
            }
            Read顔認証資格確認Result();
        }

        /// <summary>
        /// Reads the pending face results, deletes their files and hands the combined result list
        /// to Use資格確認Result.
        /// </summary>
        private void Read顔認証資格確認Result()
        {
            // With auto-read on, a disabled watcher means a child screen is open or a read is in
            // progress, so the call does nothing. With auto-read off, manual reads always go
            // ahead.
            if (!fileSystemWatcherFace.EnableRaisingEvents && RPPCFG.Instance.資格確認_顔認証結果自動読み込み)
            {
                return;
            }
            // Events stay off during the read so deleting the result files does not start another
            // read.
            fileSystemWatcherFace.EnableRaisingEvents = false;
            var resList = 資格確認Response.ReadOne(fileSystemWatcherFace.Path);
            資格確認Extensions.DeleteFiles(resList);
            // Joins the result lists of all responses that have one. The first response goes along
            // for the failure message.
            var resultList = resList.Where(x => x.Body?.ResultList != null).SelectMany(x => x.Body.ResultList).ToList();
            Use資格確認Result(resList.FirstOrDefault(), resultList);
            if (RPPCFG.Instance.資格確認_顔認証結果自動読み込み)
            {
                fileSystemWatcherFace.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// With no results, the failure is shown from res. Otherwise the selection dialog runs in
        /// its own container scope, and the patient chosen there is passed to 受付一覧 both for the
        /// screen and for 高齢者チェック.
        /// </summary>
        private void Use資格確認Result(資格確認Response res, List<ResultOfQualificationConfirmation> resultList)
        {
            if (resultList.Any() == false)
            {
                Show資格確認Fail(res);
            }
            else
            {
                using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
                {
                    var service = Ioc.Default.GetService<Func<I資格確認患者選択Dialog>>();
                    var dialog = service();
                    dialog.患者マスタ = this;
                    dialog.Set資格確認結果(res, resultList);
                    // The owner can only be set when the dialog is a WPF window.
                    if (dialog is System.Windows.Window window)
                    {
                        new WindowInteropHelper(window)
                        {
                            Owner = this.Handle
                        };
                    }

                    if (dialog.ShowDialog() == true)
                    {
                        Show受付一覧(s => s.患者 = dialog.Selected, dialog.Selected);
                    }
                }
            }
        }

        /// <summary>
        /// Shows one message for the first case that applies: no match found, a communication error
        /// with its code, no data because of invalid qualification, then any header error message.
        /// A null header, or none of these cases, shows nothing.
        /// </summary>
        public static void Show資格確認Fail(資格確認Response res)
        {
            if (res?.Header == null)
            {
                return;
            }

            if (res.Header.SegmentOfResult == 処理結果区分.エラーなし && res.Body?.ProcessingResultStatus == 処理結果状況.確認を終了した)
            {
                RPPMessageBox.Show("該当する資格が見つかりませんでした。");
                return;
            }
            if (res.Header.SegmentOfResult == 処理結果区分.通信エラー)
            {
                RPPMessageBox.Show($"資格確認エラー: [{res.Header.ErrorCode?.Code}] {res.Header.ErrorMessage}");
                return;
            }

            if (res.Body?.ProcessingResultStatus == 処理結果状況.資格無効による取得なし)
            {
                RPPMessageBox.Show($"資格確認エラー: {res.Body.ProcessingResultMessage}");
                return;
            }

            if (res.Header.ErrorMessage != null)
            {
                RPPMessageBox.Show($"資格確認エラー： {res.Header.ErrorMessage}");
                return;
            }
        }


        /// <summary>
        /// Sends one qualification request, and a second press while it runs cancels it. Is資格確認使用中
        /// is true from the creation of the token source until the finally block clears it.
        /// </summary>
        private async void Execute資格確認()
        {
            if (!RPPCFG.Instance.資格確認_連携使用)
            {
                RPPMessageBox.Show("オンライン資格確認機能を使用するには資格確認端末共有フォルダの設定が必要です。");
                return;
            }
            if (Is資格確認使用中)
            {
                資格確認CancellationTokenSource.Cancel();
                return;
            }


            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            {
                var searchInfo = new QualificationConfirmSearchInfo()
                {
                    QualificationConfirmationDate = DateTime.Today,
                };

                var service = Ioc.Default.GetService<Func<I資格確認要求Dialog>>();
                var dialog = service();
                dialog.SearchInfo = searchInfo;
                if (dialog is System.Windows.Window window)
                {
                    new WindowInteropHelper(window)
                    {
                        Owner = this.Handle
                    };
                }

                if (dialog.ShowDialog() == true)
                {
                    try
                    {
                        ShowLoading();
                        // The token source is created before the await, so a press during the
                        // request reaches the cancel branch.
                        資格確認CancellationTokenSource = new CancellationTokenSource();
                        var res = await 資格確認Request.SendAsync(RPPCFG.Instance, searchInfo, 資格確認CancellationTokenSource.Token);
                        Read連携資格確認Result(res);
                    }
                    catch (OperationCanceledException)
                    {
                        SetProgressMax(0);
                        RPPMessageBox.Show("資格確認要求を中断しました。");
                    }
                    finally
                    {
                        // Clears the progress and the running flag whether the request finished,
                        // was cancelled or failed.
                        SetProgressMax(0);
                        資格確認CancellationTokenSource = null;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a response into the same input as the face-result path. A missing body or result
        /// list gives an empty list and so the failure message.
        /// </summary>
        private void Read連携資格確認Result(資格確認Response res)
        {
            SetProgressMax(0);
            var resultList = new List<ResultOfQualificationConfirmation>();
            if (res.Body?.ResultList != null)
            {
                foreach (var result in res.Body.ResultList)
                {
                    resultList.Add(result);
                }
            }

            Use資格確認Result(res, resultList);
        }
    }
}
