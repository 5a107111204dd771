namespace RPPMAN.Views.Input {
	partial class 後発医薬品を調剤しなかった理由Dialog {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.radioButton患者の意向 = new System.Windows.Forms.RadioButton();
			this.radioButton保険薬局の備蓄 = new System.Windows.Forms.RadioButton();
			this.radioButton後発医薬品なし = new System.Windows.Forms.RadioButton();
			this.radioButtonその他 = new System.Windows.Forms.RadioButton();
			this.textBoxその他内容 = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// radioButton患者の意向
			// 
			this.radioButton患者の意向.AutoSize = true;
			this.radioButton患者の意向.Location = new System.Drawing.Point(12, 12);
			this.radioButton患者の意向.Name = "radioButton患者の意向";
			this.radioButton患者の意向.Size = new System.Drawing.Size(81, 16);
			this.radioButton患者の意向.TabIndex = 0;
			this.radioButton患者の意向.TabStop = true;
			this.radioButton患者の意向.Text = "患者の意向";
			this.radioButton患者の意向.UseVisualStyleBackColor = true;
			this.radioButton患者の意向.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton保険薬局の備蓄
			// 
			this.radioButton保険薬局の備蓄.AutoSize = true;
			this.radioButton保険薬局の備蓄.Location = new System.Drawing.Point(12, 34);
			this.radioButton保険薬局の備蓄.Name = "radioButton保険薬局の備蓄";
			this.radioButton保険薬局の備蓄.Size = new System.Drawing.Size(105, 16);
			this.radioButton保険薬局の備蓄.TabIndex = 1;
			this.radioButton保険薬局の備蓄.TabStop = true;
			this.radioButton保険薬局の備蓄.Text = "保険薬局の備蓄";
			this.radioButton保険薬局の備蓄.UseVisualStyleBackColor = true;
			this.radioButton保険薬局の備蓄.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButton後発医薬品なし
			// 
			this.radioButton後発医薬品なし.AutoSize = true;
			this.radioButton後発医薬品なし.Location = new System.Drawing.Point(12, 56);
			this.radioButton後発医薬品なし.Name = "radioButton後発医薬品なし";
			this.radioButton後発医薬品なし.Size = new System.Drawing.Size(102, 16);
			this.radioButton後発医薬品なし.TabIndex = 2;
			this.radioButton後発医薬品なし.TabStop = true;
			this.radioButton後発医薬品なし.Text = "後発医薬品なし";
			this.radioButton後発医薬品なし.UseVisualStyleBackColor = true;
			this.radioButton後発医薬品なし.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonその他
			// 
			this.radioButtonその他.AutoSize = true;
			this.radioButtonその他.Location = new System.Drawing.Point(12, 78);
			this.radioButtonその他.Name = "radioButtonその他";
			this.radioButtonその他.Size = new System.Drawing.Size(56, 16);
			this.radioButtonその他.TabIndex = 3;
			this.radioButtonその他.TabStop = true;
			this.radioButtonその他.Text = "その他:";
			this.radioButtonその他.UseVisualStyleBackColor = true;
			this.radioButtonその他.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// textBoxその他内容
			// 
			this.textBoxその他内容.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxその他内容.Location = new System.Drawing.Point(74, 77);
			this.textBoxその他内容.MaxLength = 76;
			this.textBoxその他内容.Name = "textBoxその他内容";
			this.textBoxその他内容.Size = new System.Drawing.Size(412, 19);
			this.textBoxその他内容.TabIndex = 4;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(330, 112);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(411, 112);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// 後発医薬品を調剤しなかった理由Dialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(498, 147);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxその他内容);
			this.Controls.Add(this.radioButtonその他);
			this.Controls.Add(this.radioButton後発医薬品なし);
			this.Controls.Add(this.radioButton保険薬局の備蓄);
			this.Controls.Add(this.radioButton患者の意向);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "後発医薬品を調剤しなかった理由Dialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "後発医薬品を調剤しなかった理由";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.RadioButton radioButton患者の意向;
		private System.Windows.Forms.RadioButton radioButton保険薬局の備蓄;
		private System.Windows.Forms.RadioButton radioButton後発医薬品なし;
		private System.Windows.Forms.RadioButton radioButtonその他;
		private System.Windows.Forms.TextBox textBoxその他内容;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
