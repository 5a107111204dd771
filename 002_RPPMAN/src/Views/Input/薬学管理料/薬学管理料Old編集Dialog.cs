/*
 * Hosts one 薬学管理料Control beside a right-docked OK/Cancel panel and passes an I受付 model through to
 * it. LoadFromModel must run before SaveToModel, because the save writes into the model stored at
 * load. When first shown, a dialog wider than the screen's working area is refitted to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CommunityToolkit.Mvvm.DependencyInjection;

using RPPMAN.Views.Controls;

namespace RPPMAN.Views.Input.薬学管理料
{
    // ReSharper disable once InconsistentNaming
    public class 薬学管理料Old編集Dialog : InputDialogBase<ModelInterfaces.I受付>
    {
        /// <summary>
        /// Null until LoadFromModel runs; SaveToModel asserts against it and writes into it.
        /// </summary>
        private ModelInterfaces.I受付 m_受付;

        private IContainer components;
        private 薬学管理料Control 薬学管理料Control1;
        private Button buttonOK;
        private Button buttonCancel;
        private Panel panel1;

        public 薬学管理料Old編集Dialog()
        {
            InitializeComponent();
        }

        public override void LoadFromModel(ModelInterfaces.I受付 model)
        {
            // The loaded instance is kept so SaveToModel writes back into the same object.
            m_受付 = model;
            薬学管理料Control1.LoadFromModel(m_受付);
        }

        public override void SaveToModel(ModelInterfaces.I受付 model)
        {
            // Callers must pass the same model given to LoadFromModel, because the save goes into
            // the stored instance.
            Logger.Assert(m_受付 == model);
            薬学管理料Control1.SaveToModel(m_受付);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // If the auto-sized dialog is wider than the working area, switch off AutoSize and
            // span the working area's full width from its left edge. Height grows by one
            // horizontal scrollbar so the scrollbar does not hide content.
            if (System.Windows.Forms.Screen.GetWorkingArea(this).Width < Width)
            {
                // Height and Top are captured before AutoSize changes, so the vertical position
                // and height stay as they were.
                int heihgt = Height;
                int top = Top;
                AutoSize = false;
                Location = new Point(System.Windows.Forms.Screen.GetWorkingArea(this).Left, top);
                // Example: with a 1920-wide working area and a 2100-wide dialog 208 high, the
                // result is 1920 wide and 208 plus the system scrollbar height, such as 225 when
                // that height is 17.
                Size = new Size(System.Windows.Forms.Screen.GetWorkingArea(this).Width, heihgt + System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight);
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

        /// <summary>
        /// OK and Cancel set DialogResult and serve as AcceptButton and CancelButton, so Enter or
        /// Esc closes the dialog with that result. The edit control fills the space beside the
        /// button panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.薬学管理料Control1 = new 薬学管理料Control();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(12, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(12, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 薬学管理料Control1
            // 
            this.薬学管理料Control1.AutoSize = true;
            this.薬学管理料Control1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.薬学管理料Control1.Dock = DockStyle.Fill;
            this.薬学管理料Control1.Location = new Point(0, 0);
            this.薬学管理料Control1.Name = "薬学管理料Control1";
            this.薬学管理料Control1.Padding = new Padding(12);
            this.薬学管理料Control1.Size = new Size(288, 208);
            this.薬学管理料Control1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Location = new Point(288, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(9);
            this.panel1.Size = new Size(99, 208);
            this.panel1.TabIndex = 3;
            // 
            // 薬学管理料Old編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(387, 208);
            this.Controls.Add(this.薬学管理料Control1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "薬学管理料編集Dialog";
            this.Text = "薬学管理料";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
