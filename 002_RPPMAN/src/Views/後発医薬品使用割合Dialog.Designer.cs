namespace RPPMAN.Views
{
    partial class 後発医薬品使用割合Dialog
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.環境設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.医薬品規格設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox期間設定 = new System.Windows.Forms.GroupBox();
            this.dateTimePicker終了日 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker開始日 = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox結果 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox総医薬品使用数量 = new System.Windows.Forms.TextBox();
            this.textBox開始日 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox終了日 = new System.Windows.Forms.TextBox();
            this.textBox対象医薬品使用数量 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox後発品使用数量 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox対象割合 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox使用割合 = new System.Windows.Forms.TextBox();
            this.textBox手帳あり割合 = new System.Windows.Forms.TextBox();
            this.textBox手帳あり受付回数 = new System.Windows.Forms.TextBox();
            this.textBox対象受付回数 = new System.Windows.Forms.TextBox();
            this.label臨時 = new System.Windows.Forms.Label();
            this.groupBox代替目標数量 = new System.Windows.Forms.GroupBox();
            this.textBox対象割合目標 = new System.Windows.Forms.TextBox();
            this.label対象割合 = new System.Windows.Forms.Label();
            this.textBox後発3目標 = new System.Windows.Forms.TextBox();
            this.textBox後発2目標 = new System.Windows.Forms.TextBox();
            this.textBox後発1目標 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label後発3 = new System.Windows.Forms.Label();
            this.label後発2 = new System.Windows.Forms.Label();
            this.label後発1 = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCalc = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.groupBox期間設定.SuspendLayout();
            this.groupBox結果.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox代替目標数量.SuspendLayout();
            this.SuspendLayout();
            // 
            // label9
            // 
            label9.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(79, 206);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(73, 12);
            label9.TabIndex = 14;
            label9.Text = "手帳あり割合:";
            // 
            // label11
            // 
            label11.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(55, 231);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(97, 12);
            label11.TabIndex = 16;
            label11.Text = "手帳あり受付回数:";
            // 
            // label12
            // 
            label12.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(73, 256);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(79, 12);
            label12.TabIndex = 18;
            label12.Text = "対象受付回数:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.環境設定ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(690, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 環境設定ToolStripMenuItem
            // 
            this.環境設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.医薬品規格設定ToolStripMenuItem});
            this.環境設定ToolStripMenuItem.Name = "環境設定ToolStripMenuItem";
            this.環境設定ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.環境設定ToolStripMenuItem.Text = "環境設定";
            // 
            // 医薬品規格設定ToolStripMenuItem
            // 
            this.医薬品規格設定ToolStripMenuItem.Name = "医薬品規格設定ToolStripMenuItem";
            this.医薬品規格設定ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.医薬品規格設定ToolStripMenuItem.Text = "医薬品規格設定";
            this.医薬品規格設定ToolStripMenuItem.Click += new System.EventHandler(this.医薬品規格設定ToolStripMenuItem_Click);
            // 
            // groupBox期間設定
            // 
            this.groupBox期間設定.AutoSize = true;
            this.groupBox期間設定.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox期間設定.Controls.Add(this.dateTimePicker終了日);
            this.groupBox期間設定.Controls.Add(this.dateTimePicker開始日);
            this.groupBox期間設定.Controls.Add(this.label2);
            this.groupBox期間設定.Controls.Add(this.label1);
            this.groupBox期間設定.Location = new System.Drawing.Point(12, 27);
            this.groupBox期間設定.Name = "groupBox期間設定";
            this.groupBox期間設定.Size = new System.Drawing.Size(180, 80);
            this.groupBox期間設定.TabIndex = 1;
            this.groupBox期間設定.TabStop = false;
            this.groupBox期間設定.Text = "期間設定";
            // 
            // dateTimePicker終了日
            // 
            this.dateTimePicker終了日.Location = new System.Drawing.Point(53, 43);
            this.dateTimePicker終了日.MinDate = new System.DateTime(2010, 4, 1, 0, 0, 0, 0);
            this.dateTimePicker終了日.Name = "dateTimePicker終了日";
            this.dateTimePicker終了日.Size = new System.Drawing.Size(121, 19);
            this.dateTimePicker終了日.TabIndex = 3;
            // 
            // dateTimePicker開始日
            // 
            this.dateTimePicker開始日.Location = new System.Drawing.Point(53, 18);
            this.dateTimePicker開始日.MinDate = new System.DateTime(2010, 4, 1, 0, 0, 0, 0);
            this.dateTimePicker開始日.Name = "dateTimePicker開始日";
            this.dateTimePicker開始日.Size = new System.Drawing.Size(121, 19);
            this.dateTimePicker開始日.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "終了日";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "開始日";
            // 
            // groupBox結果
            // 
            this.groupBox結果.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox結果.AutoSize = true;
            this.groupBox結果.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox結果.Controls.Add(this.tableLayoutPanel1);
            this.groupBox結果.Location = new System.Drawing.Point(198, 27);
            this.groupBox結果.Name = "groupBox結果";
            this.groupBox結果.Size = new System.Drawing.Size(320, 293);
            this.groupBox結果.TabIndex = 5;
            this.groupBox結果.TabStop = false;
            this.groupBox結果.Text = "結果";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox総医薬品使用数量, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.textBox開始日, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.textBox終了日, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox対象医薬品使用数量, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBox後発品使用数量, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBox対象割合, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBox使用割合, 1, 2);
            this.tableLayoutPanel1.Controls.Add(label9, 0, 8);
            this.tableLayoutPanel1.Controls.Add(label11, 0, 9);
            this.tableLayoutPanel1.Controls.Add(label12, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.textBox手帳あり割合, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.textBox手帳あり受付回数, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.textBox対象受付回数, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.label臨時, 1, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 15);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(314, 275);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(121, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "期間:";
            // 
            // textBox総医薬品使用数量
            // 
            this.textBox総医薬品使用数量.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox総医薬品使用数量.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox総医薬品使用数量.Location = new System.Drawing.Point(158, 156);
            this.textBox総医薬品使用数量.Name = "textBox総医薬品使用数量";
            this.textBox総医薬品使用数量.ReadOnly = true;
            this.textBox総医薬品使用数量.Size = new System.Drawing.Size(69, 12);
            this.textBox総医薬品使用数量.TabIndex = 12;
            this.textBox総医薬品使用数量.Text = "123456.78 ";
            this.textBox総医薬品使用数量.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox開始日
            // 
            this.textBox開始日.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox開始日.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox開始日.Location = new System.Drawing.Point(158, 6);
            this.textBox開始日.Name = "textBox開始日";
            this.textBox開始日.ReadOnly = true;
            this.textBox開始日.Size = new System.Drawing.Size(145, 12);
            this.textBox開始日.TabIndex = 1;
            this.textBox開始日.Text = "平成 22年 04月 01日より";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 156);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(137, 12);
            this.label7.TabIndex = 11;
            this.label7.Text = "全医薬品の規格単位数量:";
            // 
            // textBox終了日
            // 
            this.textBox終了日.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox終了日.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox終了日.Location = new System.Drawing.Point(158, 31);
            this.textBox終了日.Name = "textBox終了日";
            this.textBox終了日.ReadOnly = true;
            this.textBox終了日.Size = new System.Drawing.Size(145, 12);
            this.textBox終了日.TabIndex = 2;
            this.textBox終了日.Text = "平成 22年 04月 01日 迄";
            // 
            // textBox対象医薬品使用数量
            // 
            this.textBox対象医薬品使用数量.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox対象医薬品使用数量.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox対象医薬品使用数量.Location = new System.Drawing.Point(158, 131);
            this.textBox対象医薬品使用数量.Name = "textBox対象医薬品使用数量";
            this.textBox対象医薬品使用数量.ReadOnly = true;
            this.textBox対象医薬品使用数量.Size = new System.Drawing.Size(69, 12);
            this.textBox対象医薬品使用数量.TabIndex = 10;
            this.textBox対象医薬品使用数量.Text = "123456.78 ";
            this.textBox対象医薬品使用数量.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(75, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "新指標の割合:";
            // 
            // textBox後発品使用数量
            // 
            this.textBox後発品使用数量.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox後発品使用数量.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox後発品使用数量.Location = new System.Drawing.Point(158, 106);
            this.textBox後発品使用数量.Name = "textBox後発品使用数量";
            this.textBox後発品使用数量.ReadOnly = true;
            this.textBox後発品使用数量.Size = new System.Drawing.Size(69, 12);
            this.textBox後発品使用数量.TabIndex = 8;
            this.textBox後発品使用数量.Text = "123456.78 ";
            this.textBox後発品使用数量.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(149, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "後発医薬品の規格単位数量:";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(58, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "カットオフ値の割合:";
            // 
            // textBox対象割合
            // 
            this.textBox対象割合.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox対象割合.BackColor = System.Drawing.SystemColors.Control;
            this.textBox対象割合.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox対象割合.Location = new System.Drawing.Point(158, 81);
            this.textBox対象割合.Name = "textBox対象割合";
            this.textBox対象割合.ReadOnly = true;
            this.textBox対象割合.Size = new System.Drawing.Size(69, 12);
            this.textBox対象割合.TabIndex = 6;
            this.textBox対象割合.Text = "22.22%";
            this.textBox対象割合.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 131);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(149, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "対象医薬品の規格単位数量:";
            // 
            // textBox使用割合
            // 
            this.textBox使用割合.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox使用割合.BackColor = System.Drawing.SystemColors.Control;
            this.textBox使用割合.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox使用割合.ForeColor = System.Drawing.Color.Red;
            this.textBox使用割合.Location = new System.Drawing.Point(158, 56);
            this.textBox使用割合.Name = "textBox使用割合";
            this.textBox使用割合.ReadOnly = true;
            this.textBox使用割合.Size = new System.Drawing.Size(69, 12);
            this.textBox使用割合.TabIndex = 4;
            this.textBox使用割合.Text = "22.22%";
            this.textBox使用割合.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox手帳あり割合
            // 
            this.textBox手帳あり割合.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox手帳あり割合.BackColor = System.Drawing.SystemColors.Control;
            this.textBox手帳あり割合.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox手帳あり割合.ForeColor = System.Drawing.Color.Red;
            this.textBox手帳あり割合.Location = new System.Drawing.Point(158, 206);
            this.textBox手帳あり割合.Name = "textBox手帳あり割合";
            this.textBox手帳あり割合.ReadOnly = true;
            this.textBox手帳あり割合.Size = new System.Drawing.Size(69, 12);
            this.textBox手帳あり割合.TabIndex = 15;
            this.textBox手帳あり割合.Text = "22.22%";
            this.textBox手帳あり割合.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox手帳あり受付回数
            // 
            this.textBox手帳あり受付回数.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox手帳あり受付回数.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox手帳あり受付回数.Location = new System.Drawing.Point(158, 231);
            this.textBox手帳あり受付回数.Name = "textBox手帳あり受付回数";
            this.textBox手帳あり受付回数.ReadOnly = true;
            this.textBox手帳あり受付回数.Size = new System.Drawing.Size(69, 12);
            this.textBox手帳あり受付回数.TabIndex = 17;
            this.textBox手帳あり受付回数.Text = "123456.78 ";
            this.textBox手帳あり受付回数.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox対象受付回数
            // 
            this.textBox対象受付回数.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBox対象受付回数.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox対象受付回数.Location = new System.Drawing.Point(158, 256);
            this.textBox対象受付回数.Name = "textBox対象受付回数";
            this.textBox対象受付回数.ReadOnly = true;
            this.textBox対象受付回数.Size = new System.Drawing.Size(69, 12);
            this.textBox対象受付回数.TabIndex = 19;
            this.textBox対象受付回数.Text = "123456.78 ";
            this.textBox対象受付回数.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label臨時
            // 
            this.label臨時.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label臨時.AutoSize = true;
            this.label臨時.Location = new System.Drawing.Point(158, 181);
            this.label臨時.Name = "label臨時";
            this.label臨時.Size = new System.Drawing.Size(153, 12);
            this.label臨時.TabIndex = 13;
            this.label臨時.Text = "括弧内は臨時取扱の数値です";
            // 
            // groupBox代替目標数量
            // 
            this.groupBox代替目標数量.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox代替目標数量.Controls.Add(this.textBox対象割合目標);
            this.groupBox代替目標数量.Controls.Add(this.label対象割合);
            this.groupBox代替目標数量.Controls.Add(this.textBox後発3目標);
            this.groupBox代替目標数量.Controls.Add(this.textBox後発2目標);
            this.groupBox代替目標数量.Controls.Add(this.textBox後発1目標);
            this.groupBox代替目標数量.Controls.Add(this.label10);
            this.groupBox代替目標数量.Controls.Add(this.label後発3);
            this.groupBox代替目標数量.Controls.Add(this.label後発2);
            this.groupBox代替目標数量.Controls.Add(this.label後発1);
            this.groupBox代替目標数量.Location = new System.Drawing.Point(514, 27);
            this.groupBox代替目標数量.Name = "groupBox代替目標数量";
            this.groupBox代替目標数量.Size = new System.Drawing.Size(164, 293);
            this.groupBox代替目標数量.TabIndex = 6;
            this.groupBox代替目標数量.TabStop = false;
            this.groupBox代替目標数量.Text = "代替目標数量";
            // 
            // textBox対象割合目標
            // 
            this.textBox対象割合目標.BackColor = System.Drawing.SystemColors.Control;
            this.textBox対象割合目標.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox対象割合目標.ForeColor = System.Drawing.Color.Red;
            this.textBox対象割合目標.Location = new System.Drawing.Point(63, 96);
            this.textBox対象割合目標.Name = "textBox対象割合目標";
            this.textBox対象割合目標.ReadOnly = true;
            this.textBox対象割合目標.Size = new System.Drawing.Size(49, 12);
            this.textBox対象割合目標.TabIndex = 8;
            this.textBox対象割合目標.Text = "123456";
            this.textBox対象割合目標.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label対象割合
            // 
            this.label対象割合.AutoSize = true;
            this.label対象割合.Location = new System.Drawing.Point(6, 96);
            this.label対象割合.Name = "label対象割合";
            this.label対象割合.Size = new System.Drawing.Size(55, 12);
            this.label対象割合.TabIndex = 7;
            this.label対象割合.Text = "対象割合:";
            // 
            // textBox後発3目標
            // 
            this.textBox後発3目標.BackColor = System.Drawing.SystemColors.Control;
            this.textBox後発3目標.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox後発3目標.ForeColor = System.Drawing.Color.Red;
            this.textBox後発3目標.Location = new System.Drawing.Point(63, 71);
            this.textBox後発3目標.Name = "textBox後発3目標";
            this.textBox後発3目標.ReadOnly = true;
            this.textBox後発3目標.Size = new System.Drawing.Size(49, 12);
            this.textBox後発3目標.TabIndex = 5;
            this.textBox後発3目標.Text = "123456";
            this.textBox後発3目標.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox後発2目標
            // 
            this.textBox後発2目標.BackColor = System.Drawing.SystemColors.Control;
            this.textBox後発2目標.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox後発2目標.ForeColor = System.Drawing.Color.Red;
            this.textBox後発2目標.Location = new System.Drawing.Point(63, 46);
            this.textBox後発2目標.Name = "textBox後発2目標";
            this.textBox後発2目標.ReadOnly = true;
            this.textBox後発2目標.Size = new System.Drawing.Size(49, 12);
            this.textBox後発2目標.TabIndex = 3;
            this.textBox後発2目標.Text = "123456";
            this.textBox後発2目標.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox後発1目標
            // 
            this.textBox後発1目標.BackColor = System.Drawing.SystemColors.Control;
            this.textBox後発1目標.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox後発1目標.ForeColor = System.Drawing.Color.Red;
            this.textBox後発1目標.Location = new System.Drawing.Point(63, 21);
            this.textBox後発1目標.Name = "textBox後発1目標";
            this.textBox後発1目標.ReadOnly = true;
            this.textBox後発1目標.Size = new System.Drawing.Size(49, 12);
            this.textBox後発1目標.TabIndex = 1;
            this.textBox後発1目標.Text = "123456";
            this.textBox後発1目標.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 121);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(149, 37);
            this.label10.TabIndex = 6;
            this.label10.Text = "目安として上記数量の代替が必要です";
            // 
            // label後発3
            // 
            this.label後発3.AutoSize = true;
            this.label後発3.Location = new System.Drawing.Point(6, 71);
            this.label後発3.Name = "label後発3";
            this.label後発3.Size = new System.Drawing.Size(51, 12);
            this.label後発3.TabIndex = 4;
            this.label後発3.Text = "30%ライン:";
            // 
            // label後発2
            // 
            this.label後発2.AutoSize = true;
            this.label後発2.Location = new System.Drawing.Point(6, 46);
            this.label後発2.Name = "label後発2";
            this.label後発2.Size = new System.Drawing.Size(51, 12);
            this.label後発2.TabIndex = 2;
            this.label後発2.Text = "25%ライン:";
            // 
            // label後発1
            // 
            this.label後発1.AutoSize = true;
            this.label後発1.Location = new System.Drawing.Point(6, 21);
            this.label後発1.Name = "label後発1";
            this.label後発1.Size = new System.Drawing.Size(51, 12);
            this.label後発1.TabIndex = 0;
            this.label後発1.Text = "20%ライン:";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(12, 297);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(52, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonClear.Location = new System.Drawing.Point(78, 297);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(54, 23);
            this.buttonClear.TabIndex = 3;
            this.buttonClear.Text = "CLEAR";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCalc
            // 
            this.buttonCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCalc.Location = new System.Drawing.Point(138, 297);
            this.buttonCalc.Name = "buttonCalc";
            this.buttonCalc.Size = new System.Drawing.Size(54, 23);
            this.buttonCalc.TabIndex = 4;
            this.buttonCalc.Text = "計算";
            this.buttonCalc.UseVisualStyleBackColor = true;
            this.buttonCalc.Click += new System.EventHandler(this.buttonCalc_Click);
            // 
            // 後発医薬品使用割合Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 332);
            this.Controls.Add(this.buttonCalc);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBox代替目標数量);
            this.Controls.Add(this.groupBox結果);
            this.Controls.Add(this.groupBox期間設定);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "後発医薬品使用割合Dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "後発医薬品使用割合";
            this.Load += new System.EventHandler(this.後発医薬品使用割合Dialog_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox期間設定.ResumeLayout(false);
            this.groupBox期間設定.PerformLayout();
            this.groupBox結果.ResumeLayout(false);
            this.groupBox結果.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox代替目標数量.ResumeLayout(false);
            this.groupBox代替目標数量.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 環境設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 医薬品規格設定ToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox期間設定;
        private System.Windows.Forms.DateTimePicker dateTimePicker終了日;
        private System.Windows.Forms.DateTimePicker dateTimePicker開始日;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox結果;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox開始日;
        private System.Windows.Forms.TextBox textBox終了日;
        private System.Windows.Forms.TextBox textBox対象医薬品使用数量;
        private System.Windows.Forms.TextBox textBox後発品使用数量;
        private System.Windows.Forms.TextBox textBox使用割合;
        private System.Windows.Forms.GroupBox groupBox代替目標数量;
        private System.Windows.Forms.TextBox textBox後発3目標;
        private System.Windows.Forms.TextBox textBox後発2目標;
        private System.Windows.Forms.TextBox textBox後発1目標;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label後発3;
        private System.Windows.Forms.Label label後発2;
        private System.Windows.Forms.Label label後発1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCalc;
        private System.Windows.Forms.TextBox textBox総医薬品使用数量;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox対象割合;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox対象割合目標;
        private System.Windows.Forms.Label label対象割合;
        private System.Windows.Forms.TextBox textBox手帳あり割合;
        private System.Windows.Forms.TextBox textBox手帳あり受付回数;
        private System.Windows.Forms.TextBox textBox対象受付回数;
        private System.Windows.Forms.Label label臨時;
    }
}
