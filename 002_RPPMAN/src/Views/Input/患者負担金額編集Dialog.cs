/*
 * Wraps a WPF editing control in a WinForms dialog with OK and Cancel buttons. The control is
 * created through a factory from the default Ioc container and is placed in an ElementHost.
 * Loading and saving the reception are passed straight to that control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using CommunityToolkit.Mvvm.DependencyInjection;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 患者負担金額(公費の月額上限・他の医療機関での負担額・手入力の負担金額)を編集するダイアログ。
    /// 編集する画面は WPF の 患者負担金額編集Control。
    /// </summary>
    public class 患者負担金額編集Dialog : InputDialogBase<I受付>
    {
        private ElementHost elementHost1;
        private Panel panel1;
        private Button buttonOK;
        private Button buttonCancel;

        private readonly 患者負担金額編集Control m_control;

        public 患者負担金額編集Dialog()
        {
            InitializeComponent();
            // The factory is called once, so each dialog gets its own control. This must follow
            // InitializeComponent, which creates elementHost1.
            m_control = Ioc.Default.GetService<Func<患者負担金額編集Control>>()();
            elementHost1.Child = m_control;
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        public override void LoadFromModel(I受付 model)
        {
            m_control.LoadFromModel(model);
        }

        public override void SaveToModel(I受付 model)
        {
            m_control.SaveToModel(model);
        }

        private void InitializeComponent()
        {
            this.elementHost1 = new ElementHost();
            this.panel1 = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(784, 420);
            this.elementHost1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 420);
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
            // 患者負担金額編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(784, 461);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "患者負担金額編集Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "患者負担金額";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
