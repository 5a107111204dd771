/*
 * Edits a reception's dispensing date in a 和暦DateTimeControl: LoadFromModel copies the date in,
 * and SaveToModel copies it back. Saving an unchanged date does nothing, while a changed date also
 * calls 薬価更新 on the model. Because AutoValidate is disabled, the date is checked only when the
 * dialog closes with OK. A DateTime.MinValue date then shows an error and keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Controls;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 受付の調剤日を編集するダイアログ。
    /// </summary>
    public class 調剤日編集Dialog : InputDialogBase<I受付>
    {
        private IContainer components;
        private Label label1;
        private 和暦DateTimeControl 調剤日TextBox;
        private Button buttonOK;
        private Button buttonCancel;
        private ErrorProvider errorProvider1;

        public 調剤日編集Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        public override void LoadFromModel(I受付 model)
        {
            調剤日TextBox.Value = model.調剤日;
        }

        public override void SaveToModel(I受付 model)
        {
            if (model.調剤日 == 調剤日TextBox.Value)
            {
                // Returning early leaves drug prices untouched when the date is the same.
                return;
            }
            model.調剤日 = 調剤日TextBox.Value;
            // Drug prices follow the dispensing date.
            model.薬価更新();
        }

        private void 調剤日TextBox_Validating(object sender, CancelEventArgs e)
        {
            // A Value of DateTime.MinValue counts as no valid date entered.
            if (調剤日TextBox.Value == DateTime.MinValue)
            {
                errorProvider1.SetError(調剤日TextBox, "調剤日が正しく入力されていません。");
                e.Cancel = true;
            }
        }

        private void 調剤日TextBox_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(調剤日TextBox, "");
        }

        private void 調剤日編集Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only OK validates; Cancel closes as it is.
            if (DialogResult == DialogResult.OK)
            {
                // ValidateChildren runs the Validating handler above, and a false result cancels
                // the close so the date can be corrected.
                e.Cancel = !ValidateChildren();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider, so disposing it releases that too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.調剤日TextBox = new 和暦DateTimeControl();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "調剤日";
            // 
            // 調剤日TextBox
            // 
            this.調剤日TextBox.Location = new Point(71, 12);
            this.調剤日TextBox.Name = "調剤日TextBox";
            this.調剤日TextBox.Size = new Size(100, 19);
            this.調剤日TextBox.TabIndex = 1;
            this.調剤日TextBox.Validating += new CancelEventHandler(this.調剤日TextBox_Validating);
            this.調剤日TextBox.Validated += new EventHandler(this.調剤日TextBox_Validated);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(115, 45);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(196, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // 調剤日編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.Disable;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(283, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.調剤日TextBox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "調剤日編集Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "調剤日";
            this.FormClosing += new FormClosingEventHandler(this.調剤日編集Dialog_FormClosing);
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
