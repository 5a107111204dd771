/*
 * Edits the insurance and public-expense values of a reception with 患者編集Control, bound through a
 * BindingSource straight to the model, so each edit reaches the row as it is made. LoadFromModel
 * keeps a snapshot of the row's values. SaveToModel drops that snapshot. When the form closes
 * without OK and a snapshot is still held, the changed columns are put back from it. While the
 * child controls fail validation, FormClosing keeps the dialog open on OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 受付の保険・公費(受付時に患者から写した内容)を、患者編集と同じ画面で編集するダイアログ。
    /// 入力はそのまま受付に反映され、キャンセルで閉じると元に戻す。
    /// </summary>
    public class 保険公費編集Dialog : InputDialogBase<I受付>
    {
        private IContainer components;
        private 患者編集Control 患者編集Control1;
        private BindingSource 受付BindingSource;
        private Panel panel1;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// The reception being edited. It stays null until LoadFromModel runs, and FormClosed then
        /// does nothing.
        /// </summary>
        private I受付 m_受付;
        /// <summary>
        /// Values of the row taken before binding. Null means there is nothing to restore.
        /// </summary>
        private object[] m_元の値;

        public 保険公費編集Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        public override void LoadFromModel(I受付 model)
        {
            m_受付 = model;
            // The snapshot is taken before the control is bound, so it holds the values from
            // before any edit.
            m_元の値 = ((DataRow)model.DataRow).ItemArray;

            // The rates and limits shown are judged on the dispensing date. It must be set before
            // the source.
            患者編集Control1.基準日 = model.調剤日;
            受付BindingSource.DataSource = model;
            患者編集Control1.DataSource = 受付BindingSource;
            患者編集Control1.IsEdit = true;
        }

        public override void SaveToModel(I受付 model)
        {
            // The values are already in the reception through the bindings; they are kept.
            Logger.Assert(m_受付 == model);
            // With the snapshot null, FormClosed leaves the row as it is.
            m_元の値 = null;
        }

        private void 保険公費編集Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // The control has AutoValidate disabled, so its validation runs only on this call
                // when OK is pressed.
                if (!患者編集Control1.ValidateChildren())
                {
                    RPPMessageBox.Show("入力に問題があります。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling keeps the dialog open with the entered values still in the row.
                    e.Cancel = true;
                }
            }
        }

        private void 保険公費編集Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK || m_受付 == null || m_元の値 == null)
            {
                return;
            }

            // Cancel: only the columns that were changed are set back, so an untouched row keeps
            // its state.
            患者編集Control1.DataSource = null;
            var row = (DataRow)m_受付.DataRow;
            for (var i = 0; i < m_元の値.Length; i++)
            {
                // Example: a column edited from 1 to 2 is set back to 1. A column still at 1 is
                // not assigned at all.
                if (!Equals(row[i], m_元の値[i]))
                {
                    row[i] = m_元の値[i];
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.患者編集Control1 = new 患者編集Control();
            this.受付BindingSource = new BindingSource(this.components);
            this.panel1 = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((ISupportInitialize)(this.受付BindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 患者編集Control1
            // 
            this.患者編集Control1.AutoScroll = true;
            this.患者編集Control1.AutoValidate = AutoValidate.Disable;
            this.患者編集Control1.Dock = DockStyle.Fill;
            this.患者編集Control1.Location = new Point(0, 0);
            this.患者編集Control1.Name = "患者編集Control1";
            this.患者編集Control1.Size = new Size(784, 480);
            this.患者編集Control1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 480);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(784, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(616, 9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(697, 9);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 保険公費編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(784, 521);
            this.Controls.Add(this.患者編集Control1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "保険公費編集Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "保険・公費";
            this.FormClosing += new FormClosingEventHandler(this.保険公費編集Dialog_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.保険公費編集Dialog_FormClosed);
            ((ISupportInitialize)(this.受付BindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
