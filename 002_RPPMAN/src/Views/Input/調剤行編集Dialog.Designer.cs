namespace RPPMAN.Views.Input
{
    partial class 調剤行編集Dialog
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.剤形ListBox = new RPPMAN.Views.Controls.RPPListBox();
            this.剤形BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.receptDataSet = new RPPMAN.ReceptDataSet();
            this.服用回数ListBox = new RPPMAN.Views.Controls.RPPListBox();
            this.服用回数BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.服用時期ListBox = new RPPMAN.Views.Controls.RPPListBox();
            this.使用時期BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.数量単位Label = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.数量TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.用法TextBox = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.checkBox公費1適用外 = new System.Windows.Forms.CheckBox();
            this.checkBox公費2適用外 = new System.Windows.Forms.CheckBox();
            this.checkBox公費3適用外 = new System.Windows.Forms.CheckBox();
            this.checkBox公費4適用外 = new System.Windows.Forms.CheckBox();
            this.使用方法ListBox = new RPPMAN.Views.Controls.RPPListBox();
            this.使用方法BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.印刷用メモTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.管理用メモTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.zAIMASTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.ZAIMASTableAdapter();
            this.剤判定ComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label全体日数 = new System.Windows.Forms.Label();
            this.全体日数TextBox = new RPPMAN.Views.Controls.IntTextBox();
            this.label今回日数 = new System.Windows.Forms.Label();
            this.全体数量単位Label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.剤形BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.服用回数BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.使用時期BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.使用方法BindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // 剤形ListBox
            // 
            this.剤形ListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.剤形ListBox.DataSource = this.剤形BindingSource;
            this.剤形ListBox.DisplayMember = "zaikei";
            this.剤形ListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.剤形ListBox.FormattingEnabled = true;
            this.剤形ListBox.IntegralHeight = false;
            this.剤形ListBox.ItemHeight = 20;
            this.剤形ListBox.Location = new System.Drawing.Point(12, 12);
            this.剤形ListBox.Name = "剤形ListBox";
            this.剤形ListBox.Size = new System.Drawing.Size(58, 244);
            this.剤形ListBox.TabIndex = 0;
            this.剤形ListBox.ValueMember = "bun_3";
            this.剤形ListBox.Validating += new System.ComponentModel.CancelEventHandler(this.剤形ListBox_Validating);
            this.剤形ListBox.Validated += new System.EventHandler(this.剤形ListBox_Validated);
            // 
            // 剤形BindingSource
            // 
            this.剤形BindingSource.DataMember = "ZAIMAS";
            this.剤形BindingSource.DataSource = this.receptDataSet;
            this.剤形BindingSource.Filter = "bun_1 = 1 and bun_3 <> '-1'";
            this.剤形BindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.剤形BindingSource_DataError);
            this.剤形BindingSource.CurrentChanged += new System.EventHandler(this.剤形BindingSource_CurrentChanged);
            // 
            // receptDataSet
            // 
            this.receptDataSet.DataSetName = "ReceptDataSet";
            this.receptDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // 服用回数ListBox
            // 
            this.服用回数ListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.服用回数ListBox.DataSource = this.服用回数BindingSource;
            this.服用回数ListBox.DisplayMember = "zaikei";
            this.服用回数ListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.服用回数ListBox.Enabled = false;
            this.服用回数ListBox.FormattingEnabled = true;
            this.服用回数ListBox.IntegralHeight = false;
            this.服用回数ListBox.ItemHeight = 20;
            this.服用回数ListBox.Location = new System.Drawing.Point(76, 12);
            this.服用回数ListBox.Name = "服用回数ListBox";
            this.服用回数ListBox.Size = new System.Drawing.Size(94, 244);
            this.服用回数ListBox.TabIndex = 1;
            this.服用回数ListBox.ValueMember = "bun_3";
            this.服用回数ListBox.Validating += new System.ComponentModel.CancelEventHandler(this.服用回数ListBox_Validating);
            this.服用回数ListBox.Validated += new System.EventHandler(this.服用回数ListBox_Validated);
            // 
            // 服用回数BindingSource
            // 
            this.服用回数BindingSource.DataMember = "ZAIMAS";
            this.服用回数BindingSource.DataSource = this.receptDataSet;
            this.服用回数BindingSource.Filter = "1 = 0";
            this.服用回数BindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.服用回数BindingSource_DataError);
            this.服用回数BindingSource.CurrentChanged += new System.EventHandler(this.服用回数BindingSource_CurrentChanged);
            this.服用回数BindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.服用回数BindingSource_ListChanged);
            // 
            // 服用時期ListBox
            // 
            this.服用時期ListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.服用時期ListBox.DataSource = this.使用時期BindingSource;
            this.服用時期ListBox.DisplayMember = "zaikei";
            this.服用時期ListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.服用時期ListBox.Enabled = false;
            this.服用時期ListBox.FormattingEnabled = true;
            this.服用時期ListBox.IntegralHeight = false;
            this.服用時期ListBox.ItemHeight = 20;
            this.服用時期ListBox.Location = new System.Drawing.Point(176, 12);
            this.服用時期ListBox.Name = "服用時期ListBox";
            this.服用時期ListBox.Size = new System.Drawing.Size(108, 244);
            this.服用時期ListBox.TabIndex = 2;
            this.服用時期ListBox.ValueMember = "bun_3";
            this.服用時期ListBox.Validating += new System.ComponentModel.CancelEventHandler(this.服用時期ListBox_Validating);
            this.服用時期ListBox.Validated += new System.EventHandler(this.服用時期ListBox_Validated);
            // 
            // 使用時期BindingSource
            // 
            this.使用時期BindingSource.DataMember = "ZAIMAS";
            this.使用時期BindingSource.DataSource = this.receptDataSet;
            this.使用時期BindingSource.Filter = "1 = 0";
            this.使用時期BindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.使用時期BindingSource_DataError);
            this.使用時期BindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.使用時期BindingSource_ListChanged);
            // 
            // 数量単位Label
            // 
            this.数量単位Label.AutoSize = true;
            this.数量単位Label.Location = new System.Drawing.Point(489, 15);
            this.数量単位Label.Name = "数量単位Label";
            this.数量単位Label.Size = new System.Drawing.Size(29, 12);
            this.数量単位Label.TabIndex = 8;
            this.数量単位Label.Text = "日分";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(533, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 19;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(533, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 20;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 数量TextBox
            // 
            this.数量TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.数量TextBox.Location = new System.Drawing.Point(435, 12);
            this.数量TextBox.MaxLength = 3;
            this.数量TextBox.Name = "数量TextBox";
            this.数量TextBox.Size = new System.Drawing.Size(48, 19);
            this.数量TextBox.TabIndex = 7;
            this.数量TextBox.Value = 0;
            this.数量TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.数量TextBox_Validating);
            this.数量TextBox.Validated += new System.EventHandler(this.数量TextBox_Validated);
            // 
            // 用法TextBox
            // 
            this.用法TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.用法TextBox.Enabled = false;
            this.用法TextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.用法TextBox.Location = new System.Drawing.Point(176, 264);
            this.用法TextBox.MaxLength = 28;
            this.用法TextBox.Name = "用法TextBox";
            this.用法TextBox.Size = new System.Drawing.Size(216, 19);
            this.用法TextBox.TabIndex = 5;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // checkBox公費1適用外
            // 
            this.checkBox公費1適用外.AutoSize = true;
            this.checkBox公費1適用外.Location = new System.Drawing.Point(400, 62);
            this.checkBox公費1適用外.Name = "checkBox公費1適用外";
            this.checkBox公費1適用外.Size = new System.Drawing.Size(90, 16);
            this.checkBox公費1適用外.TabIndex = 12;
            this.checkBox公費1適用外.Text = "公費1適用外";
            this.checkBox公費1適用外.UseVisualStyleBackColor = true;
            // 
            // checkBox公費2適用外
            // 
            this.checkBox公費2適用外.AutoSize = true;
            this.checkBox公費2適用外.Location = new System.Drawing.Point(400, 84);
            this.checkBox公費2適用外.Name = "checkBox公費2適用外";
            this.checkBox公費2適用外.Size = new System.Drawing.Size(90, 16);
            this.checkBox公費2適用外.TabIndex = 13;
            this.checkBox公費2適用外.Text = "公費2適用外";
            this.checkBox公費2適用外.UseVisualStyleBackColor = true;
            // 
            // checkBox公費3適用外
            // 
            this.checkBox公費3適用外.AutoSize = true;
            this.checkBox公費3適用外.Location = new System.Drawing.Point(400, 106);
            this.checkBox公費3適用外.Name = "checkBox公費3適用外";
            this.checkBox公費3適用外.Size = new System.Drawing.Size(90, 16);
            this.checkBox公費3適用外.TabIndex = 14;
            this.checkBox公費3適用外.Text = "公費3適用外";
            this.checkBox公費3適用外.UseVisualStyleBackColor = true;
            // 
            // checkBox公費4適用外
            // 
            this.checkBox公費4適用外.AutoSize = true;
            this.checkBox公費4適用外.Location = new System.Drawing.Point(400, 128);
            this.checkBox公費4適用外.Name = "checkBox公費4適用外";
            this.checkBox公費4適用外.Size = new System.Drawing.Size(90, 16);
            this.checkBox公費4適用外.TabIndex = 15;
            this.checkBox公費4適用外.Text = "公費4適用外";
            this.checkBox公費4適用外.UseVisualStyleBackColor = true;
            // 
            // 使用方法ListBox
            // 
            this.使用方法ListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.使用方法ListBox.DataSource = this.使用方法BindingSource;
            this.使用方法ListBox.DisplayMember = "zaikei";
            this.使用方法ListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.使用方法ListBox.Enabled = false;
            this.使用方法ListBox.FormattingEnabled = true;
            this.使用方法ListBox.IntegralHeight = false;
            this.使用方法ListBox.ItemHeight = 20;
            this.使用方法ListBox.Location = new System.Drawing.Point(290, 12);
            this.使用方法ListBox.Name = "使用方法ListBox";
            this.使用方法ListBox.Size = new System.Drawing.Size(102, 244);
            this.使用方法ListBox.TabIndex = 3;
            this.使用方法ListBox.ValueMember = "bun_3";
            this.使用方法ListBox.Validating += new System.ComponentModel.CancelEventHandler(this.使用方法ListBox_Validating);
            this.使用方法ListBox.Validated += new System.EventHandler(this.使用方法ListBox_Validated);
            // 
            // 使用方法BindingSource
            // 
            this.使用方法BindingSource.DataMember = "ZAIMAS";
            this.使用方法BindingSource.DataSource = this.receptDataSet;
            this.使用方法BindingSource.Filter = "1 = 0";
            this.使用方法BindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.使用方法BindingSource_DataError);
            this.使用方法BindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.使用方法BindingSource_ListChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(108, 267);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "その他用法:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.印刷用メモTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.管理用メモTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(19, 317);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(449, 91);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "メモ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(55, 59);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(244, 24);
            this.label4.TabIndex = 5;
            this.label4.Text = "印刷用メモは電子レセプトにも出力されます。\r\n(調剤報酬明細書のコメント印字と同じ扱いのため)";
            // 
            // 印刷用メモTextBox
            // 
            this.印刷用メモTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.印刷用メモTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.印刷用メモTextBox.Location = new System.Drawing.Point(57, 37);
            this.印刷用メモTextBox.MaxLength = 38;
            this.印刷用メモTextBox.Name = "印刷用メモTextBox";
            this.印刷用メモTextBox.Size = new System.Drawing.Size(369, 19);
            this.印刷用メモTextBox.TabIndex = 4;
            this.印刷用メモTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.印刷用メモTextBox_Validating);
            this.印刷用メモTextBox.Validated += new System.EventHandler(this.印刷用メモTextBox_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "印刷用:";
            // 
            // 管理用メモTextBox
            // 
            this.管理用メモTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.管理用メモTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.管理用メモTextBox.Location = new System.Drawing.Point(57, 12);
            this.管理用メモTextBox.MaxLength = 38;
            this.管理用メモTextBox.Name = "管理用メモTextBox";
            this.管理用メモTextBox.Size = new System.Drawing.Size(369, 19);
            this.管理用メモTextBox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "管理用:";
            // 
            // zAIMASTableAdapter
            // 
            this.zAIMASTableAdapter.ClearBeforeFill = true;
            // 
            // 剤判定ComboBox
            // 
            this.剤判定ComboBox.DisplayMember = "Label";
            this.剤判定ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.剤判定ComboBox.FormattingEnabled = true;
            this.剤判定ComboBox.Location = new System.Drawing.Point(76, 291);
            this.剤判定ComboBox.Name = "剤判定ComboBox";
            this.剤判定ComboBox.Size = new System.Drawing.Size(316, 20);
            this.剤判定ComboBox.TabIndex = 17;
            this.剤判定ComboBox.ValueMember = "Value";
            this.剤判定ComboBox.SelectedValueChanged += new System.EventHandler(this.剤判定ComboBox_SelectedValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(27, 294);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "剤判定:";
            // 
            // label全体日数
            // 
            this.label全体日数.AutoSize = true;
            this.label全体日数.Location = new System.Drawing.Point(398, 40);
            this.label全体日数.Name = "label全体日数";
            this.label全体日数.Size = new System.Drawing.Size(31, 12);
            this.label全体日数.TabIndex = 9;
            this.label全体日数.Text = "全体:";
            // 
            // 全体日数TextBox
            // 
            this.全体日数TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.全体日数TextBox.Location = new System.Drawing.Point(435, 37);
            this.全体日数TextBox.Name = "全体日数TextBox";
            this.全体日数TextBox.Size = new System.Drawing.Size(48, 19);
            this.全体日数TextBox.TabIndex = 10;
            this.全体日数TextBox.Value = 0;
            this.全体日数TextBox.Validating += new System.ComponentModel.CancelEventHandler(this.全体日数TextBox_Validating);
            this.全体日数TextBox.Validated += new System.EventHandler(this.全体日数TextBox_Validated);
            // 
            // label今回日数
            // 
            this.label今回日数.AutoSize = true;
            this.label今回日数.Location = new System.Drawing.Point(398, 15);
            this.label今回日数.Name = "label今回日数";
            this.label今回日数.Size = new System.Drawing.Size(31, 12);
            this.label今回日数.TabIndex = 6;
            this.label今回日数.Text = "今回:";
            // 
            // 全体数量単位Label
            // 
            this.全体数量単位Label.AutoSize = true;
            this.全体数量単位Label.Location = new System.Drawing.Point(489, 40);
            this.全体数量単位Label.Name = "全体数量単位Label";
            this.全体数量単位Label.Size = new System.Drawing.Size(29, 12);
            this.全体数量単位Label.TabIndex = 11;
            this.全体数量単位Label.Text = "日分";
            // 
            // 調剤行編集Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(620, 420);
            this.Controls.Add(this.全体数量単位Label);
            this.Controls.Add(this.label今回日数);
            this.Controls.Add(this.全体日数TextBox);
            this.Controls.Add(this.label全体日数);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.剤判定ComboBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.使用方法ListBox);
            this.Controls.Add(this.checkBox公費4適用外);
            this.Controls.Add(this.checkBox公費3適用外);
            this.Controls.Add(this.checkBox公費2適用外);
            this.Controls.Add(this.checkBox公費1適用外);
            this.Controls.Add(this.用法TextBox);
            this.Controls.Add(this.数量TextBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.数量単位Label);
            this.Controls.Add(this.服用時期ListBox);
            this.Controls.Add(this.服用回数ListBox);
            this.Controls.Add(this.剤形ListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "調剤行編集Dialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.調剤行編集Dialog_FormClosing);
            this.FontChanged += new System.EventHandler(this.調剤行編集Dialog_FontChanged);
            ((System.ComponentModel.ISupportInitialize)(this.剤形BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.服用回数BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.使用時期BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.使用方法BindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private RPPMAN.Views.Controls.RPPListBox 剤形ListBox;
        private RPPMAN.Views.Controls.RPPListBox 服用回数ListBox;
        private RPPMAN.Views.Controls.RPPListBox 服用時期ListBox;
        private System.Windows.Forms.Label 数量単位Label;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private RPPMAN.Views.Controls.IntTextBox 数量TextBox;
        private System.Windows.Forms.TextBox 用法TextBox;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox checkBox公費1適用外;
        private System.Windows.Forms.CheckBox checkBox公費4適用外;
        private System.Windows.Forms.CheckBox checkBox公費3適用外;
        private System.Windows.Forms.CheckBox checkBox公費2適用外;
        private RPPMAN.Views.Controls.RPPListBox 使用方法ListBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox 管理用メモTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox 印刷用メモTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private RPPMAN.ReceptDataSet receptDataSet;
        private System.Windows.Forms.BindingSource 剤形BindingSource;
        private RPPMAN.ReceptDataSetTableAdapters.ZAIMASTableAdapter zAIMASTableAdapter;
        private System.Windows.Forms.BindingSource 服用回数BindingSource;
        private System.Windows.Forms.BindingSource 使用時期BindingSource;
        private System.Windows.Forms.BindingSource 使用方法BindingSource;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox 剤判定ComboBox;
        private RPPMAN.Views.Controls.IntTextBox 全体日数TextBox;
        private System.Windows.Forms.Label label全体日数;
        private System.Windows.Forms.Label label今回日数;
        private System.Windows.Forms.Label 全体数量単位Label;
    }
}
