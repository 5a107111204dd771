/*
 * Provides a screen for editing print layouts, stored as rows of a PRINT table and grouped by
 * report type and format name. Choosing a type fills the format list, and choosing or typing a
 * format loads its rows into a text box as "spacing|font size|setting" lines. Before any switch or
 * close, SaveConfirm writes the edited lines back into the data set and asks whether to save them
 * to the database or discard them. If the user cancels, the selection is put back, and a one-shot
 * flag makes the handler ignore the change event that this raises.
 */
using RPPMAN.Properties;
using RPPMAN.Views;
using RPPMAN.Views.Screens;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RPPMAN.Views.Screens
{
    /// <summary>
    /// 種別ごとの印刷設定を入力するユーザーコントロール
    /// </summary>
    internal class 各印刷設定画面 : RPPScreenBase
    {
        internal 各印刷設定画面()
        {
            this.InitializeComponent();
            // Fill must come before the DataSource assignment, because setting the source selects
            // the first type and the selection handler reads PRINT.
            this.pRINTTableAdapter.Fill(this.receptDataSet.PRINT);
            // Nothing has been edited yet, so the save check inside the first selection event
            // passes straight through.
            this.comboBox種別.DataSource = 印刷種別選択肢;

            var list_hint = new string[]{
                "%JDTE - 日付（完全表記）",
                "%DATE - 日付（省略表記）",
                "%TPYK - 患者負担金額（カンマ区切りあり）",
                "%PPAY - 患者負担金額（カンマ区切りなし）",
                "%HPAY - 保険分金額",
                "%JPAY - 保険外（選定療法）金額",
                "%NAME - 患者氏名",
                "%DNAM - 医師氏名",
                "%MNAM - 医療機関名称",
                "%MADD - 医療機関所在地",
                "%MTEL - 医療機関電話番号",
                "%YADD - 薬局所在地",
                "%BNAM - 薬局名称",
                "%JNAM - 薬剤師名",
                "%DTEN - 薬剤料点数",
                "%BTEN - 調剤技術料点数",
                "%STEN - 薬学管理料点数",
                "%ZTEN - 特定医療材料料点数",
                "%GTEN - 合計点数",
                "%WARI - 患者負担割合",
                "%HIYO - 保険区分",
                "%HONK - 本人・家族",
                "%PNUM - 患者ID",
                "%PSEX - 患者性別",
                "%BIRT - 患者生年月日",
                "%SDTE - 処方日",
                "%TDTE - 調剤日",
                "%YTEL - 薬局電話番号",
                "%YFAX - 薬局FAX番号",
                "%FILE - 明細出力",
                "%QRCD - QRコード出力",
                "%LNUM - 行番号（薬歴）",
                "%MONT - 年月（介護領収書）",
                "%DAYS - 日付リスト（介護領収書）",
            };

            // Replaces the designer's placeholder text in the read-only legend box.
            this.textBox凡例.Text = String.Join("\r\n", list_hint);
        }

        /// <summary>
        /// ファンクションキー入力を処理の登録を行います
        /// </summary>
        protected override FunctionKeys GetFunctionKeys()
        {
            // Keeps the base screen's keys and adds F12 for closing.
            var fkeys = base.GetFunctionKeys();
            fkeys.AddFunction(FunctionKeyType.F12, "閉じる", Do閉じる);
            return fkeys;
        }

        /// <summary>
        /// Closes only when the user chose Yes or No; Cancel or a failed validation keeps the
        /// screen open.
        /// </summary>
        private void Do閉じる()
        {
            var report_type = this.comboBox種別.SelectedValue as string;
            var print_data = this.comboBox書式.Text;
            if (this.SaveConfirm(report_type, print_data))
            {
                this.Close();
            }
        }
        private string prev_report_type;
        /// <summary>
        /// Set just before the type is reverted, so the event raised by that revert is skipped
        /// once.
        /// </summary>
        private bool is_cancel_report_select;

        /// <summary>
        /// 種別が選択されたときに、書式を更新します
        /// </summary>
        private void comboBox種別_SelectedValueChanged(object sender, EventArgs? e)
        {
            if (is_cancel_report_select)
            {
                // 入力内容を保存する場合にキャンセルされたので、選択を戻す
                is_cancel_report_select = false;
                return;
            }

            var report_type = this.comboBox種別.SelectedValue as string;
            var print_data = this.comboBox書式.Text;
            // The pending edits belong to the previous type, and the format box still shows that
            // type's format, because its items are reloaded only further down.
            if (!this.SaveConfirm(this.prev_report_type, print_data))
            {
                // キャンセルされた場合は選択を戻す
                this.is_cancel_report_select = true;
                // Setting SelectedValue raises this event again; the flag makes that nested call
                // return at once.
                this.comboBox種別.SelectedValue = this.prev_report_type;
                return;
            }
            this.prev_report_type = report_type;

            this.comboBox書式.Items.Clear();
            if (report_type == null)
            {
                return;
            }

            foreach (var print_name in this.receptDataSet.PRINT.GetPrintDataListByReportType(report_type))
            {
                this.comboBox書式.Items.Add(print_name);
            }
            // Selecting index 0 raises the format box's TextChanged, which loads that format's
            // rows.
            if (this.comboBox書式.Items.Count > 0)
            {
                this.comboBox書式.SelectedIndex = 0;
            }
            else
            {
                this.comboBox書式.Text = "";
            }
        }
        private string prev_print_data;
        private bool is_cancel_print_select;
        private bool m_is内容Modified;

        /// <summary>
        /// 書式が選択されたときに、内容を更新します
        /// </summary>
        private void comboBox書式_TextChanged(object sender, EventArgs e)
        {
            if (is_cancel_print_select)
            {
                // 入力内容を保存する場合にキャンセルされたので、選択を戻す
                is_cancel_print_select = false;
                return;
            }

            var report_type = this.comboBox種別.SelectedValue as string;
            var print_data = this.comboBox書式.Text;
            // Checks the previous format's edits against the current type; after a type change
            // those edits were already written, so this check finds nothing pending.
            if (!this.SaveConfirm(report_type, this.prev_print_data))
            {
                // キャンセルされた場合は選択を戻す
                this.is_cancel_print_select = true;
                // Restoring the text raises TextChanged again, and the flag swallows that call.
                this.comboBox書式.Text = this.prev_print_data;
                return;
            }
            this.prev_print_data = print_data;

            Read内容(report_type, print_data);
        }

        /// <summary>
        /// まだ入力された内容が保存されていない場合に、ユーザーに確認し、必要な場合は保存します
        /// </summary>
        /// <returns>処理を継続する場合はtrue、処理をキャンセルする場合はfalse</returns>
        private bool SaveConfirm(string? report_type, string print_data)
        {
            // Validate fails when a control's validation is cancelled; that is treated the same as
            // the user pressing Cancel.
            if (!Validate()) return false;
            Write内容(report_type, print_data);
            // HasChanges covers the whole data set, including changes kept in it after an earlier
            // prompt.
            if (!this.receptDataSet.HasChanges())
            {
                return true;
            }
            switch (RPPMessageBox.Show("データが変更されています。保存しますか?", "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    // Writes all pending PRINT changes to the database, including those for other
                    // types or formats.
                    this.pRINTTableAdapter.Update(this.receptDataSet.PRINT);
                    return true;
                case DialogResult.No:
                    // Constraints stay off while RejectChanges restores deleted rows and drops
                    // added ones, and are checked again once the table is back in its loaded
                    // state.
                    this.receptDataSet.EnforceConstraints = false;
                    this.receptDataSet.PRINT.RejectChanges();
                    this.receptDataSet.EnforceConstraints = true;
                    return true;
                case DialogResult.Cancel:
                default:
                    return false;
            }
        }

        private void Read内容(string? report_type, string print_data)
        {
            var list = new List<string>();
            foreach (var print_row in this.receptDataSet.PRINT.SelectByReportTypeAndPrintData(report_type, print_data))
            {
                // For example, spacing 12, font 9 and setting "%NAME" give "0012|9|%NAME".
                list.Add($"{print_row.SPACE_SIZE:0000}|{print_row.FONT_SIZE}|{print_row.PRINT_SETTING}");
            }
            this.textBox内容.Lines = list.ToArray();
            // Reset after Lines is assigned, because that assignment raises the content box's
            // TextChanged, which sets the flag.
            this.m_is内容Modified = false;
        }

        private void Write内容(string? report_type, string print_data)
        {
            // Unedited content is left alone, so loaded rows are not deleted and re-added for no
            // reason.
            if (!this.m_is内容Modified) return;

            foreach (var del_row in this.receptDataSet.PRINT.SelectByReportTypeAndPrintData(report_type, print_data))
            {
                del_row.Delete();
            }

            var seq = 1;
            foreach (var print_item in this.textBox内容.Lines)
            {
                // At most three parts, so "0012|9|A|B" gives setting "A|B". A line with fewer than
                // two bars, such as a blank one, is dropped.
                var splits = print_item.Split(new[] { '|' }, 3);
                if (splits.Length == 3)
                {
                    // A value that does not parse is stored as 0, for example "ab|9|X" gets
                    // spacing 0.
                    int.TryParse(splits[0], out var space_size);
                    int.TryParse(splits[1], out var font_size);
                    var line = splits[2];
                    // seq counts only the lines that were kept, so stored rows are numbered 1, 2,
                    // 3 and so on with no gaps.
                    this.receptDataSet.PRINT.AddPRINTRow(report_type, seq, space_size, font_size, line, print_data);
                    seq++;
                }
            }
            // The text is now in the data set: it is not written again under the next selection.
            this.m_is内容Modified = false;
        }

        private void textBox内容_TextChanged(object sender, EventArgs e)
        {
            // Also raised by changes made in code, which is why Read内容 clears the flag afterwards.
            this.m_is内容Modified = true;
        }

        private void 各印刷設定Form_FontChanged(object sender, EventArgs e)
        {
            // The content box has its own font set in the designer, so it gets a font at the
            // control's new size here.
            this.textBox内容.Font = Util.CreateFont(this.textBox内容.Font, this.Font.Size);
        }

        private System.ComponentModel.IContainer components = null;
        private ReceptDataSet receptDataSet;
        private RPPMAN.ReceptDataSetTableAdapters.PRINTTableAdapter pRINTTableAdapter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox種別;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox書式;
        private System.Windows.Forms.TextBox textBox内容;
        private System.Windows.Forms.TextBox textBox凡例;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The type box is a drop-down list that allows only listed types, while the format box
        /// accepts typed names so that new formats can be created.
        /// </summary>
        private void InitializeComponent()
        {
            this.receptDataSet = new ReceptDataSet();
            this.pRINTTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.PRINTTableAdapter();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox種別 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox書式 = new System.Windows.Forms.ComboBox();
            this.textBox内容 = new System.Windows.Forms.TextBox();
            this.textBox凡例 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // receptDataSet
            // 
            this.receptDataSet.DataSetName = "ReceptDataSet";
            this.receptDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // pRINTTableAdapter
            // 
            this.pRINTTableAdapter.ClearBeforeFill = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "種別:";
            // 
            // comboBox種別
            // 
            this.comboBox種別.DisplayMember = "Label";
            this.comboBox種別.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox種別.FormattingEnabled = true;
            this.comboBox種別.Location = new System.Drawing.Point(49, 12);
            this.comboBox種別.MaxDropDownItems = 20;
            this.comboBox種別.Name = "comboBox種別";
            this.comboBox種別.Size = new System.Drawing.Size(121, 20);
            this.comboBox種別.TabIndex = 1;
            this.comboBox種別.ValueMember = "Value";
            this.comboBox種別.SelectedValueChanged += new System.EventHandler(this.comboBox種別_SelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(203, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "書式:";
            // 
            // comboBox書式
            // 
            this.comboBox書式.FormattingEnabled = true;
            this.comboBox書式.Location = new System.Drawing.Point(240, 12);
            this.comboBox書式.Name = "comboBox書式";
            this.comboBox書式.Size = new System.Drawing.Size(189, 20);
            this.comboBox書式.TabIndex = 3;
            this.comboBox書式.TextChanged += new System.EventHandler(this.comboBox書式_TextChanged);
            // 
            // textBox内容
            // 
            this.textBox内容.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox内容.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBox内容.Location = new System.Drawing.Point(12, 38);
            this.textBox内容.Multiline = true;
            this.textBox内容.Name = "textBox内容";
            this.textBox内容.Size = new System.Drawing.Size(562, 472);
            this.textBox内容.TabIndex = 4;
            this.textBox内容.TextChanged += new System.EventHandler(this.textBox内容_TextChanged);
            // 
            // textBox凡例
            // 
            this.textBox凡例.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox凡例.Location = new System.Drawing.Point(580, 38);
            this.textBox凡例.Multiline = true;
            this.textBox凡例.Name = "textBox凡例";
            this.textBox凡例.ReadOnly = true;
            this.textBox凡例.Size = new System.Drawing.Size(224, 472);
            this.textBox凡例.TabIndex = 5;
            this.textBox凡例.Text = "凡例";
            // 
            // 各印刷設定画面
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox凡例);
            this.Controls.Add(this.textBox内容);
            this.Controls.Add(this.comboBox書式);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox種別);
            this.Controls.Add(this.label1);
            this.Name = "各印刷設定画面";
            this.Size = new System.Drawing.Size(807, 522);
            this.FontChanged += new System.EventHandler(this.各印刷設定Form_FontChanged);
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Each Value is the report type key stored in and looked up from PRINT rows, and each
        /// Label is the text shown in the type box.
        /// </summary>
        private static readonly C選択肢<string>[] 印刷種別選択肢 = new C選択肢<string>[]
        {
            new C選択肢<string>("LFC", "領収証書"),
            new C選択肢<string>("LFT", "調剤録書"),
            new C選択肢<string>("LFS", "指導文書"),
            new C選択肢<string>("LFI", "相互作用"),
            new C選択肢<string>("LFD", "薬剤情報"),
            new C選択肢<string>("LFB", "薬歴印刷"),
            new C選択肢<string>("LFH", "お薬手帳"),
            new C選択肢<string>("LRF", "手帳印刷"),
            new C選択肢<string>("LRM", "患者印刷"),
            new C選択肢<string>("LRN", "表紙印刷"),
            new C選択肢<string>("LFL", "分類印刷"),
            new C選択肢<string>("LFZ", "総括印刷"),
            new C選択肢<string>("LFF", "福祉印刷"),
            new C選択肢<string>("LFM", "母障印刷"),
            new C選択肢<string>("LFW", "乳幼印刷"),
            new C選択肢<string>("LFY", "訂正印刷"),
            new C選択肢<string>("LFG", "明細印刷"),
            new C選択肢<string>("一般名", "一般名報告書"),
            new C選択肢<string>("介護領収書", "介護領収書"),
        };
    }
}
