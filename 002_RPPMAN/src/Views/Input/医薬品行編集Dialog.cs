/*
 * Lets the user pick a drug for one prescription line from the sub list, the national master or
 * the generic-name master, enter a quantity and choose a generic to suggest, then writes the
 * choice into the line's DataRow. A Filtered医薬品ListView sits behind yAKMASItemBindingSource, and
 * the binding source feeds a virtual-mode grid capped at 301 rows. The search text reaches the
 * list through the Filter property, which the timer, leaving the search box, tab changes and
 * LoadFromModel all set. Each change of the current item refreshes the name, unit, image and
 * generic combo. FormClosing or 続けて入力 must validate before SaveToModel reads the current item, and
 * SaveToModel may open several follow-up dialogs.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using RPPMAN.Enums;
using RPPMAN.Views.Input;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views.Controls;
using SystemObject = System.Object;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// Description of 医薬品行編集Dialog.
    /// </summary>
    public class 医薬品行編集Dialog : InputDialogBase<I医薬品>, I医薬品行編集Dialog
    {
        /// <summary>
        /// The line being edited. It is null for a new line, because only LoadFromModel sets it,
        /// and that choice decides both the combo default in Update後発品リスト and which child the
        /// duplicate check skips.
        /// </summary>
        I医薬品 m_医薬品;
        /// <summary>
        /// The parent prescription, set by the three-argument constructor or by LoadFromModel. Tab
        /// changes, grid validation and 前回調剤 read it, so one of those must have set it before they
        /// run.
        /// </summary>
        I処方 m_処方;
        /// <summary>
        /// The dispensing date used for prices, kouflag, master lookups and the 経過措置 filter. It
        /// stays MaxValue only when the parameterless constructor is used alone.
        /// </summary>
        DateTime m_調剤日;

        /// <summary>
        /// Static, so the last search text is shared by every instance. It is saved on close and
        /// restored by each constructor.
        /// </summary>
        private static String m_search_text = "";

        /// <summary>
        /// Owns the binding source, error provider, tooltip and timer, which Dispose releases
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Enabled from the start with a 55 ms interval. Each tick copies the search text into the
        /// binding source filter.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox SearchTextBox;
        private RPPMAN.Views.Controls.DecimalTextBox 数量TextBox;
        private System.Windows.Forms.Label 単位Label;
        /// <summary>
        /// The single result grid for all three tabs. It is reparented onto whichever tab page is
        /// selected.
        /// </summary>
        private System.Windows.Forms.DataGridView yAKMASItemDataGridView;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label label薬品名;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button button続けて入力;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Holds C選択肢&lt;int&gt; entries, showing Label and returning Value. SaveToModel casts its
        /// SelectedValue straight to int.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox後発医薬品;
        private System.Windows.Forms.Label Label後発医薬品選択;
        private System.Windows.Forms.CheckBox checkBoxIppan;
        private System.Windows.Forms.TabPage tabPageSub;
        private System.Windows.Forms.TabPage tabPageMaster;
        private System.Windows.Forms.TabPage tabPageIppan;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ippanname;
        private System.Windows.Forms.DataGridViewTextBoxColumn HS;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn 経過措置年月日又は商品名医薬品コード使用期限;
        private System.Windows.Forms.DataGridViewTextBoxColumn SSE;
        private System.Windows.Forms.Label label前回調剤;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCalc前回使用;
        private System.Windows.Forms.Label label後発品有無;
        private System.Windows.Forms.TabControl tabControlSearchKind;
        /// <summary>
        /// Sits between the filtered list and the grid. Its DataSourceChanged and ListChanged
        /// events resize the virtual grid, and CurrentChanged refreshes the detail controls.
        /// </summary>
        private System.Windows.Forms.BindingSource yAKMASItemBindingSource;

        /// <summary>
        /// The constructor.
        /// </summary>
        public 医薬品行編集Dialog()
        {
            // Must run first, because every following line uses controls it creates.
            InitializeComponent();
            // The style object lives as long as the form and is disposed with it through the
            // Disposed handler.
            var style = new UIStyle(this);
            this.Disposed += (sender, e) => style.Dispose();
            // The designer binds the grid to the binding source. Clearing it switches to virtual
            // mode, where rows come from RowCount and cells from CellValueNeeded.
            this.yAKMASItemDataGridView.DataSource = null;
            this.yAKMASItemDataGridView.VirtualMode = true;
            // RowCount 0 until a list is assigned. UpdateRowCount sets the real count from the
            // DataSourceChanged event on the next line.
            this.yAKMASItemDataGridView.RowCount = 0;
            // MaxValue as the default date means IsMatch keeps only items whose 経過措置 date is also
            // MaxValue.
            m_調剤日 = DateTime.MaxValue;
            this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Sub, MasterAndSubList<YAKMASList, YAKMASItem>.Sub, m_調剤日, 0);
            // Setting the text does not filter by itself. The list stays empty until a timer tick
            // or focus leaving the box copies the text into Filter.
            this.SearchTextBox.Text = m_search_text;
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        internal 医薬品行編集Dialog(DateTime 調剤日, bool 後発品変更不可) : this()
        {
            // The chained parameterless constructor has already built a list with MaxValue. These
            // fields are set afterwards, so the list is rebuilt below with the real date.
            m_調剤日 = 調剤日;
            m_後発品変更不可 = 後発品変更不可;
            // Rebuilt with 剤形 0 because no prescription is known here.
            this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Sub, MasterAndSubList<YAKMASList, YAKMASItem>.Sub, m_調剤日, 0);
            this.SearchTextBox.Text = m_search_text;
        }

        /// <summary>
        /// When true, the generic combo is locked and forced onto its "(変更不可)" entry whenever that
        /// entry exists.
        /// </summary>
        bool m_後発品変更不可;

        /// <summary>
        /// The constructor.
        /// </summary>
        internal 医薬品行編集Dialog(I処方 処方, DateTime 調剤日, bool 後発品変更不可) : this(調剤日, 後発品変更不可)
        {
            // Only this constructor supplies m_処方 before LoadFromModel. A new line opened this way
            // therefore gets its combo default from past saved lines.
            m_処方 = 処方;
            // Each constructor rebuilds the list with what it knows. The parameterless one uses 剤形
            // 0.
            this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Sub, MasterAndSubList<YAKMASList, YAKMASItem>.Sub, m_調剤日, 処方.剤形);
            this.SearchTextBox.Text = m_search_text;
        }

        /// <summary>
        /// Loads data from model.
        /// </summary>
        /// <param name="model">The target model.</param>
        public override void LoadFromModel(I医薬品 model)
        {
            // 続けて入力 saves and clears for another new line, so it is disabled when an existing line
            // is being edited.
            this.button続けて入力.Enabled = false;
            m_医薬品 = model;
            // Replaces any prescription given to a constructor with the model's own parent, so 剤形
            // and the duplicate check follow the line being edited.
            m_処方 = m_医薬品.Parent as I処方;

            this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Sub, MasterAndSubList<YAKMASList, YAKMASItem>.Sub, m_調剤日, m_処方.剤形);
            // Looks through the current entries for one whose knpplus equals the saved line's and
            // stops at the first match.
            for (int i = 0; i < this.yAKMASItemBindingSource.Count; i++)
            {
                if ((this.yAKMASItemBindingSource[i] as YAKMASItem).knpplus == m_医薬品.DataRow.knpplus)
                {
                    this.yAKMASItemBindingSource.Position = i;
                    break;
                }
            }
            this.label薬品名.Text = m_医薬品.名称;
            this.toolTip1.SetToolTip(this.label薬品名, m_医薬品.名称);
            // Restores the quantity and the generic-name flag exactly as saved. The drug itself is
            // restored through the search text below.
            this.数量TextBox.Value = m_医薬品.処方せんに記載の使用量;
            this.checkBoxIppan.Checked = m_医薬品.Is一般名処方;
            this.SearchTextBox.Text = m_医薬品.名称;
            // Filter is set directly so the list matches the saved name at once rather than on the
            // next timer tick.
            this.yAKMASItemBindingSource.Filter = this.SearchTextBox.Text;
            if (m_医薬品.Is一般名処方)
            {
                // A generic-name line whose 【般】 name finds nothing in the sub list falls back to
                // the generic-name tab over the master.
                if (m_医薬品.名称.StartsWith("【般】"))
                {
                    // Count 0 means the 【般】 name found nothing in the sub list just filtered. Only
                    // then does the dialog switch to the generic-name master.
                    if (this.yAKMASItemBindingSource.Count == 0)
                    {
                        this.tabControlSearchKind.SelectedTab = this.tabPageIppan;
                        // There is one grid, moved onto whichever tab page is active.
                        this.tabPageIppan.Controls.Add(this.yAKMASItemDataGridView);
                        // Assigning the DataSource here does not fire SelectedIndexChanged's list
                        // rebuild twice, since the tab was selected first and the handler uses the
                        // same Kind.Ippan and Master list.
                        this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Ippan, MasterAndSubList<YAKMASList, YAKMASItem>.Master, m_調剤日, m_処方.剤形);
                        this.yAKMASItemBindingSource.Filter = this.SearchTextBox.Text;
                    }
                }
            }
            // For a 【般】 name with several matches, entry 0 is the null placeholder that Search
            // inserts, so the user still has to choose a product.
            this.yAKMASItemBindingSource.Position = 0;
        }

        /// <summary>
        /// Saves data to model.
        /// </summary>
        /// <param name="model">The target model.</param>
        public override void SaveToModel(I医薬品 model)
        {
            // Validation before closing has already rejected a null current item, so yakmasitem is
            // expected to be non-null here.
            I医薬品 医薬品 = model;
            YAKMASItem yakmasitem = this.yAKMASItemBindingSource.Current as YAKMASItem;

            // 特定器材以外の場合はここで名称を設定
            string knpplus = yakmasitem.knpplus;
            string yakname = yakmasitem.yakname;
            string yakunit = yakmasitem.yakunit;

            // 特定器材選択ダイアログ
            if (yakmasitem.特定器材マスター != null)
            {
                var dialog = new 特定器材名Dialog();
                dialog.Owner = this;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.YakName = yakname;
                dialog.YakUnit = yakunit;
                // A null ImagePath lets the dialog supply one. That value is passed on to
                // CopyToSubWithName.
                dialog.ImagePath = null;
                // On Cancel the item's own name, unit and knpplus are stored, and no sub entry is
                // created from this item.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    yakname = dialog.YakName;
                    yakunit = dialog.YakUnit;
                    // 選択したマスターから薬品サブを作成
                    knpplus = YAKMASList.CopyToSubWithName(yakmasitem, yakname, yakunit, dialog.ImagePath);
                }
            }
            else
            {
                // Its return value is not used, so knpplus stays the item's own code.
                YAKMASList.CopyToSub(yakmasitem);
            }

            医薬品.DataRow.knpplus = knpplus;
            医薬品.DataRow.yakname = yakname;
            // The price is taken as of the dispensing date and stored as text.
            医薬品.DataRow.yakcost = yakmasitem.GetYakcost(m_調剤日).ToString();
            // Rate and rule are copied as they are. Only price and kouflag depend on the
            // dispensing date.
            医薬品.DataRow.yakrate = yakmasitem.yakrate;
            医薬品.DataRow.yakrule = yakmasitem.yakrule;
            医薬品.DataRow.kouflag = yakmasitem.GetYakflag(m_調剤日);
            // The typed DataRow throws ArgumentException when a string exceeds the column's
            // MaxLength. The unit is then cut to fit: with MaxLength 4, a 6-character unit keeps
            // its first 4 characters.
            try
            {
                医薬品.DataRow.yakunit = yakunit;
            }
            catch (ArgumentException)
            {
                // The typed row is cast to DataRow to reach its table and read the unit column's
                // MaxLength.
                var table = ((DataRow)医薬品.DataRow).Table as ReceptDataSet.RPPSTMPHYDataTable;
                医薬品.DataRow.yakunit = yakunit.Substring(0, table.yakunitColumn.MaxLength);
            }
            医薬品.DataRow.sidcode = yakmasitem.sidcode;
            医薬品.DataRow.itacode = yakmasitem.itacode;
            // Quantity comes from the DecimalTextBox Value. The raw text was already checked as a
            // decimal during validation.
            医薬品.処方せんに記載の使用量 = this.数量TextBox.Value;
            // The value is a C選択肢 Value from Get後発品リスト: 0 or -1 for placeholder choices, otherwise
            // a 医薬品コード.
            医薬品.後発医薬品コード = (int)(this.comboBox後発医薬品.SelectedValue);
            // The flag comes from the checkbox, while the generic name always comes from the
            // selected item, checked or not.
            医薬品.Is一般名処方 = this.checkBoxIppan.Checked;
            医薬品.一般名 = yakmasitem.ippanname;

            // Runs after the row fields are set, since the interaction list is read from the
            // updated model.
            Check相互作用(医薬品);

            // The reason dialog appears only for a generic-name line dispensed with a non-generic
            // product. The answer is saved on the receipt, not the line, and Cancel leaves the
            // receipt unchanged.
            if (医薬品.Is一般名処方)
            {
                if (!医薬品.Is後発品)
                {
                    // The reason belongs to the whole receipt, so the prescription's 受付 is loaded
                    // into the dialog and saved back only on OK.
                    var receipt = m_処方.Get受付();
                    var dialog = new 後発医薬品を調剤しなかった理由Dialog();
                    dialog.LoadFromModel(receipt);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        dialog.SaveToModel(receipt);
                    }
                }
            }
            // Runs last so the image lookup sees the knpplus just stored.
            Checkじほう社薬品画像(医薬品);
        }

        /// <summary>
        /// Shows at most one warning box per save. The list is copied once, so the emptiness check
        /// and the loop read the same snapshot.
        /// </summary>
        private void Check相互作用(I医薬品 医薬品)
        {
            var list = new List<I相互作用>(医薬品.Get相互作用List());
            if (!list.Any())
            {
                return;
            }
            // The message starts with the drug's name. Each interaction then adds the other
            // receipt's dispensing date, the other drug's name and the symptom text, followed by a
            // blank line.
            var message = String.Format("{0}との相互作用が見つかりました\n\n", 医薬品.名称);
            // Each entry is cast to C相互作用, so any other I相互作用 type throws here.
            foreach (C相互作用 cInteraction in list)
            {
                // Breaking after each "。" puts every symptom sentence on its own line.
                message += String.Format("{0} {1}\n{2}\n\n", Util.DateToShortString(cInteraction.Other受付.調剤日), cInteraction.Other医薬品.名称, cInteraction.Data.症状.Replace("。", "。\n"));
            }
            RPPMessageBox.Show(message, "RPPMAN",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Runs for every change of the current item, including the null placeholder and an empty
        /// list. It resets all detail controls for the new selection.
        /// </summary>
        void yAKMASItemBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            // 画像を破棄
            var oldImage = this.pictureBox1.Image;
            // The old image is detached before it is disposed, so the PictureBox never paints a
            // disposed image.
            this.pictureBox1.Image = null;
            if (oldImage != null) oldImage.Dispose();

            // Runs before the null check. With no current item it returns early and leaves the
            // combo as it was.
            Update後発品リスト();

            // 薬品名表示を更新
            var yakmasitem = this.yAKMASItemBindingSource.Current as YAKMASItem;

            // A null current item, such as the 【般】 placeholder or an empty list, clears every
            // label and leaves the image empty.
            if (yakmasitem == null)
            {
                this.label薬品名.Text = "";
                this.toolTip1.SetToolTip(this.label薬品名, "");
                this.単位Label.Text = "";
                this.label前回調剤.Text = " --/--/--";
                this.label後発品有無.Text = "";
                return;
            }

            this.label薬品名.Text = yakmasitem.yakname;
            this.toolTip1.SetToolTip(this.label薬品名, yakmasitem.yakname);
            this.単位Label.Text = yakmasitem.yakunit;

            // The 後発品有無 text is looked up by manyvol and the dispensing date, and only when that
            // master is loaded.
            if (C後発品有無マスター.Loaded)
            {
                this.label後発品有無.Text = C後発品有無マスター.Get後発品有無(yakmasitem.manyvol, m_調剤日);
            }
            else
            {
                // Placeholder shown while the 後発品有無 master is not loaded.
                this.label後発品有無.Text = "〓";
            }

            // A null path means no image file exists, and the PictureBox stays empty.
            var image_path = Util.Get薬品画像FileName(yakmasitem.manyvol, yakmasitem.knpplus);
            if (image_path != null)
            {
                try
                {
                    // The image is copied, because one read from a stream needs the stream for as
                    // long as it is drawn.
                    using (var image_file = new System.IO.FileStream(image_path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    using (var image = Image.FromStream(image_file))
                    {
                        this.pictureBox1.Image = new Bitmap(image);
                    }
                }
                catch (ArgumentException)
                {
                    // Doubled backslashes in the path are collapsed for display only. The dialog
                    // stays open after the warning.
                    RPPMessageBox.Show(String.Format("薬剤画像が読み込めませんでした\n{0}", image_path.Replace(@"\\", @"\")), "RPPMAN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // The last-dispensed date is worked out only when 計算 is clicked.
            this.label前回調剤.Text = "(未計算)";
        }

        /// <summary>
        /// Each outcome that finds no date leaves the " --/--/--" placeholder set on the first
        /// line, whether the item is null, the receipt is missing or there is no earlier use.
        /// </summary>
        private void Update前回調剤()
        {
            this.label前回調剤.Text = " --/--/--";
            var yakmasitem = this.yAKMASItemBindingSource.Current as YAKMASItem;
            if (yakmasitem == null)
            {
                return;
            }

            var receipt = m_処方.Get受付();
            if (receipt == null)
            {
                return;
            }

            DateTime lastcheck;
            // Items without manyvol are looked up by knpplus, others by their 薬価基準コード.
            if (string.IsNullOrEmpty(yakmasitem.manyvol))
            {
                // Get前回使用日 is keyed by knpplus. Get前回調剤日 is keyed by a C薬価基準コード built from
                // manyvol.
                lastcheck = receipt.Get前回使用日(yakmasitem.knpplus);
            }
            else
            {
                lastcheck = receipt.Get前回調剤日(new C薬価基準コード(yakmasitem.manyvol));
            }
            // MinValue means no earlier dispensing, so the placeholder stays.
            if (lastcheck == DateTime.MinValue)
            {
                return;
            }
            this.label前回調剤.Text = Util.DateToShortString(lastcheck);
        }

        /// <summary>
        /// Lets the user type over the grid without clicking back into the search box.
        /// </summary>
        void yAKMASItemDataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter stays with the grid. Any other key moves focus to the search box and is
            // replayed there, so typing keeps searching.
            if (e.KeyChar == '\r')
            {
                return;
            }

            this.SearchTextBox.Focus();
            // SendKeys reads these characters as codes, so they are put in the box as text.
            if ("+^%~(){}[]".IndexOf(e.KeyChar) >= 0)
            {
                this.SearchTextBox.SelectedText = e.KeyChar.ToString();
                return;
            }
            // The character is replayed after Focus, so it lands in the search box at its caret.
            SendKeys.Send(e.KeyChar.ToString());
        }

        /// <summary>
        /// Reassigns the same text on each tick. Typing reaches the list within about 55 ms without
        /// a TextChanged handler.
        /// </summary>
        void Timer1Tick(object sender, EventArgs e)
        {
            this.yAKMASItemBindingSource.Filter = this.SearchTextBox.Text;
        }

        /// <summary>
        /// Filters at once on focus loss, so a grid reached by Tab or click never shows a list for
        /// older text.
        /// </summary>
        void SearchTextBox_Leave(object sender, EventArgs e)
        {
            // すぐに反映されないと怖いので
            this.yAKMASItemBindingSource.Filter = this.SearchTextBox.Text;
        }

        /// <summary>
        /// Only Up and Down are intercepted. Every other key edits the search box as usual.
        /// </summary>
        void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Handled stops the caret moving. The arrow is replayed on the grid to move
                    // its selection instead.
                    e.Handled = true;
                    //フォーカスをデータグリッドに移す
                    this.yAKMASItemDataGridView.Focus();
                    SendKeys.Send("{Up}");
                    break;

                case Keys.Down:
                    e.Handled = true;
                    //フォーカスをデータグリッドに移す
                    this.yAKMASItemDataGridView.Focus();
                    SendKeys.Send("{Down}");
                    break;
            }
        }

        /// <summary>
        /// Runs only through ValidateChildren, since AutoValidate is disabled. Setting e.Cancel
        /// makes ValidateChildren return false and blocks the save.
        /// </summary>
        void yAKMASItemDataGridView_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var yakmasitem = this.yAKMASItemBindingSource.Current as YAKMASItem;
            // The current item must exist and match the name shown in the label, which
            // CurrentChanged keeps in step.
            if (yakmasitem == null || yakmasitem.yakname != this.label薬品名.Text)
            {
                this.errorProvider1.SetError(this.yAKMASItemDataGridView, "薬品が選択されていません。");
                e.Cancel = true;
                return;
            }

            // 重複チェック
            foreach (var 薬剤 in m_処方.Children)
            {
                // Skips the line being edited, so saving it with its own drug is not flagged as a
                // duplicate.
                if (ReferenceEquals(m_医薬品, 薬剤))
                {
                    continue;
                }
                // Two lines in one prescription with the same knpplus are rejected. Lines with
                // different codes for the same ingredient are not.
                if (yakmasitem.knpplus == 薬剤.DataRow.knpplus)
                {
                    this.errorProvider1.SetError(this.yAKMASItemDataGridView, "既に処方に含まれています。");
                    e.Cancel = true;
                    return;
                }
            }
        }

        void yAKMASItemDataGridView_Validated(object sender, System.EventArgs e)
        {
            // Clears the grid's error icon once validation succeeds.
            this.errorProvider1.SetError(this.yAKMASItemDataGridView, "");
        }
        void 数量TextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Decimal i;
            // Empty text fails TryParse. After 続けて入力 clears the box, the next line therefore needs
            // a quantity before it can be saved.
            if (!Decimal.TryParse(this.数量TextBox.Text, out i))
            {
                this.errorProvider1.SetError(this.数量TextBox, "数量が正しく入力されていません。");
                e.Cancel = true;
            }
        }
        void 数量TextBox_Validated(object sender, System.EventArgs e)
        {
            this.errorProvider1.SetError(this.数量TextBox, "");
        }

        /// <summary>
        /// OK, the close box and Alt+F4 all validate here. Only a DialogResult of Cancel skips
        /// validation.
        /// </summary>
        void 医薬品行編集Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OKの時だけvalidateする
            if (this.DialogResult != DialogResult.Cancel)
            {
                // AutoValidate is disabled, so validation runs only here and in 続けて入力. Cancel
                // closes without it.
                e.Cancel = !this.ValidateChildren();
            }
        }

        /// <summary>
        /// Supplies every cell of the virtual grid from the binding source by row index. Row and
        /// item indexes are the same up to 299.
        /// </summary>
        void yAKMASItemDataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Guards against rows left over from an older, longer list during a refresh.
            if (e.RowIndex >= this.yAKMASItemBindingSource.Count)
            {
                return;
            }
            // Row 300 is a notice row. UpdateRowCount caps the grid at 301 rows, so with 1,000
            // matches rows 0–299 show items and row 300 only says the rest were left out.
            if (e.RowIndex == 300)
            {
                if (e.ColumnIndex == 0)
                {
                    e.Value = "(該当件数が多いため省略されました)";
                }
                return;
            }
            // The null placeholder that Search inserts shows "(未選択)" in its first column and
            // blanks elsewhere.
            var yakmasitem = this.yAKMASItemBindingSource[e.RowIndex] as YAKMASItem;
            if (yakmasitem == null)
            {
                if (e.ColumnIndex == 0)
                {
                    e.Value = "(未選択)";
                }
                return;
            }

            var column = this.yAKMASItemDataGridView.Columns[e.ColumnIndex];
            // Price depends on the dispensing date, so it is computed rather than read by name.
            // Other columns are read by reflection, and a column with no matching property stays
            // blank.
            if (column.DataPropertyName == "yakcost")
            {
                // The unformatted decimal goes to the cell. The column's "#.##" format renders it.
                e.Value = yakmasitem.GetYakcost(m_調剤日);
            }
            else
            {
                // Reflection uses the column's DataPropertyName. HS, SSE, ippanname, yakname and
                // the 経過措置 date all come through here.
                var property = typeof(YAKMASItem).GetProperty(column.DataPropertyName);
                if (property != null)
                {
                    e.Value = property.GetValue(yakmasitem, null);
                }
            }
        }

        /// <summary>
        /// Full-name tooltips for the name column and full SSE text for the SSE column, which
        /// CellFormatting shrinks to "有".
        /// </summary>
        void yAKMASItemDataGridView_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.RowIndex >= this.yAKMASItemDataGridView.RowCount)
            {
                return;
            }
            if (e.ColumnIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex >= this.yAKMASItemDataGridView.ColumnCount)
            {
                return;
            }
            var yakmasitem = this.yAKMASItemBindingSource[e.RowIndex] as YAKMASItem;
            if(yakmasitem == null)
            {
                return;
            }
            // Matched against the designer column names, not the DataPropertyName.
            switch(this.yAKMASItemDataGridView.Columns[e.ColumnIndex].Name)
            {
                case "dataGridViewTextBoxColumn3":
                    e.ToolTipText = yakmasitem.yakname;
                    break;
                case "SSE":
                    e.ToolTipText = yakmasitem.SSE;
                    break;
            }
        }

        /// <summary>
        /// Item changes are ignored. Only resets, adds and deletes change how many rows the grid
        /// needs.
        /// </summary>
        void yAKMASItemBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only the virtual grid (DataSource null) needs its row count kept in step with the
            // list.
            if (this.yAKMASItemDataGridView.DataSource != null)
            {
                return;
            }

            switch(e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    this.UpdateRowCount();
                    break;
            }
        }

        /// <summary>
        /// Each new Filtered医薬品ListView assigned to the binding source resizes the grid here.
        /// </summary>
        void yAKMASItemBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            this.UpdateRowCount();
        }

        /// <summary>
        /// Example: 12 matches give 12 rows, while 1,000 matches give 301 rows, the last being the
        /// notice row.
        /// </summary>
        void UpdateRowCount()
        {
            // Caps at 301 rows: 300 items plus the notice row handled in CellValueNeeded.
            // Repainting only the displayed cells refreshes what is visible after the list
            // changes.
            this.yAKMASItemDataGridView.RowCount = Math.Min(yAKMASItemBindingSource.Count, 301);
            // Walks every row (at most 301) but refreshes only the cells on screen.
            foreach (DataGridViewRow row in this.yAKMASItemDataGridView.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Displayed)
                    {
                        this.yAKMASItemDataGridView.UpdateCellValue(cell.ColumnIndex, cell.RowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Moving the selection onto the notice row keeps the previous item current.
        /// </summary>
        void yAKMASItemDataGridView_SelectionChanged(object sender, System.EventArgs e)
        {
            if (this.yAKMASItemDataGridView.SelectedRows.Count < 1)
            {
                return;
            }
            // In virtual mode the grid is not bound, so selection has to drive the binding
            // position by hand. Row 300 is the notice row, not an item.
            if (this.yAKMASItemDataGridView.SelectedRows[0].Index == 300)
            {
                return;
            }
            this.yAKMASItemBindingSource.Position = this.yAKMASItemDataGridView.SelectedRows[0].Index;
        }

        /// <summary>
        /// Builds the generic choices for one item. Each early return yields a single entry: 0
        /// "----" when no master code is found, 0 when the item is itself a generic, and -1 when it
        /// has no approved generics.
        /// </summary>
        List<C選択肢<Int32>> Get後発品リスト(YAKMASItem item)
        {
            List<C選択肢<Int32>> result = new List<C選択肢<int>>();
            // The master entry is looked up as of the dispensing date, so the list can differ
            // between two dates for the same item.
            var yakMaster = C医薬品マスター.FromCode(item.医薬品コード, m_調剤日);
            if (yakMaster == null)
            {
                result.Add(new C選択肢<int>(0, "----------------"));
                return result;
            }
            if (yakMaster.後発品 == 1)
            {
                result.Add(new C選択肢<int>(0, "(後発医薬品です)"));
                return result;
            }
            var 同一薬効成分 = yakMaster.Get同一薬効成分後発品List();
            if (!同一薬効成分.Any())
            {
                result.Add(new C選択肢<int>(-1, "(承認薬なし)"));
                return result;
            }

            // For a non-generic product with approved generics, the list is: 在庫なし (0), 変更不可 (own
            // code), 承認薬なし (-1), then generics found in the sub list. For example, 3 generics of
            // which 2 are in the sub list give 5 choices.
            result.Add(new C選択肢<int>(0, "(在庫なし)"));
            result.Add(new C選択肢<int>(yakMaster.医薬品コード, "(変更不可)"));
            result.Add(new C選択肢<int>(-1, "(承認薬なし)"));

            foreach (var 後発品 in 同一薬効成分)
            {
                // Only generics already present in the local sub list are offered.
                if (MasterAndSubList<YAKMASList, YAKMASItem>.Sub.FirstOrDefault(s => s.医薬品コード == 後発品.医薬品コード) != null)
                {
                    // Label is the generic's kanji name and Value its 医薬品コード, which SaveToModel
                    // stores as 後発医薬品コード.
                    result.Add(new C選択肢<int>(後発品.医薬品コード, 後発品.漢字名称));
                }
            }

            return result;
        }

        /// <summary>
        /// Refills the combo for the current item, then applies the choice rules in order: saved
        /// value, past value, forced 変更不可, fallback to entry 0.
        /// </summary>
        void Update後発品リスト()
        {
            YAKMASItem yakmasitem = this.yAKMASItemBindingSource.Current as YAKMASItem;
            if (yakmasitem == null)
            {
                return;
            }

            // Example: a generic item gives one entry, so the combo is disabled whatever 後発品変更不可
            // says.
            var list = Get後発品リスト(yakmasitem);
            // A single-entry list is informational only, and 後発品変更不可 locks the combo.
            this.comboBox後発医薬品.Enabled = (list.Count > 1 && !m_後発品変更不可);
            // Rebinding replaces the previous item's choices, so each item starts from its own
            // list.
            this.comboBox後発医薬品.DataSource = list;
            if (m_医薬品 != null)
            {
                // An existing line keeps its saved choice. A new line reuses the choice last
                // stored for the same knpplus.
                this.comboBox後発医薬品.SelectedValue = m_医薬品.後発医薬品コード;
            }
            else if (m_処方 != null)
            {
                // Applies only to a new line inside a known prescription. The parameterless and
                // date constructors skip this default.
                過去に選択したものと同じ後発品を選択(yakmasitem.knpplus);
            }

            if (list.Count > 1 && m_後発品変更不可)
            {
                // Index 1 is "(変更不可)" whenever the list has more than one entry.
                this.comboBox後発医薬品.SelectedIndex = 1;
            }

            // A saved value missing from the list leaves no selection, so fall back to the first
            // entry.
            if (this.comboBox後発医薬品.SelectedIndex == -1)
            {
                this.comboBox後発医薬品.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets the combo to the kouhatu_code saved on the most recent line (highest phycode) with
        /// the same knpplus. No row, a non-string value or unparsable text leaves the selection
        /// unchanged.
        /// </summary>
        void 過去に選択したものと同じ後発品を選択(String knpplus)
        {
            // Opens a new connection for each current-item change on a new line and closes it when
            // the using block ends.
            using (var connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                using (var command = new OleDbCommand(
                    @"SELECT TOP 1 kouhatu_code, * FROM RPPSTMPHY WHERE knpplus = @knpplus ORDER BY phycode DESC"
                    , connection))
                {
                    // OLE DB binds parameters by position, so any added parameter must follow the
                    // order of the placeholders.
                    command.Parameters.AddWithValue("@knpplus", knpplus);
                    // ExecuteScalar returns the first column of the first row, which is
                    // kouhatu_code because it is selected first.
                    string value = command.ExecuteScalar() as string;
                    Int32 code;
                    if (value != null && Int32.TryParse(value, out code))
                    {
                        // A code that is not in the current list leaves SelectedIndex at -1, which
                        // the caller then resets to 0.
                        this.comboBox後発医薬品.SelectedValue = code;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the text on every close, OK or Cancel. The next dialog of any kind starts with it.
        /// </summary>
        void 医薬品行編集Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_search_text = this.SearchTextBox.Text;
        }

        /// <summary>
        /// Runs before the focused control sees the key. Returning true swallows it, and other keys
        /// fall through to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //矢印キーが押下された場合
            if (this.tabControlSearchKind.Focused == true)
            {
                // With the tab strip focused, Up and Down move the grid selection instead of doing
                // nothing on the tabs.
                switch (keyData)
                {
                    case Keys.Up:
                        //フォーカスをデータグリッドに移す
                        this.yAKMASItemDataGridView.Focus();
                        SendKeys.Send("{Up}");
                        return true;

                    case Keys.Down:
                        //フォーカスをデータグリッドに移す
                        this.yAKMASItemDataGridView.Focus();
                        SendKeys.Send("{Down}");

                        return true;
                }
            }

            //Enterキーを押されたら医薬品選択に飛ぶ。２重Enterが必要だったのを修正するため。
            if (this.SearchTextBox.Focused == true)
            {
                // Enter in the search box moves to the grid instead of pressing OK. One Enter
                // picks the list, the next confirms.
                if (keyData == (Keys.Enter))
                {
                    this.yAKMASItemDataGridView.Focus();
                    return true;
                }
            }
            // Leaves other keys, including Enter outside the search box, to the form's
            // AcceptButton and the base handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Changes only how cells are displayed. The values from CellValueNeeded stay as they are.
        /// </summary>
        void yAKMASItemDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.RowIndex >= this.yAKMASItemDataGridView.RowCount)
            {
                return;
            }
            if (e.ColumnIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex >= this.yAKMASItemDataGridView.ColumnCount)
            {
                return;
            }
            switch(this.yAKMASItemDataGridView.Columns[e.ColumnIndex].Name)
            {
                case "経過措置年月日又は商品名医薬品コード使用期限":
                    if (e.Value == null)
                    {
                        return;
                    }
                    // The value is the DateTime read by reflection in CellValueNeeded. The notice
                    // and placeholder rows reach this case with null.
                    var syohinmae_day = (DateTime)e.Value;
                    // MaxValue means no 経過措置 deadline and shows blank. MinValue shows as 廃止.
                    if (syohinmae_day == DateTime.MaxValue)
                    {
                        e.Value = "";
                        return;
                    }
                    if (syohinmae_day == DateTime.MinValue)
                    {
                        e.Value = "廃止";
                        return;
                    }
                    e.Value = Util.DateToShortString(syohinmae_day);
                    break;

                case "SSE":
                    // A null or empty SSE shows blank. Any non-empty text shows "有".
                    if (string.IsNullOrEmpty((string)e.Value))
                    {
                        e.Value = "";
                        return;
                    }
                    // The cell shows only whether SSE text exists. The tooltip shows the full
                    // text.
                    e.Value = "有";
                    break;
            }
        }

        /// <summary>
        /// Validates the same controls as OK, but keeps the dialog open for another new line. It is
        /// disabled once LoadFromModel has run.
        /// </summary>
        void button続けて入力_Click(object sender, EventArgs e)
        {
            if (!this.ValidateChildren())
            {
                return;
            }
            // Saves through the owner, then clears the quantity and reselects the search text for
            // the next line.
            this.OwnerControl.SaveData(this);
            // The drug selection and the search list stay as they were. Only the quantity is
            // cleared.
            this.数量TextBox.Text = "";
            this.SearchTextBox.Focus();
            this.SearchTextBox.SelectAll();
        }

        /// <summary>
        /// Moves the grid first, so it is on the visible page before the new list raises
        /// DataSourceChanged.
        /// </summary>
        void tabControlSearchKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tabControlSearchKind.SelectedTab.Controls.Add(this.yAKMASItemDataGridView);
            // All three kinds pass the same date and 剤形. Sub reads the sub list, while Master and
            // Ippan both read the master list with different match rules.
            switch (this.tabControlSearchKind.SelectedTab.Name)
            {
                case "tabPageSub":
                    this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Sub, MasterAndSubList<YAKMASList, YAKMASItem>.Sub, m_調剤日, m_処方.剤形);
                    break;
                case "tabPageMaster":
                    this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Master, MasterAndSubList<YAKMASList, YAKMASItem>.Master, m_調剤日, m_処方.剤形);
                    break;
                case "tabPageIppan":
                    this.yAKMASItemBindingSource.DataSource = new Filtered医薬品ListView(Filtered医薬品ListView.Kind.Ippan, MasterAndSubList<YAKMASList, YAKMASItem>.Master, m_調剤日, m_処方.剤形);
                    break;
                default:
                    // Tab names must match the designer names above.
                    throw new NotImplementedException(tabControlSearchKind.SelectedTab.Name);
            }
            // The new list starts unfiltered. Reapplying the text keeps the search across tab
            // changes.
            this.yAKMASItemBindingSource.Filter = this.SearchTextBox.Text;
        }

        void yAKMASItemBindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            // Binding errors are reported through ErrorDialog rather than thrown.
            ErrorDialog.Show(e.Exception);
        }

        /// <summary>
        /// The last-dispensed date is computed only on request, because CurrentChanged only sets
        /// "(未計算)".
        /// </summary>
        void buttonCalc前回使用_Click(object sender, EventArgs e)
        {
            Update前回調剤();
        }
        /// <summary>
        /// Fills a missing drug image after saving. A single candidate is copied without asking,
        /// and several go to the selector service.
        /// </summary>
        void Checkじほう社薬品画像(I医薬品 医薬品)
        {
            // Nothing is done when the drug already has an image file.
            if (Util.Get薬品画像FileName(医薬品) != null)
            {
                return;
            }
            // An empty result means no candidate exists, and the drug keeps no image.
            var list = C薬品画像.FindAll(医薬品);
            if (list.Length == 0)
            {
                return;
            }
            if (list.Length == 1)
            {
                list[0].CopyToOverride(医薬品);
                return;
            }
            // Several candidates let the user choose. A null result leaves the drug without an
            // image.
            var 薬品画像 = Ioc.Default.GetService<I薬品画像Selector>().Select(list);
            if (薬品画像 != null)
            {
                薬品画像.CopyToOverride(医薬品);
            }
        }

        /// <summary>
        /// Exposes the modal ShowDialog through I医薬品行編集Dialog, so callers can use the interface.
        /// </summary>
        DialogResult I医薬品行編集Dialog.ShowDialog()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container. Controls on the form are released by
            // base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The settings behavior depends on are the grid's binding to the binding
        /// source (undone in the constructor), AutoValidate disabled, OK as AcceptButton and Cancel
        /// as CancelButton, the 55 ms timer, and the search box MaxLength of 32.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.数量TextBox = new RPPMAN.Views.Controls.DecimalTextBox();
            this.単位Label = new System.Windows.Forms.Label();
            this.yAKMASItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.yAKMASItemDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ippanname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.経過措置年月日又は商品名医薬品コード使用期限 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SSE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label薬品名 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.button続けて入力 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Label後発医薬品選択 = new System.Windows.Forms.Label();
            this.comboBox後発医薬品 = new System.Windows.Forms.ComboBox();
            this.tabControlSearchKind = new System.Windows.Forms.TabControl();
            this.tabPageSub = new System.Windows.Forms.TabPage();
            this.tabPageMaster = new System.Windows.Forms.TabPage();
            this.tabPageIppan = new System.Windows.Forms.TabPage();
            this.checkBoxIppan = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label前回調剤 = new System.Windows.Forms.Label();
            this.buttonCalc前回使用 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label後発品有無 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.yAKMASItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yAKMASItemDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tabControlSearchKind.SuspendLayout();
            this.tabPageSub.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "薬品名:";
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.SearchTextBox.Location = new System.Drawing.Point(59, 12);
            this.SearchTextBox.MaxLength = 32;
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(343, 19);
            this.SearchTextBox.TabIndex = 1;
            this.SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchTextBox_KeyDown);
            this.SearchTextBox.Leave += new System.EventHandler(this.SearchTextBox_Leave);
            // 
            // 数量TextBox
            // 
            this.数量TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.数量TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.数量TextBox.Location = new System.Drawing.Point(570, 38);
            this.数量TextBox.MaxLength = 8;
            this.数量TextBox.Name = "数量TextBox";
            this.数量TextBox.Size = new System.Drawing.Size(51, 19);
            this.数量TextBox.TabIndex = 7;
            this.数量TextBox.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.数量TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.数量TextBox_Validating);
            this.数量TextBox.Validated += new System.EventHandler(this.数量TextBox_Validated);
            // 
            // 単位Label
            // 
            this.単位Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.単位Label.AutoSize = true;
            this.単位Label.Location = new System.Drawing.Point(627, 41);
            this.単位Label.Name = "単位Label";
            this.単位Label.Size = new System.Drawing.Size(17, 12);
            this.単位Label.TabIndex = 8;
            this.単位Label.Text = "錠";
            // 
            // yAKMASItemBindingSource
            // 
            this.yAKMASItemBindingSource.DataSource = typeof(RPPMAN.Models.YAKMASItem);
            this.yAKMASItemBindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.yAKMASItemBindingSource_DataError);
            this.yAKMASItemBindingSource.DataSourceChanged += new System.EventHandler(this.yAKMASItemBindingSource_DataSourceChanged);
            this.yAKMASItemBindingSource.CurrentChanged += new System.EventHandler(this.yAKMASItemBindingSource_CurrentChanged);
            this.yAKMASItemBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.yAKMASItemBindingSource_ListChanged);
            // 
            // yAKMASItemDataGridView
            // 
            this.yAKMASItemDataGridView.AllowUserToAddRows = false;
            this.yAKMASItemDataGridView.AllowUserToDeleteRows = false;
            this.yAKMASItemDataGridView.AllowUserToResizeRows = false;
            this.yAKMASItemDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.yAKMASItemDataGridView.AutoGenerateColumns = false;
            this.yAKMASItemDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.yAKMASItemDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.yAKMASItemDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.yAKMASItemDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.yAKMASItemDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.ippanname,
            this.HS,
            this.dataGridViewTextBoxColumn4,
            this.経過措置年月日又は商品名医薬品コード使用期限,
            this.SSE});
            this.yAKMASItemDataGridView.DataSource = this.yAKMASItemBindingSource;
            this.yAKMASItemDataGridView.Location = new System.Drawing.Point(6, 6);
            this.yAKMASItemDataGridView.MultiSelect = false;
            this.yAKMASItemDataGridView.Name = "yAKMASItemDataGridView";
            this.yAKMASItemDataGridView.ReadOnly = true;
            this.yAKMASItemDataGridView.RowHeadersVisible = false;
            this.yAKMASItemDataGridView.RowTemplate.Height = 21;
            this.yAKMASItemDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.yAKMASItemDataGridView.Size = new System.Drawing.Size(599, 266);
            this.yAKMASItemDataGridView.TabIndex = 0;
            this.yAKMASItemDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.yAKMASItemDataGridView_CellFormatting);
            this.yAKMASItemDataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.yAKMASItemDataGridView_CellToolTipTextNeeded);
            this.yAKMASItemDataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.yAKMASItemDataGridView_CellValueNeeded);
            this.yAKMASItemDataGridView.SelectionChanged += new System.EventHandler(this.yAKMASItemDataGridView_SelectionChanged);
            this.yAKMASItemDataGridView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.yAKMASItemDataGridView_KeyPress);
            this.yAKMASItemDataGridView.Validating += new System.ComponentModel.CancelEventHandler(this.yAKMASItemDataGridView_Validating);
            this.yAKMASItemDataGridView.Validated += new System.EventHandler(this.yAKMASItemDataGridView_Validated);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "yakname";
            this.dataGridViewTextBoxColumn3.FillWeight = 32.90099F;
            this.dataGridViewTextBoxColumn3.HeaderText = "薬品名";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // ippanname
            // 
            this.ippanname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ippanname.DataPropertyName = "ippanname";
            this.ippanname.FillWeight = 33.28167F;
            this.ippanname.HeaderText = "一般名";
            this.ippanname.Name = "ippanname";
            this.ippanname.ReadOnly = true;
            // 
            // HS
            // 
            this.HS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.HS.DataPropertyName = "HS";
            this.HS.FillWeight = 1F;
            this.HS.HeaderText = "HS";
            this.HS.MinimumWidth = 48;
            this.HS.Name = "HS";
            this.HS.ReadOnly = true;
            this.HS.Width = 48;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "yakcost";
            dataGridViewCellStyle2.Format = "#.##";
            dataGridViewCellStyle2.NullValue = null;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn4.FillWeight = 1F;
            this.dataGridViewTextBoxColumn4.HeaderText = "薬価";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 54;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 54;
            // 
            // 経過措置年月日又は商品名医薬品コード使用期限
            // 
            this.経過措置年月日又は商品名医薬品コード使用期限.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.経過措置年月日又は商品名医薬品コード使用期限.DataPropertyName = "経過措置年月日又は商品名医薬品コード使用期限";
            this.経過措置年月日又は商品名医薬品コード使用期限.FillWeight = 115.3153F;
            this.経過措置年月日又は商品名医薬品コード使用期限.HeaderText = "経過措置";
            this.経過措置年月日又は商品名医薬品コード使用期限.MinimumWidth = 78;
            this.経過措置年月日又は商品名医薬品コード使用期限.Name = "経過措置年月日又は商品名医薬品コード使用期限";
            this.経過措置年月日又は商品名医薬品コード使用期限.ReadOnly = true;
            this.経過措置年月日又は商品名医薬品コード使用期限.Width = 78;
            // 
            // SSE
            // 
            this.SSE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SSE.DataPropertyName = "SSE";
            this.SSE.FillWeight = 46.32786F;
            this.SSE.HeaderText = "SSE";
            this.SSE.MinimumWidth = 48;
            this.SSE.Name = "SSE";
            this.SSE.ReadOnly = true;
            this.SSE.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SSE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SSE.Width = 48;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(650, 275);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(75, 75);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(650, 70);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(650, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // label薬品名
            // 
            this.label薬品名.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label薬品名.Location = new System.Drawing.Point(408, 12);
            this.label薬品名.Name = "label薬品名";
            this.label薬品名.Size = new System.Drawing.Size(236, 48);
            this.label薬品名.TabIndex = 6;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // button続けて入力
            // 
            this.button続けて入力.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button続けて入力.Location = new System.Drawing.Point(650, 41);
            this.button続けて入力.Name = "button続けて入力";
            this.button続けて入力.Size = new System.Drawing.Size(75, 23);
            this.button続けて入力.TabIndex = 10;
            this.button続けて入力.Text = "続けて入力";
            this.button続けて入力.UseVisualStyleBackColor = true;
            this.button続けて入力.Click += new System.EventHandler(this.button続けて入力_Click);
            // 
            // Label後発医薬品選択
            // 
            this.Label後発医薬品選択.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Label後発医薬品選択.AutoSize = true;
            this.Label後発医薬品選択.Location = new System.Drawing.Point(12, 359);
            this.Label後発医薬品選択.Name = "Label後発医薬品選択";
            this.Label後発医薬品選択.Size = new System.Drawing.Size(110, 12);
            this.Label後発医薬品選択.TabIndex = 3;
            this.Label後発医薬品選択.Text = "紹介する後発医薬品:";
            // 
            // comboBox後発医薬品
            // 
            this.comboBox後発医薬品.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox後発医薬品.DisplayMember = "Label";
            this.comboBox後発医薬品.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox後発医薬品.Enabled = false;
            this.comboBox後発医薬品.FormattingEnabled = true;
            this.comboBox後発医薬品.Location = new System.Drawing.Point(130, 356);
            this.comboBox後発医薬品.MaxDropDownItems = 20;
            this.comboBox後発医薬品.Name = "comboBox後発医薬品";
            this.comboBox後発医薬品.Size = new System.Drawing.Size(514, 20);
            this.comboBox後発医薬品.TabIndex = 4;
            this.comboBox後発医薬品.ValueMember = "Value";
            // 
            // tabControlSearchKind
            // 
            this.tabControlSearchKind.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlSearchKind.Controls.Add(this.tabPageSub);
            this.tabControlSearchKind.Controls.Add(this.tabPageMaster);
            this.tabControlSearchKind.Controls.Add(this.tabPageIppan);
            this.tabControlSearchKind.Location = new System.Drawing.Point(12, 46);
            this.tabControlSearchKind.Name = "tabControlSearchKind";
            this.tabControlSearchKind.SelectedIndex = 0;
            this.tabControlSearchKind.Size = new System.Drawing.Size(632, 304);
            this.tabControlSearchKind.TabIndex = 2;
            this.tabControlSearchKind.SelectedIndexChanged += new System.EventHandler(this.tabControlSearchKind_SelectedIndexChanged);
            // 
            // tabPageSub
            // 
            this.tabPageSub.Controls.Add(this.yAKMASItemDataGridView);
            this.tabPageSub.Location = new System.Drawing.Point(4, 22);
            this.tabPageSub.Name = "tabPageSub";
            this.tabPageSub.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSub.Size = new System.Drawing.Size(624, 278);
            this.tabPageSub.TabIndex = 0;
            this.tabPageSub.Text = "YAKSUB";
            this.tabPageSub.UseVisualStyleBackColor = true;
            // 
            // tabPageMaster
            // 
            this.tabPageMaster.Location = new System.Drawing.Point(4, 22);
            this.tabPageMaster.Name = "tabPageMaster";
            this.tabPageMaster.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMaster.Size = new System.Drawing.Size(624, 278);
            this.tabPageMaster.TabIndex = 1;
            this.tabPageMaster.Text = "医薬品マスター";
            this.tabPageMaster.UseVisualStyleBackColor = true;
            // 
            // tabPageIppan
            // 
            this.tabPageIppan.Location = new System.Drawing.Point(4, 22);
            this.tabPageIppan.Name = "tabPageIppan";
            this.tabPageIppan.Size = new System.Drawing.Size(624, 278);
            this.tabPageIppan.TabIndex = 2;
            this.tabPageIppan.Text = "一般名マスター";
            this.tabPageIppan.UseVisualStyleBackColor = true;
            // 
            // checkBoxIppan
            // 
            this.checkBoxIppan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxIppan.AutoSize = true;
            this.checkBoxIppan.Location = new System.Drawing.Point(130, 382);
            this.checkBoxIppan.Name = "checkBoxIppan";
            this.checkBoxIppan.Size = new System.Drawing.Size(84, 16);
            this.checkBoxIppan.TabIndex = 5;
            this.checkBoxIppan.Text = "一般名処方";
            this.checkBoxIppan.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 55;
            this.timer1.Tick += new System.EventHandler(this.Timer1Tick);
            // 
            // label前回調剤
            // 
            this.label前回調剤.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label前回調剤.AutoSize = true;
            this.label前回調剤.Location = new System.Drawing.Point(15, 15);
            this.label前回調剤.Name = "label前回調剤";
            this.label前回調剤.Size = new System.Drawing.Size(57, 12);
            this.label前回調剤.TabIndex = 0;
            this.label前回調剤.Text = " --/--/--";
            // 
            // buttonCalc前回使用
            // 
            this.buttonCalc前回使用.Location = new System.Drawing.Point(6, 30);
            this.buttonCalc前回使用.Name = "buttonCalc前回使用";
            this.buttonCalc前回使用.Size = new System.Drawing.Size(66, 23);
            this.buttonCalc前回使用.TabIndex = 1;
            this.buttonCalc前回使用.Text = "計算";
            this.buttonCalc前回使用.UseVisualStyleBackColor = true;
            this.buttonCalc前回使用.Click += new System.EventHandler(this.buttonCalc前回使用_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label前回調剤);
            this.groupBox1.Controls.Add(this.buttonCalc前回使用);
            this.groupBox1.Location = new System.Drawing.Point(647, 122);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(78, 62);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "前回使用";
            // 
            // label後発品有無
            // 
            this.label後発品有無.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label後発品有無.AutoSize = true;
            this.label後発品有無.Location = new System.Drawing.Point(57, 383);
            this.label後発品有無.Name = "label後発品有無";
            this.label後発品有無.Size = new System.Drawing.Size(35, 12);
            this.label後発品有無.TabIndex = 13;
            this.label後発品有無.Text = "label2";
            // 
            // 医薬品行編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(737, 410);
            this.Controls.Add(this.label後発品有無);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBoxIppan);
            this.Controls.Add(this.comboBox後発医薬品);
            this.Controls.Add(this.Label後発医薬品選択);
            this.Controls.Add(this.button続けて入力);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.単位Label);
            this.Controls.Add(this.数量TextBox);
            this.Controls.Add(this.SearchTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label薬品名);
            this.Controls.Add(this.tabControlSearchKind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "医薬品行編集Dialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.医薬品行編集Dialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.医薬品行編集Dialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.yAKMASItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yAKMASItemDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tabControlSearchKind.ResumeLayout(false);
            this.tabPageSub.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Filters a drug list by search text, dispensing date, dosage form and search kind (sub
        /// list, national master, generic-name master).
        /// </summary>
        private class Filtered医薬品ListView : FilteredListView<YAKMASItem>
        {
            /// <summary>
            /// Chooses which match paths IsMatch takes for this list.
            /// </summary>
            private readonly Kind m_kind;
            /// <summary>
            /// The date against which 経過措置 deadlines and the knpplus prefix cutoff are checked.
            /// </summary>
            private readonly DateTime m_調剤日;
            /// <summary>
            /// 剤形 decides whether codes starting with "6" or with "7" are dropped.
            /// </summary>
            private readonly 剤形コード m_剤型;

            /// <summary>
            /// Stores the settings. Matching happens later, when a filter is applied.
            /// </summary>
            internal Filtered医薬品ListView(Kind kind, IEnumerable<YAKMASItem> data, DateTime 調剤日, 剤形コード 剤型) : base(data)
            {
                m_kind = kind;
                m_調剤日 = 調剤日;
                m_剤型 = 剤型;
            }

            protected override void Search(string filter)
            {
                // Runs IsMatch over the data for this filter. The null insert below depends on the
                // resulting Count.
                base.Search(filter);
                if (filter.StartsWith("【般】") && this.Count > 1)
                {
                    // With a 【般】 filter and more than one match, a null entry goes first. It shows
                    // as "(未選択)", and grid validation rejects a null current item, so the user
                    // must pick a product explicitly.
                    this.Insert(0, null);
                }
            }

            /// <summary>
            /// Checks in order: empty filter, expiry, prefix cutoff, 剤形 prefix, null name, then the
            /// code, name and generic-name matches. Example: a Sub search on a non-材料 prescription
            /// drops an item whose knpplus starts with "7" before its name is looked at.
            /// </summary>
            protected override bool IsMatch(YAKMASItem item, string filter)
            {
                // An empty filter matches nothing, so the list stays empty until text is typed.
                if (string.IsNullOrEmpty(filter))
                {
                    return false;
                }
                // Hides items whose 経過措置 deadline is before the dispensing date.
                if (m_調剤日 > item.経過措置年月日又は商品名医薬品コード使用期限)
                {
                    return false;
                }
                // Items with this knpplus prefix are hidden once the dispensing date passes the
                // fixed cutoff.
                if (item.knpplus.StartsWith("777770000") && m_調剤日 > new DateTime(2017, 3, 31))
                {
                    return false;
                }
                // 材料 prescriptions drop knpplus codes starting with "6"; every other dosage form
                // drops codes starting with "7".
                if (m_剤型 == 剤形コード.材料)
                {
                    if (item.knpplus.StartsWith("6"))
                    {
                        return false;
                    }
                }
                else if (item.knpplus.StartsWith("7"))
                {
                    return false;
                }

                // A missing name rejects the item before any code or generic-name match is tried.
                var yakname = item.yakname;
                if (yakname == null)
                {
                    return false;
                }
                // Example: typing "－" or "-" in a Sub search both become "ｰ", so they match a name
                // stored with "-".
                if (m_kind == Kind.Master || m_kind == Kind.Sub)
                {
                    // Both sides map hyphens to "ｰ", so either hyphen form the user types matches.
                    yakname = yakname.Replace("-", "ｰ");
                    filter = filter.Replace("-", "ｰ");
                    filter = filter.Replace("－", "ｰ");
                    // A filter that is a prefix of knpplus also matches, so codes can be typed
                    // directly.
                    if (item.knpplus.StartsWith(filter))
                    {
                        return true;
                    }
                    if (Util.Contains(yakname, filter))
                    {
                        return true;
                    }
                }
                // Master searches by name and code only. Sub searches both ways, and Ippan
                // searches only the generic-name example text.
                if ((m_kind == Kind.Sub || m_kind == Kind.Ippan) && IsMatch一般名(item, filter))
                {
                    return true;
                }
                // Ippan items reach this point only after failing IsMatch一般名. Master items reach
                // it after failing both the code and the name match.
                return false;
            }

            /// <summary>
            /// Matches the filter against the master's generic-name example text, with "-" mapped
            /// to "ｰ". A knpplus with no master entry, or a master with no 一般名, never matches.
            /// </summary>
            private bool IsMatch一般名(YAKMASItem item, string filter)
            {
                // Looked up by knpplus and the dispensing date for each item tested, so a
                // generic-name search costs one lookup per item.
                var master = C医薬品マスター.FromKnpplus(item.knpplus, m_調剤日);
                if (master == null)
                {
                    return false;
                }
                var 一般名 = master.一般名;
                if (一般名 == null)
                {
                    return false;
                }
                // For Sub the filter arrives with hyphens already mapped. For Ippan it arrives
                // exactly as typed.
                return Util.Contains(一般名.一般名処方の記載例.Replace("-", "ｰ"), filter);
            }

            /// <summary>
            /// The numeric values 0 to 2 are not used in the shown code. Only the names are
            /// compared in IsMatch and the tab handler.
            /// </summary>
            internal enum Kind
            {
                Master = 0,
                Sub = 1,
                Ippan = 2,
            }
        }
    }
}
