/*
 * Shows one reception as a flat, read-only grid built from its tree: the reception row, each
 * prescription with its dispensings and their drugs, then the remarks. Each group ends with a grey
 * placeholder row used to add an item. Each grid row's Tag holds a 行 that records its kind and the
 * models it belongs to; the kind sets the labels, the function-key names, and which dialog Do項目編集
 * or Do項目削除 opens. After any saved change, Changed resets the calculation, rebuilds the grid with
 * the changed model selected, and raises DataChanged. Selection moves raise SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.DependencyInjection;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;
using RPPMAN.Views.Input.薬学管理料;
using SimpleInjector.Lifestyles;

namespace RPPMAN.Views
{
    /// <summary>
    /// 受付の内容(受付・交付日・処方・薬品・摘要の各行)を一覧し、選択した行を編集するダイアログを開くコントロール。
    /// </summary>
    public class 受付内容ListControl : UserControl
    {
        /// <summary>
        /// 行の種別。新規… は追加するための行(一覧の各まとまりの最後)。
        /// </summary>
        private enum 行種別
        {
            受付,
            処方せん,
            新規処方せん,
            調剤,
            新規調剤,
            医薬品,
            新規医薬品,
            摘要,
            新規摘要,
        }

        /// <summary>
        /// 一覧の1行
        /// </summary>
        private class 行
        {
            /// <summary>
            /// Sets the row's labels, its function-key names and the dialog that opens on it.
            /// </summary>
            internal 行種別 種別;
            /// <summary>
            /// 行のモデル。新規… の行では null。
            /// </summary>
            internal IModelBase Model;
            /// <summary>
            /// Set on prescription, dispensing and drug rows and on the placeholders inside a
            /// prescription. It is null on reception and remark rows and on their placeholders.
            /// </summary>
            internal I処方せん 処方せん;
            /// <summary>
            /// Set only on dispensing, drug and new-drug rows.
            /// </summary>
            internal I調剤 調剤;
        }

        private IContainer components;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn 区分Column;
        private DataGridViewTextBoxColumn 内容Column;
        private DataGridViewTextBoxColumn 数量Column;

        /// <summary>
        /// When this is null the grid has no rows, and every Do… action returns at once.
        /// </summary>
        private I受付 m_受付;

        /// <summary>
        /// 続けて入力(医薬品行編集Dialog)で薬品を追加する処方。
        /// </summary>
        private I処方 m_追加先処方;

        public 受付内容ListControl()
        {
            InitializeComponent();
            Util.EnableDoubleBuffering(this.dataGridView1);
        }

        /// <summary>
        /// 表示・編集する受付。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public I受付 受付
        {
            get
            {
                return m_受付;
            }
            set
            {
                // The same reception keeps the selected line; another one starts at the top.
                var index = (value != null && value == m_受付 && this.dataGridView1.CurrentRow != null) ? this.dataGridView1.CurrentRow.Index : 0;
                // The reception is assigned only after the index above is taken, because that
                // check compares against the previous reception.
                m_受付 = value;
                // No model is passed, so the row is chosen by index, and Rebuild clamps it to the
                // new row count.
                Rebuild(null, index);
            }
        }

        #region 行の種別

        private 行 Current
        {
            get
            {
                // Null when no row is current.
                return this.dataGridView1.CurrentRow?.Tag as 行;
            }
        }

        /// <summary>
        /// A null kind never equals a kind, so all four of these are false when nothing is
        /// selected.
        /// </summary>
        internal bool Is受付行 => Current?.種別 == 行種別.受付;

        internal bool Is処方せん行 => Current?.種別 == 行種別.処方せん;

        internal bool Is調剤行 => Current?.種別 == 行種別.調剤;

        internal bool Is医薬品行 => Current?.種別 == 行種別.医薬品;

        /// <summary>
        /// 選択行で 項目編集 が行う内容(ファンクションキーの表示名)。
        /// </summary>
        internal string 編集項目名
        {
            get
            {
                // Every kind has a name, so the default case is reached only when no row is
                // selected.
                switch (Current?.種別)
                {
                    case 行種別.受付:
                        return "調剤日編集";
                    case 行種別.処方せん:
                        return "交付日編集";
                    case 行種別.新規処方せん:
                        return "交付日追加";
                    case 行種別.調剤:
                        return "処方編集";
                    case 行種別.新規調剤:
                        return "処方追加";
                    case 行種別.医薬品:
                        return "薬品編集";
                    case 行種別.新規医薬品:
                        return "薬品追加";
                    case 行種別.摘要:
                        return "摘要編集";
                    case 行種別.新規摘要:
                        return "摘要追加";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// 選択行で 項目削除 が行う内容(ファンクションキーの表示名)。削除できない行では空。
        /// </summary>
        internal string 削除項目名
        {
            get
            {
                // The reception row and all placeholder rows give an empty name, which Do項目削除
                // treats as not deletable.
                switch (Current?.種別)
                {
                    case 行種別.処方せん:
                        return "交付日削除";
                    case 行種別.調剤:
                        return "処方削除";
                    case 行種別.医薬品:
                        return "薬品削除";
                    case 行種別.摘要:
                        return "摘要削除";
                    default:
                        return "";
                }
            }
        }

        #endregion

        #region 一覧

        /// <summary>
        /// 受付の内容から一覧を作り直し、selected の行(null なら index の行)を選択する。
        /// </summary>
        private void Rebuild(IModelBase selected, int index)
        {
            // Rows follow the tree depth-first. For example, one prescription with two dispensings
            // of one drug each, plus one remark, gives 12 rows: 受付, 処方せん, 調剤, 医薬品, 新規医薬品, 調剤, 医薬品,
            // 新規医薬品, 新規調剤, 新規処方せん, 摘要, 新規摘要.
            var rows = new List<行>();
            if (m_受付 != null)
            {
                rows.Add(new 行 { 種別 = 行種別.受付, Model = m_受付 });
                foreach (var 処方せん in m_受付.Children)
                {
                    rows.Add(new 行 { 種別 = 行種別.処方せん, Model = 処方せん, 処方せん = 処方せん });
                    foreach (var 調剤 in 処方せん.Children)
                    {
                        rows.Add(new 行 { 種別 = 行種別.調剤, Model = 調剤, 処方せん = 処方せん, 調剤 = 調剤 });
                        // Drugs are read from the dispensing's 処方, the same object that New医薬品
                        // later adds drugs to.
                        foreach (var 医薬品 in 調剤.処方.Children)
                        {
                            rows.Add(new 行 { 種別 = 行種別.医薬品, Model = 医薬品, 処方せん = 処方せん, 調剤 = 調剤 });
                        }
                        rows.Add(new 行 { 種別 = 行種別.新規医薬品, 処方せん = 処方せん, 調剤 = 調剤 });
                    }
                    rows.Add(new 行 { 種別 = 行種別.新規調剤, 処方せん = 処方せん });
                }
                rows.Add(new 行 { 種別 = 行種別.新規処方せん });
                foreach (var 摘要 in m_受付.摘要List)
                {
                    rows.Add(new 行 { 種別 = 行種別.摘要, Model = 摘要 });
                }
                rows.Add(new 行 { 種別 = 行種別.新規摘要 });
            }

            // The old rows are cleared and the whole list is added again; no row is updated in
            // place.
            this.dataGridView1.SuspendLayout();
            this.dataGridView1.Rows.Clear();
            foreach (var row in rows)
            {
                var i = this.dataGridView1.Rows.Add(Get区分(row), Get内容(row), Get数量(row));
                var gridRow = this.dataGridView1.Rows[i];
                gridRow.Tag = row;
                // Placeholders are greyed and have no model, so they carry no error text. Model
                // rows show their GetErrorText on the row header.
                if (row.Model == null)
                {
                    gridRow.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                }
                else
                {
                    gridRow.ErrorText = row.Model.GetErrorText();
                }
            }
            this.dataGridView1.ResumeLayout();

            if (selected != null)
            {
                // The model is matched by reference. If it is not in the new list, as after a
                // deletion, the given index is kept.
                var found = rows.FindIndex(row => row.Model == selected);
                if (found >= 0)
                {
                    index = found;
                }
            }
            if (this.dataGridView1.Rows.Count > 0)
            {
                // The index is clamped to the rows that exist. For example, an index of 15 with 12
                // rows selects row 11.
                index = Math.Max(0, Math.Min(index, this.dataGridView1.Rows.Count - 1));
                this.dataGridView1.CurrentCell = this.dataGridView1.Rows[index].Cells[0];
            }
            // Raised after every rebuild, even when the grid is empty and no row is current.
            OnSelectionChanged(EventArgs.Empty);
        }

        private static string Get区分(行 row)
        {
            // Leading spaces indent dispensing and drug rows under their prescription;
            // placeholders get no label.
            switch (row.種別)
            {
                case 行種別.受付:
                    return "調剤日";
                case 行種別.処方せん:
                    return "交付日";
                case 行種別.調剤:
                    return "  処方";
                case 行種別.医薬品:
                    return "    薬品";
                case 行種別.摘要:
                    return "摘要";
                default:
                    return "";
            }
        }

        private string Get内容(行 row)
        {
            switch (row.種別)
            {
                case 行種別.受付:
                    // The normal-hours category adds nothing; any other category adds a space
                    // followed by its 宣言名.
                    var 時間区分 = m_受付.受付時間区分 == Enums.時間加算区分コード.時間内 ? "" : " " + m_受付.受付時間区分.宣言名();
                    return Util.DateToShortString(m_受付.調剤日) + 時間区分;
                case 行種別.処方せん:
                    // A missing hospital or doctor leaves an empty field between the spaces.
                    return string.Format("{0} {1} {2}", Util.DateToShortString(row.処方せん.処方日), row.処方せん.医療機関?.名称, row.処方せん.医師?.氏名);
                case 行種別.調剤:
                    // The number is the dispensing's 1-based position in its prescription, so the
                    // second one reads "2) …".
                    return string.Format("{0}) {1} {2}", row.処方せん.Children.IndexOf(row.調剤) + 1, row.調剤.処方.剤形.宣言名(), row.調剤.処方.用法?.Text);
                case 行種別.医薬品:
                    return ((I医薬品)row.Model).名称;
                case 行種別.摘要:
                    return ((I摘要)row.Model).文字データ;
                case 行種別.新規処方せん:
                    return "（新規交付日）";
                case 行種別.新規調剤:
                    return "  （新規処方）";
                case 行種別.新規医薬品:
                    return "    （新規薬品）";
                case 行種別.新規摘要:
                    return "（新規摘要）";
                default:
                    return "";
            }
        }

        private static string Get数量(行 row)
        {
            switch (row.種別)
            {
                case 行種別.調剤:
                    // Quantity and unit are joined with no space between them.
                    return row.調剤.処方せん上の数量 + row.調剤.Get数量単位();
                case 行種別.医薬品:
                    var 医薬品 = (I医薬品)row.Model;
                    // Shows up to three decimals with trailing zeros dropped: 1.5 shows as "1.5",
                    // 2 as "2", and 0.33333 as "0.333".
                    return 医薬品.処方せんに記載の使用量.ToString("0.###") + 医薬品.数量単位略称;
                default:
                    return "";
            }
        }

        #endregion

        #region 項目編集・削除

        /// <summary>
        /// 選択行を編集する(新規… の行では追加する)。
        /// </summary>
        internal void Do項目編集()
        {
            var row = Current;
            // Does nothing without a reception or a current row.
            if (m_受付 == null || row == null)
            {
                return;
            }

            // Each kind opens its own dialog. Placeholders take the add path, which creates the
            // model only after the dialog is confirmed.
            switch (row.種別)
            {
                case 行種別.受付:
                    using (var dialog = new 調剤日編集Dialog())
                    {
                        Edit(dialog, m_受付);
                    }
                    break;
                case 行種別.処方せん:
                    Edit処方せん(row.処方せん);
                    break;
                case 行種別.新規処方せん:
                    New処方せん();
                    break;
                case 行種別.調剤:
                    Edit調剤(row.調剤);
                    break;
                case 行種別.新規調剤:
                    New調剤(row.処方せん);
                    break;
                case 行種別.医薬品:
                    Edit医薬品((I医薬品)row.Model, row.処方せん, row.調剤);
                    break;
                case 行種別.新規医薬品:
                    New医薬品(row.処方せん, row.調剤);
                    break;
                case 行種別.摘要:
                    Edit摘要((I摘要)row.Model);
                    break;
                case 行種別.新規摘要:
                    New摘要();
                    break;
            }
        }

        /// <summary>
        /// 選択行を削除する。
        /// </summary>
        internal void Do項目削除()
        {
            var row = Current;
            var 項目名 = 削除項目名;
            // Placeholders have no model and the reception row has no delete name, so neither can
            // be deleted.
            if (m_受付 == null || row?.Model == null || string.IsNullOrEmpty(項目名))
            {
                return;
            }

            var text = string.Format("{0} {1}", Get区分(row).Trim(), Get内容(row).Trim());
            // The second button, No, is the default, so pressing Enter does not delete.
            if (RPPMessageBox.Show(string.Format("{0}\n\nを削除しますがよろしいですか?", text), 項目名, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // The position is taken before the delete, and Changed gets no model, so the selection
            // stays at the same position. For example, deleting the only remark at index 10 leaves
            // 新規摘要 selected at index 10.
            var index = this.dataGridView1.CurrentRow.Index;
            row.Model.Delete();
            Changed(null, index);
        }

        private void Edit処方せん(I処方せん 処方せん)
        {
            // The scope is begun before the dialog is resolved, so scoped services made for it end
            // with the scope. The dialog itself is disposed by the inner using.
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            using (var dialog = Ioc.Default.GetService<Func<I処方せん行編集Dialog>>()())
            {
                dialog.OwnerControl = this;
                SetOwner(dialog);
                dialog.LoadFromModel(処方せん);
                // WPF ShowDialog returns bool?, so only true saves; false or null counts as
                // cancel.
                if (dialog.ShowDialog() == true)
                {
                    dialog.SaveToModel(処方せん);
                    Changed(処方せん);
                }
            }
        }

        private void New処方せん()
        {
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            using (var dialog = Ioc.Default.GetService<Func<I処方せん行編集Dialog>>()())
            {
                dialog.OwnerControl = this;
                SetOwner(dialog);
                // NewData prepares the dialog from the reception; no prescription exists until OK.
                dialog.NewData(m_受付);
                if (dialog.ShowDialog() == true)
                {
                    // The line is made only when the dialog is confirmed.
                    var 処方せん = m_受付.NewChild();
                    dialog.SaveToModel(処方せん);
                    Changed(処方せん);
                }
            }
        }

        private void Edit調剤(I調剤 調剤)
        {
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            using (var dialog = Ioc.Default.GetService<Func<I調剤行編集Dialog>>()())
            {
                dialog.OwnerControl = this;
                SetFont(dialog);
                dialog.LoadFromModel(調剤);
                // This dialog is a WinForms form, so its result is a DialogResult, unlike the
                // prescription and remark dialogs.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dialog.SaveToModel(調剤);
                    Changed(調剤);
                }
            }
        }

        private void New調剤(I処方せん 処方せん)
        {
            // The dialog for a new line needs the prescription, so it is made here rather than
            // through the container.
            using (var dialog = new 調剤行編集Dialog(処方せん))
            {
                dialog.OwnerControl = this;
                SetFont(dialog);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The dispensing is added to the prescription only on OK, so cancelling leaves
                    // the tree unchanged.
                    var 調剤 = 処方せん.NewChild();
                    dialog.SaveToModel(調剤);
                    Changed(調剤);
                }
            }
        }

        private void Edit医薬品(I医薬品 医薬品, I処方せん 処方せん, I調剤 調剤)
        {
            // The dispensing date sets the prices and the items shown, so the dialog is made with
            // it.
            using (var dialog = new 医薬品行編集Dialog(調剤.処方, m_受付.調剤日, 処方せん.後発品変更不可))
            {
                dialog.OwnerControl = this;
                SetFont(dialog);
                dialog.LoadFromModel(医薬品);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dialog.SaveToModel(医薬品);
                    Changed(医薬品);
                }
            }
        }

        private void New医薬品(I処方せん 処方せん, I調剤 調剤)
        {
            using (var dialog = new 医薬品行編集Dialog(調剤.処方, m_受付.調剤日, 処方せん.後発品変更不可))
            {
                dialog.OwnerControl = this;
                SetFont(dialog);
                // While this is set, SaveData adds a drug to this prescription each time it is
                // called. Edit医薬品 never sets it, so SaveData does nothing during an edit.
                m_追加先処方 = 調剤.処方;
                try
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // OK adds the drug the dialog holds, through the same path as any earlier
                        // additions.
                        SaveData(dialog);
                    }
                }
                finally
                {
                    // Cleared in finally, so no later SaveData call can add to this prescription,
                    // even if the dialog throws.
                    m_追加先処方 = null;
                }
            }
        }

        /// <summary>
        /// 入力中のダイアログの内容で薬品を1つ追加する(医薬品行編集Dialog の OK と 続けて入力)。
        /// </summary>
        internal void SaveData(IInputControl<I医薬品> dialog)
        {
            // Null outside New医薬品's dialog; in that case no drug is added.
            if (m_追加先処方 == null)
            {
                return;
            }
            // A new drug is made on every call, and Changed rebuilds the grid with it selected.
            var 医薬品 = m_追加先処方.NewChild();
            dialog.SaveToModel(医薬品);
            Changed(医薬品);
        }

        private void Edit摘要(I摘要 摘要)
        {
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            using (var dialog = Ioc.Default.GetService<Func<I摘要行編集Dialog>>()())
            {
                dialog.OwnerControl = this;
                SetOwner(dialog);
                dialog.LoadFromModel(摘要);
                // Only a true result from the WPF dialog saves.
                if (dialog.ShowDialog() == true)
                {
                    dialog.SaveToModel(摘要);
                    Changed(摘要);
                }
            }
        }

        private void New摘要()
        {
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            using (var dialog = Ioc.Default.GetService<Func<I摘要行編集Dialog>>()())
            {
                dialog.OwnerControl = this;
                SetOwner(dialog);
                dialog.NewData(m_受付);
                if (dialog.ShowDialog() == true)
                {
                    // The remark is created on the reception only after OK.
                    var 摘要 = m_受付.New摘要();
                    dialog.SaveToModel(摘要);
                    Changed(摘要);
                }
            }
        }

        #endregion

        #region ファンクションキーの操作

        /// <summary>
        /// 薬袋を印刷する(薬袋プログラムを開く)。
        /// </summary>
        internal void Do薬袋印刷()
        {
            if (m_受付 == null)
            {
                return;
            }
            // Only the presence of a reception is checked; no row or model is passed on.
            WindowsApplication1.Program.MainFormShowDialog();
        }

        /// <summary>
        /// 選択した処方の製剤を編集する。
        /// </summary>
        internal void Do製剤編集()
        {
            var row = Current;
            // Only a dispensing row opens the formulation dialog.
            if (m_受付 == null || row?.種別 != 行種別.調剤)
            {
                return;
            }
            using (var dialog = new 製剤編集Dialog())
            {
                Edit(dialog, row.調剤);
            }
        }

        /// <summary>
        /// 選択した薬品の指導文を編集する。
        /// </summary>
        internal void Do指導文編集()
        {
            var row = Current;
            if (m_受付 == null || row?.種別 != 行種別.医薬品)
            {
                return;
            }
            var 医薬品 = (I医薬品)row.Model;
            // A drug with no 薬価基準コード, or whose code has no 薬効成分, cannot be given guidance texts.
            if (医薬品.薬価基準コード?.薬効成分 == null)
            {
                RPPMessageBox.Show("この薬品には指導文を設定できません。", "指導文", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (var dialog = new 指導文編集Dialog())
            {
                // The texts are stored in the guidance master, not in the reception, so the
                // reception's calculation stays as it is.
                dialog.OwnerControl = this;
                SetFont(dialog);
                dialog.LoadFromModel(医薬品);
                // Saving here does not call Changed, so there is no recalculation, no rebuild and
                // no DataChanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dialog.SaveToModel(医薬品);
                }
            }
        }

        /// <summary>
        /// 受付の時間区分(時間外等の加算)を編集する。
        /// </summary>
        internal void Do時間区分編集()
        {
            if (m_受付 == null)
            {
                return;
            }
            using (var dialog = new 時間区分編集Dialog())
            {
                Edit(dialog, m_受付);
            }
        }

        /// <summary>
        /// 受付の薬学管理料を、調剤日の改定に合ったダイアログで編集する。
        /// </summary>
        internal void Do薬学管理料編集()
        {
            if (m_受付 == null)
            {
                return;
            }
            using (ThreadScopedLifestyle.BeginScope(Ioc.Default.GetService<SimpleInjector.Container>()))
            {
                // Dialogs from the factory are scoped: the scope disposes them.
                var dialog = Ioc.Default.GetService<I薬学管理料編集DialogFactory>().Create(Util.Get改定(m_受付.調剤日));
                dialog.OwnerControl = this;
                // The font is set the same way as in SetFont, but only for a WinForms dialog.
                if (dialog is Form form)
                {
                    form.Font = Font;
                }
                SetOwner(dialog);
                dialog.LoadFromModel(m_受付);
                // The factory can return either kind of dialog, so ShowInputDialog shows it; it
                // returns false for anything else.
                if (ShowInputDialog(dialog))
                {
                    dialog.SaveToModel(m_受付);
                    Changed(m_受付);
                }
            }
        }

        /// <summary>
        /// 受付の保険・公費を編集する。
        /// </summary>
        internal void Do保険公費編集()
        {
            if (m_受付 == null)
            {
                return;
            }
            using (var dialog = new 保険公費編集Dialog())
            {
                Edit(dialog, m_受付);
            }
        }

        /// <summary>
        /// 受付の介護保険(居宅療養管理指導)を編集する。
        /// </summary>
        internal void Exec介護保険編集()
        {
            if (m_受付 == null)
            {
                return;
            }
            using (var dialog = new 介護保険編集Dialog())
            {
                Edit(dialog, m_受付);
            }
        }

        #endregion

        #region エラー・警告

        private IEnumerable<IModelBase> GetModels()
        {
            // Walks the grid, not the model tree, so the result reflects the last Rebuild.
            // Placeholder rows have no model and are skipped.
            return this.dataGridView1.Rows.Cast<DataGridViewRow>()
                .Select(r => (r.Tag as 行)?.Model)
                .Where(m => m != null);
        }

        /// <summary>
        /// 受付の内容のエラー(保存できない問題)。なければ空。
        /// </summary>
        internal string GetErrorText()
        {
            return JoinTexts(GetModels().Select(m => m.GetErrorText()));
        }

        /// <summary>
        /// 受付の内容の警告(確認が必要な問題)。なければ空。
        /// </summary>
        internal string GetWarningText()
        {
            return JoinTexts(GetModels().Select(m => m.GetWarningText()));
        }

        private static string JoinTexts(IEnumerable<string> texts)
        {
            // Null and empty texts are dropped and repeats are removed before joining with
            // newlines. For example, "A", "", "B", "A" gives "A\nB".
            return string.Join("\n", texts.Where(t => !string.IsNullOrEmpty(t)).Distinct());
        }

        #endregion

        #region ダイアログ

        /// <summary>
        /// WinForms の入力ダイアログで model を編集し、OK なら保存する。
        /// </summary>
        private void Edit<TModel>(InputDialogBase<TModel> dialog, TModel model) where TModel : IModelBase
        {
            // Only for WinForms input dialogs: their result is a DialogResult, and only OK saves
            // and calls Changed.
            dialog.OwnerControl = this;
            SetFont(dialog);
            dialog.LoadFromModel(model);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                dialog.SaveToModel(model);
                Changed(model);
            }
        }

        private void SetFont(object dialog)
        {
            // WPF windows are not Forms, so their font is left as it is.
            if (dialog is Form form)
            {
                form.Font = Font;
            }
        }

        /// <summary>
        /// WPF のダイアログはこのコントロールを親としてモーダルにする。
        /// </summary>
        private void SetOwner(object dialog)
        {
            // WinForms dialogs get no owner here.
            if (IsWpfWindow(dialog))
            {
                SetWpfOwner(dialog);
            }
        }

        private static bool ShowInputDialog(IInputControl dialog)
        {
            if (dialog is Form form)
            {
                return form.ShowDialog() == DialogResult.OK;
            }
            if (IsWpfWindow(dialog))
            {
                return ShowWpfDialog(dialog);
            }
            // A dialog of neither kind is never shown and counts as cancelled.
            return false;
        }

        /// <summary>
        /// The WPF types are named only in the two methods below, so that a run without WPF (Mono)
        /// loads them only when a WPF dialog is really opened.
        /// </summary>
        private static bool IsWpfWindow(object dialog)
        {
            // Type names are compared up the base chain, so a subclass of Window matches without
            // this method referring to the WPF type.
            for (var type = dialog.GetType(); type != null; type = type.BaseType)
            {
                if (type.FullName == "System.Windows.Window")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// NoInlining keeps this body, and the WPF types it names, from being compiled into a
        /// caller, so those types load only when this method runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetWpfOwner(object dialog)
        {
            // WindowInteropHelper makes this control's window handle the owner of the WPF window;
            // the helper itself is not kept.
            new System.Windows.Interop.WindowInteropHelper((System.Windows.Window)dialog)
            {
                Owner = Handle
            };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool ShowWpfDialog(object dialog)
        {
            // A null result counts as false.
            return ((System.Windows.Window)dialog).ShowDialog() == true;
        }

        /// <summary>
        /// 編集の後、計算をやり直して一覧を作り直し、DataChanged を知らせる。
        /// </summary>
        private void Changed(IModelBase selected, int index = 0)
        {
            // The calculation is reset first, so Rebuild reads the models after the reset.
            m_受付.ResetCalc();
            Rebuild(selected, index);
            // Raised last, when the grid and its selection already show the change.
            OnDataChanged(EventArgs.Empty);
        }

        #endregion

        #region イベント

        /// <summary>
        /// 受付の内容が変更されたときのイベント。
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// 選択された行が変更されたときのイベント。
        /// </summary>
        public event EventHandler SelectionChanged;

        private void OnDataChanged(EventArgs e)
        {
            DataChanged?.Invoke(this, e);
        }

        private void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        private void dataGridView1_CurrentCellChanged(object sender, EventArgs e)
        {
            OnSelectionChanged(e);
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, and double-clicking it does nothing.
            if (e.RowIndex >= 0)
            {
                Do項目編集();
            }
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter edits the line instead of moving to the next one.
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                // Handled stops the grid's own Enter handling, which would move to the next row.
                e.Handled = true;
                Do項目編集();
            }
        }

        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only, with single full-row selection and no user-added or user-deleted
        /// rows. Adding goes through the placeholder rows, and removing goes through Do項目削除.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new DataGridView();
            this.区分Column = new DataGridViewTextBoxColumn();
            this.内容Column = new DataGridViewTextBoxColumn();
            this.数量Column = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.区分Column,
            this.内容Column,
            this.数量Column});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 24;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(494, 423);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CurrentCellChanged += new EventHandler(this.dataGridView1_CurrentCellChanged);
            this.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
            //
            // 区分Column
            //
            this.区分Column.HeaderText = "区分";
            this.区分Column.Name = "区分Column";
            this.区分Column.ReadOnly = true;
            this.区分Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.区分Column.Width = 80;
            //
            // 内容Column
            //
            this.内容Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.内容Column.HeaderText = "内容";
            this.内容Column.Name = "内容Column";
            this.内容Column.ReadOnly = true;
            this.内容Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // 数量Column
            //
            this.数量Column.HeaderText = "数量";
            this.数量Column.Name = "数量Column";
            this.数量Column.ReadOnly = true;
            this.数量Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.数量Column.Width = 80;
            //
            // 受付内容ListControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "受付内容ListControl";
            this.Size = new Size(494, 423);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
