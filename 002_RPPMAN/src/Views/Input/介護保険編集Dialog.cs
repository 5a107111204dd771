/*
 * WinForms dialog that maps four radio buttons in one group onto the 居宅療養管理指導 counts of an I受付.
 * LoadFromModel checks one button from the counts. SaveToModel writes 1 for the checked kind and 0
 * for the others, plus a general flag. The UIStyle made in the constructor lives as long as the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 受付の介護保険(居宅療養管理指導)を編集するダイアログ。
    /// 居宅療養管理指導の有無と、その区分(介護領収書の金額を決める)を選ぶ。
    /// </summary>
    public class 介護保険編集Dialog : InputDialogBase<I受付>
    {
        private GroupBox groupBox1;
        private RadioButton radioButtonなし;
        private RadioButton radioButton医師;
        private RadioButton radioButton薬局医療系員;
        private RadioButton radioButtonその他の者;
        private Button buttonOK;
        private Button buttonCancel;

        public 介護保険編集Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            // The style object is disposed together with the form.
            Disposed += (_, e) => uiStyle.Dispose();
        }

        public override void LoadFromModel(I受付 model)
        {
            // The same order as the care receipt reads them: the first kind counted wins.
            if (model.Get薬学管理料回数(薬学管理料Types.居宅療養管理指導_医師) > 0)
            {
                // Example: with counts 医師 0 and 薬局医療系員 2, the 薬局医療系員 button is checked. If both 医師
                // and その他の者 are above 0, only 医師 is shown.
                radioButton医師.Checked = true;
            }
            else if (model.Get薬学管理料回数(薬学管理料Types.居宅療養管理指導_薬局医療系員) > 0)
            {
                radioButton薬局医療系員.Checked = true;
            }
            else if (model.Get薬学管理料回数(薬学管理料Types.居宅療養管理指導_その他の者) > 0)
            {
                radioButtonその他の者.Checked = true;
            }
            else
            {
                // If all three kinds are 0, なし is checked, and saving it writes 0 to all four
                // counts.
                radioButtonなし.Checked = true;
            }
        }

        public override void SaveToModel(I受付 model)
        {
            // Every count is written as 0 or 1. A count of 2 that was loaded comes back as 1 after
            // OK.
            model.Set薬学管理料回数(薬学管理料Types.居宅療養管理指導_医師, radioButton医師.Checked ? 1 : 0);
            model.Set薬学管理料回数(薬学管理料Types.居宅療養管理指導_薬局医療系員, radioButton薬局医療系員.Checked ? 1 : 0);
            model.Set薬学管理料回数(薬学管理料Types.居宅療養管理指導_その他の者, radioButtonその他の者.Checked ? 1 : 0);
            // The flag the month's care receptions are found by.
            model.Set薬学管理料回数(薬学管理料Types.居宅療養管理指導, radioButtonなし.Checked ? 0 : 1);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.radioButtonなし = new RadioButton();
            this.radioButton医師 = new RadioButton();
            this.radioButton薬局医療系員 = new RadioButton();
            this.radioButtonその他の者 = new RadioButton();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonなし);
            this.groupBox1.Controls.Add(this.radioButton医師);
            this.groupBox1.Controls.Add(this.radioButton薬局医療系員);
            this.groupBox1.Controls.Add(this.radioButtonその他の者);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(200, 116);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "居宅療養管理指導";
            // 
            // radioButtonなし
            // 
            this.radioButtonなし.AutoSize = true;
            this.radioButtonなし.Location = new Point(12, 20);
            this.radioButtonなし.Name = "radioButtonなし";
            this.radioButtonなし.Size = new Size(42, 16);
            this.radioButtonなし.TabIndex = 0;
            this.radioButtonなし.TabStop = true;
            this.radioButtonなし.Text = "なし";
            this.radioButtonなし.UseVisualStyleBackColor = true;
            // 
            // radioButton医師
            // 
            this.radioButton医師.AutoSize = true;
            this.radioButton医師.Location = new Point(12, 42);
            this.radioButton医師.Name = "radioButton医師";
            this.radioButton医師.Size = new Size(47, 16);
            this.radioButton医師.TabIndex = 1;
            this.radioButton医師.Text = "医師";
            this.radioButton医師.UseVisualStyleBackColor = true;
            // 
            // radioButton薬局医療系員
            // 
            this.radioButton薬局医療系員.AutoSize = true;
            this.radioButton薬局医療系員.Location = new Point(12, 64);
            this.radioButton薬局医療系員.Name = "radioButton薬局医療系員";
            this.radioButton薬局医療系員.Size = new Size(95, 16);
            this.radioButton薬局医療系員.TabIndex = 2;
            this.radioButton薬局医療系員.Text = "薬局医療系員";
            this.radioButton薬局医療系員.UseVisualStyleBackColor = true;
            // 
            // radioButtonその他の者
            // 
            this.radioButtonその他の者.AutoSize = true;
            this.radioButtonその他の者.Location = new Point(12, 86);
            this.radioButtonその他の者.Name = "radioButtonその他の者";
            this.radioButtonその他の者.Size = new Size(83, 16);
            this.radioButtonその他の者.TabIndex = 3;
            this.radioButtonその他の者.Text = "その他の者";
            this.radioButtonその他の者.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(56, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(137, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 介護保険編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(224, 175);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "介護保険編集Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "介護保険";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
