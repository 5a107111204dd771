namespace RPPMAN.Views.Input
{
    partial class 製剤編集Dialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.listBox製剤種別 = new RPPMAN.Views.Controls.RPPListBox();
            this.listBox製剤詳細 = new RPPMAN.Views.Controls.RPPListBox();
            this.日数TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label一包化警告 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(546, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(546, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // listBox製剤種別
            // 
            this.listBox製剤種別.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox製剤種別.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox製剤種別.FormattingEnabled = true;
            this.listBox製剤種別.IntegralHeight = false;
            this.listBox製剤種別.ItemHeight = 20;
            this.listBox製剤種別.Items.AddRange(new object[] {
            "通常の製剤",
            "自家製剤",
            "計量混合調剤",
            "無菌製剤",
            "嚥下困難者用製剤"});
            this.listBox製剤種別.Location = new System.Drawing.Point(12, 12);
            this.listBox製剤種別.Name = "listBox製剤種別";
            this.listBox製剤種別.Size = new System.Drawing.Size(110, 188);
            this.listBox製剤種別.TabIndex = 0;
            this.listBox製剤種別.SelectedIndexChanged += new System.EventHandler(this.listBox製剤種別_SelectedIndexChanged);
            this.listBox製剤種別.Validating += new System.ComponentModel.CancelEventHandler(this.listBox製剤種別_Validating);
            this.listBox製剤種別.Validated += new System.EventHandler(this.listBox製剤種別_Validated);
            // 
            // listBox製剤詳細
            // 
            this.listBox製剤詳細.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox製剤詳細.DisplayMember = "Label";
            this.listBox製剤詳細.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox製剤詳細.FormattingEnabled = true;
            this.listBox製剤詳細.IntegralHeight = false;
            this.listBox製剤詳細.ItemHeight = 20;
            this.listBox製剤詳細.Items.AddRange(new object[] {
            "液剤",
            "散剤又は顆粒剤",
            "軟・硬膏剤",
            "液剤（特別乳幼児用製剤）",
            "散剤又は顆粒剤（特別乳幼児用製剤）",
            "軟・硬膏剤（特別乳幼児用製剤）"});
            this.listBox製剤詳細.Location = new System.Drawing.Point(128, 12);
            this.listBox製剤詳細.Name = "listBox製剤詳細";
            this.listBox製剤詳細.Size = new System.Drawing.Size(306, 188);
            this.listBox製剤詳細.TabIndex = 1;
            this.listBox製剤詳細.ValueMember = "Value";
            this.listBox製剤詳細.Validating += new System.ComponentModel.CancelEventHandler(this.listBox製剤詳細_Validating);
            this.listBox製剤詳細.Validated += new System.EventHandler(this.listBox製剤詳細_Validated);
            // 
            // 日数TextBox
            // 
            this.日数TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.日数TextBox.Enabled = false;
            this.日数TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.日数TextBox.Location = new System.Drawing.Point(440, 14);
            this.日数TextBox.Name = "日数TextBox";
            this.日数TextBox.Size = new System.Drawing.Size(48, 19);
            this.日数TextBox.TabIndex = 2;
            this.日数TextBox.Value = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(494, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "日分";
            // 
            // label一包化警告
            // 
            this.label一包化警告.AutoSize = true;
            this.label一包化警告.BackColor = System.Drawing.Color.White;
            this.label一包化警告.ForeColor = System.Drawing.Color.Red;
            this.label一包化警告.Location = new System.Drawing.Point(132, 17);
            this.label一包化警告.Name = "label一包化警告";
            this.label一包化警告.Size = new System.Drawing.Size(234, 12);
            this.label一包化警告.TabIndex = 6;
            this.label一包化警告.Text = "一包化と他の製剤加算は同時に算定できません";
            // 
            // 製剤編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(633, 212);
            this.Controls.Add(this.label一包化警告);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.日数TextBox);
            this.Controls.Add(this.listBox製剤詳細);
            this.Controls.Add(this.listBox製剤種別);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "製剤編集Dialog";
            this.Text = "製剤";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.調剤行編集Dialog_FormClosing);
            this.FontChanged += new System.EventHandler(this.調剤行編集Dialog_FontChanged);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private RPPMAN.Views.Controls.RPPListBox listBox製剤種別;
        private RPPMAN.Views.Controls.RPPListBox listBox製剤詳細;
        private RPPMAN.Views.Controls.IntTextBox 日数TextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label一包化警告;
    }
}
