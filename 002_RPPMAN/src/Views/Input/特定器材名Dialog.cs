/*
 * Asks for the name, unit and optional image path of a special material. The caller sets and reads
 * these through three properties, which trim the text. The name is required. Because automatic
 * validation is disabled, the check runs only when the dialog closes with OK, and Cancel closes
 * without checking. The browse button fills the image path from a file dialog that opens at the
 * current path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 特定器材を選んだとき、薬品サブに登録する名称・単位・画像を入力するダイアログ。
    /// </summary>
    public class 特定器材名Dialog : Form
    {
        /// <summary>
        /// Owns errorProvider1 and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox 名称TextBox;
        private TextBox 単位TextBox;
        private TextBox 画像TextBox;
        private Button button参照;
        private Button buttonOK;
        private Button buttonCancel;
        private ErrorProvider errorProvider1;

        public 特定器材名Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) => uiStyle.Dispose();
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string YakName
        {
            // Trimmed, so a name of only spaces reads as "" and fails validation.
            get { return 名称TextBox.Text.Trim(); }
            set { 名称TextBox.Text = value; }
        }

        /// <summary>
        /// 単位
        /// </summary>
        public string YakUnit
        {
            get { return 単位TextBox.Text.Trim(); }
            set { 単位TextBox.Text = value; }
        }

        /// <summary>
        /// 画像ファイルのパス。なければ null。
        /// </summary>
        public string ImagePath
        {
            // Blank or whitespace text reads as null, and setting null writes "".
            get { return string.IsNullOrWhiteSpace(画像TextBox.Text) ? null : 画像TextBox.Text.Trim(); }
            set { 画像TextBox.Text = value ?? ""; }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A key that Util.ProcessCmdKey handles goes no further; any other key falls through
            // to the default handling.
            if (Util.ProcessCmdKey(this, ref msg, keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void button参照_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "画像ファイル|*.jpg;*.jpeg;*.png;*.bmp;*.gif|すべてのファイル|*.*";
                // The file dialog opens at the current path, or with no file name when there is
                // none.
                dialog.FileName = ImagePath ?? "";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ImagePath = dialog.FileName;
                }
            }
        }

        private void 名称TextBox_Validating(object sender, CancelEventArgs e)
        {
            if (YakName == "")
            {
                errorProvider1.SetError(名称TextBox, "名称が入力されていません。");
                // Cancelling the event makes ValidateChildren return false, which keeps the form
                // open.
                e.Cancel = true;
            }
        }

        private void 名称TextBox_Validated(object sender, EventArgs e)
        {
            // Clears the error once the name is valid again.
            errorProvider1.SetError(名称TextBox, "");
        }

        private void 特定器材名Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clicking OK has already set DialogResult to OK. Only that path is validated, so
            // Cancel always closes.
            if (DialogResult == DialogResult.OK)
            {
                // ValidateChildren still runs the Validating handlers even though AutoValidate is
                // Disable.
                e.Cancel = !ValidateChildren();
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.名称TextBox = new TextBox();
            this.単位TextBox = new TextBox();
            this.画像TextBox = new TextBox();
            this.button参照 = new Button();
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
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称";
            // 
            // 名称TextBox
            // 
            this.名称TextBox.Location = new Point(60, 12);
            this.名称TextBox.Name = "名称TextBox";
            this.名称TextBox.Size = new Size(320, 19);
            this.名称TextBox.TabIndex = 1;
            this.名称TextBox.Validating += new CancelEventHandler(this.名称TextBox_Validating);
            this.名称TextBox.Validated += new EventHandler(this.名称TextBox_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "単位";
            // 
            // 単位TextBox
            // 
            this.単位TextBox.Location = new Point(60, 37);
            this.単位TextBox.Name = "単位TextBox";
            this.単位TextBox.Size = new Size(80, 19);
            this.単位TextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 65);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "画像";
            // 
            // 画像TextBox
            // 
            this.画像TextBox.Location = new Point(60, 62);
            this.画像TextBox.Name = "画像TextBox";
            this.画像TextBox.Size = new Size(260, 19);
            this.画像TextBox.TabIndex = 5;
            // 
            // button参照
            // 
            this.button参照.Location = new Point(326, 60);
            this.button参照.Name = "button参照";
            this.button参照.Size = new Size(54, 23);
            this.button参照.TabIndex = 6;
            this.button参照.Text = "参照...";
            this.button参照.UseVisualStyleBackColor = true;
            this.button参照.Click += new EventHandler(this.button参照_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(224, 95);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(305, 95);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // 特定器材名Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.Disable;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(392, 130);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.名称TextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.単位TextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.画像TextBox);
            this.Controls.Add(this.button参照);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "特定器材名Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "特定器材名";
            this.FormClosing += new FormClosingEventHandler(this.特定器材名Dialog_FormClosing);
            ((ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
