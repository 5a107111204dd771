/*
 * Edits the guidance text for one drug. LoadFromModel finds the existing record for the drug, or
 * creates one with patient code -1 and the drug's 薬効成分. It fills the seven text boxes and sets the
 * "この患者のみ" checkbox. SaveToModel writes the boxes back into that same record, with either the
 * patient code or -1, and then calls the static Save. LoadFromModel must run before SaveToModel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 薬品の指導文(薬効成分ごとの説明文)を編集するダイアログ。
    /// 「この患者のみ」では患者ごとの指導文に、そうでなければ全患者共通の指導文に保存する。
    /// </summary>
    public class 指導文編集Dialog : InputDialogBase<I医薬品>
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox 成分名TextBox;
        private TextBox お薬手帳TextBox;
        private TextBox 効きめTextBox;
        private TextBox ＳＳＥTextBox;
        private TextBox 副作用TextBox;
        private TextBox 相互作用TextBox;
        private TextBox 注意TextBox;
        private CheckBox この患者のみCheckBox;
        private Label label薬品名;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Set by LoadFromModel and written into by SaveToModel.
        /// </summary>
        private C指導文マスター m_指導文;
        private int m_patcod;

        public 指導文編集Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        public override void LoadFromModel(I医薬品 model)
        {
            label薬品名.Text = model.名称;
            m_patcod = C指導文マスター.GetPatcod(model);
            m_指導文 = C指導文マスター.From医薬品(model);
            if (m_指導文 == null)
            {
                // -1 is the code SaveToModel uses when the text is not limited to this patient.
                m_指導文 = new C指導文マスター(-1, model.薬価基準コード.薬効成分);
            }

            成分名TextBox.Text = m_指導文.成分名;
            お薬手帳TextBox.Text = m_指導文.お薬手帳;
            効きめTextBox.Text = m_指導文.効きめ;
            ＳＳＥTextBox.Text = m_指導文.ＳＳＥ;
            副作用TextBox.Text = m_指導文.副作用;
            相互作用TextBox.Text = m_指導文.相互作用;
            注意TextBox.Text = m_指導文.注意;
            // The checkbox can be used only when GetPatcod returns a non-negative code.
            この患者のみCheckBox.Enabled = m_patcod >= 0;
            // It starts checked only if the record already belongs to this patient. For example,
            // with m_patcod 12 and a record Patcod of -1, it is unchecked, so a save stays shared
            // unless the user ticks it.
            この患者のみCheckBox.Checked = m_patcod >= 0 && m_指導文.Patcod == m_patcod;
        }

        public override void SaveToModel(I医薬品 model)
        {
            var patcod = この患者のみCheckBox.Checked ? m_patcod : -1;
            m_指導文.SetValues(patcod, 成分名TextBox.Text, お薬手帳TextBox.Text, 効きめTextBox.Text, ＳＳＥTextBox.Text, 副作用TextBox.Text, 相互作用TextBox.Text, 注意TextBox.Text);
            // Save is called after SetValues so that the updated record is included.
            C指導文マスター.Save();
        }

        /// <summary>
        /// Multiline boxes take Enter as a new line and show a vertical scroll bar. In a
        /// single-line box, Enter presses the AcceptButton instead.
        /// </summary>
        private static TextBox CreateTextBox(string name, int tabIndex, bool multiline)
        {
            return new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = multiline,
                AcceptsReturn = multiline,
                Name = name,
                ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None,
                TabIndex = tabIndex,
            };
        }

        /// <summary>
        /// Table rows: row 0 holds the drug name, rows 1 to 7 hold a caption and box each (成分名
        /// fixed height, the other six sharing the rest), row 8 holds the checkbox and row 9 the
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label薬品名 = new Label();
            this.成分名TextBox = CreateTextBox("成分名TextBox", 1, false);
            this.お薬手帳TextBox = CreateTextBox("お薬手帳TextBox", 2, true);
            this.効きめTextBox = CreateTextBox("効きめTextBox", 3, true);
            this.ＳＳＥTextBox = CreateTextBox("ＳＳＥTextBox", 4, true);
            this.副作用TextBox = CreateTextBox("副作用TextBox", 5, true);
            this.相互作用TextBox = CreateTextBox("相互作用TextBox", 6, true);
            this.注意TextBox = CreateTextBox("注意TextBox", 7, true);
            this.この患者のみCheckBox = new CheckBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(6);
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            for (var i = 0; i < 6; i++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.6F));
            }
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            this.tableLayoutPanel1.Size = new Size(584, 461);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Controls.Add(this.label薬品名, 0, 0);
            this.tableLayoutPanel1.SetColumnSpan(this.label薬品名, 2);
            var captions = new[] { "成分名", "お薬手帳", "効きめ", "ＳＳＥ", "副作用", "相互作用", "注意" };
            var boxes = new[] { this.成分名TextBox, this.お薬手帳TextBox, this.効きめTextBox, this.ＳＳＥTextBox, this.副作用TextBox, this.相互作用TextBox, this.注意TextBox };
            for (var i = 0; i < boxes.Length; i++)
            {
                this.tableLayoutPanel1.Controls.Add(new Label { AutoSize = true, Text = captions[i], Margin = new Padding(3, 6, 3, 0) }, 0, i + 1);
                this.tableLayoutPanel1.Controls.Add(boxes[i], 1, i + 1);
            }
            this.tableLayoutPanel1.Controls.Add(this.この患者のみCheckBox, 1, 8);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(this.buttonCancel);
            buttons.Controls.Add(this.buttonOK);
            this.tableLayoutPanel1.Controls.Add(buttons, 0, 9);
            this.tableLayoutPanel1.SetColumnSpan(buttons, 2);
            // 
            // label薬品名
            // 
            this.label薬品名.AutoSize = true;
            this.label薬品名.Name = "label薬品名";
            this.label薬品名.TabIndex = 0;
            // 
            // この患者のみCheckBox
            // 
            this.この患者のみCheckBox.AutoSize = true;
            this.この患者のみCheckBox.Name = "この患者のみCheckBox";
            this.この患者のみCheckBox.TabIndex = 8;
            this.この患者のみCheckBox.Text = "この患者のみ";
            this.この患者のみCheckBox.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 指導文編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(584, 461);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.Name = "指導文編集Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "指導文";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
