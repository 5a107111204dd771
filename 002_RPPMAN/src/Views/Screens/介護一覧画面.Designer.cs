namespace RPPMAN.Views.Screens
{
    partial class 介護一覧画面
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
            System.Windows.Forms.Label 情報レベルLabel;
            System.Windows.Forms.Label 生年月日Label;
            System.Windows.Forms.Label 氏名Label;
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.情報レベルLabel1 = new System.Windows.Forms.Label();
            this.c患者BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.本人_家族Label1 = new System.Windows.Forms.Label();
            this.保険者名Label1 = new System.Windows.Forms.Label();
            this.年齢Label1 = new System.Windows.Forms.Label();
            this.生年月日Label1 = new System.Windows.Forms.Label();
            this.氏名Label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.介護ListDataGridView = new System.Windows.Forms.DataGridView();
            this.作成日DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.介護ListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.介護編集Control1 = new 介護編集Control();
            情報レベルLabel = new System.Windows.Forms.Label();
            生年月日Label = new System.Windows.Forms.Label();
            氏名Label = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.介護ListDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.介護ListBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // 情報レベルLabel
            // 
            情報レベルLabel.AutoSize = true;
            情報レベルLabel.Location = new System.Drawing.Point(511, 15);
            情報レベルLabel.Name = "情報レベルLabel";
            情報レベルLabel.Size = new System.Drawing.Size(25, 12);
            情報レベルLabel.TabIndex = 10;
            情報レベルLabel.Text = "Lev:";
            // 
            // 生年月日Label
            // 
            生年月日Label.AutoSize = true;
            生年月日Label.Location = new System.Drawing.Point(149, 15);
            生年月日Label.Name = "生年月日Label";
            生年月日Label.Size = new System.Drawing.Size(55, 12);
            生年月日Label.TabIndex = 3;
            生年月日Label.Text = "生年月日:";
            // 
            // 氏名Label
            // 
            氏名Label.AutoSize = true;
            氏名Label.Location = new System.Drawing.Point(6, 15);
            氏名Label.Name = "氏名Label";
            氏名Label.Size = new System.Drawing.Size(31, 12);
            氏名Label.TabIndex = 2;
            氏名Label.Text = "氏名:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1073, 60);
            this.panel2.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(情報レベルLabel);
            this.groupBox1.Controls.Add(this.情報レベルLabel1);
            this.groupBox1.Controls.Add(this.本人_家族Label1);
            this.groupBox1.Controls.Add(this.保険者名Label1);
            this.groupBox1.Controls.Add(this.年齢Label1);
            this.groupBox1.Controls.Add(生年月日Label);
            this.groupBox1.Controls.Add(this.生年月日Label1);
            this.groupBox1.Controls.Add(氏名Label);
            this.groupBox1.Controls.Add(this.氏名Label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1057, 41);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "患者";
            // 
            // 情報レベルLabel1
            // 
            this.情報レベルLabel1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "情報レベル", true));
            this.情報レベルLabel1.Location = new System.Drawing.Point(542, 15);
            this.情報レベルLabel1.Name = "情報レベルLabel1";
            this.情報レベルLabel1.Size = new System.Drawing.Size(48, 23);
            this.情報レベルLabel1.TabIndex = 11;
            this.情報レベルLabel1.Text = "#情報レベル#";
            // 
            // c患者BindingSource
            // 
            this.c患者BindingSource.DataSource = typeof(RPPMAN.Models.C患者);
            this.c患者BindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.c患者BindingSource_DataError);
            // 
            // 本人_家族Label1
            // 
            this.本人_家族Label1.Location = new System.Drawing.Point(460, 15);
            this.本人_家族Label1.Name = "本人_家族Label1";
            this.本人_家族Label1.Size = new System.Drawing.Size(45, 23);
            this.本人_家族Label1.TabIndex = 9;
            this.本人_家族Label1.Text = "本人・家族";
            // 
            // 保険者名Label1
            // 
            this.保険者名Label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "保険者名", true));
            this.保険者名Label1.Location = new System.Drawing.Point(354, 15);
            this.保険者名Label1.Name = "保険者名Label1";
            this.保険者名Label1.Size = new System.Drawing.Size(100, 23);
            this.保険者名Label1.TabIndex = 7;
            this.保険者名Label1.Text = "#保険者名#";
            // 
            // 年齢Label1
            // 
            this.年齢Label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "生年月日", true));
            this.年齢Label1.Location = new System.Drawing.Point(298, 15);
            this.年齢Label1.Name = "年齢Label1";
            this.年齢Label1.Size = new System.Drawing.Size(50, 23);
            this.年齢Label1.TabIndex = 5;
            this.年齢Label1.Text = "(??歳)";
            // 
            // 生年月日Label1
            // 
            this.生年月日Label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "生年月日", true));
            this.生年月日Label1.Location = new System.Drawing.Point(210, 15);
            this.生年月日Label1.Name = "生年月日Label1";
            this.生年月日Label1.Size = new System.Drawing.Size(82, 23);
            this.生年月日Label1.TabIndex = 4;
            this.生年月日Label1.Text = "S??/??/??";
            // 
            // 氏名Label1
            // 
            this.氏名Label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "氏名", true));
            this.氏名Label1.Location = new System.Drawing.Point(43, 15);
            this.氏名Label1.Name = "氏名Label1";
            this.氏名Label1.Size = new System.Drawing.Size(100, 23);
            this.氏名Label1.TabIndex = 3;
            this.氏名Label1.Text = "#氏名#";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", RPPMAN.Properties.Settings.Default, "介護一覧Split1Distance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 60);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.介護ListDataGridView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.elementHost1);
            this.splitContainer1.Size = new System.Drawing.Size(1073, 401);
            this.splitContainer1.SplitterDistance = RPPMAN.Properties.Settings.Default.介護一覧Split1Distance;
            this.splitContainer1.TabIndex = 2;
            // 
            // 介護ListDataGridView
            // 
            this.介護ListDataGridView.AllowUserToDeleteRows = false;
            this.介護ListDataGridView.AllowUserToResizeRows = false;
            this.介護ListDataGridView.AutoGenerateColumns = false;
            this.介護ListDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.介護ListDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.介護ListDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.介護ListDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.作成日DataGridViewTextBoxColumn});
            this.介護ListDataGridView.DataSource = this.介護ListBindingSource;
            this.介護ListDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.介護ListDataGridView.Location = new System.Drawing.Point(0, 0);
            this.介護ListDataGridView.Name = "介護ListDataGridView";
            this.介護ListDataGridView.ReadOnly = true;
            this.介護ListDataGridView.RowHeadersVisible = false;
            this.介護ListDataGridView.RowTemplate.Height = 21;
            this.介護ListDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.介護ListDataGridView.Size = new System.Drawing.Size(82, 397);
            this.介護ListDataGridView.TabIndex = 0;
            this.介護ListDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.介護ListDataGridView_CellDoubleClick);
            this.介護ListDataGridView.CellErrorTextNeeded += new System.Windows.Forms.DataGridViewCellErrorTextNeededEventHandler(this.介護ListDataGridView_CellErrorTextNeeded);
            this.介護ListDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.介護ListDataGridView_CellFormatting);
            this.介護ListDataGridView.CurrentCellChanged += new System.EventHandler(this.介護ListDataGridView_CurrentCellChanged);
            this.介護ListDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.介護ListDataGridView_KeyDown);
            // 
            // 作成日DataGridViewTextBoxColumn
            // 
            this.作成日DataGridViewTextBoxColumn.DataPropertyName = "作成日";
            this.作成日DataGridViewTextBoxColumn.HeaderText = "作成日";
            this.作成日DataGridViewTextBoxColumn.Name = "作成日DataGridViewTextBoxColumn";
            this.作成日DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 介護ListBindingSource
            // 
            this.介護ListBindingSource.DataSource = this.c患者BindingSource;
            this.介護ListBindingSource.DataMember = "介護List";
            this.介護ListBindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.介護ListBindingSource_DataError);
            this.介護ListBindingSource.CurrentChanged += new System.EventHandler(this.介護ListBindingSource_CurrentChanged);
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(979, 397);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.介護編集Control1;
            // 
            // 介護一覧画面
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel2);
            this.Name = "介護一覧画面";
            this.Size = new System.Drawing.Size(1073, 461);
            this.FontChanged += new System.EventHandler(this.介護一覧画面_FontChanged);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingSource)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.介護ListDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.介護ListBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label 情報レベルLabel1;
        private System.Windows.Forms.Label 本人_家族Label1;
        private System.Windows.Forms.Label 保険者名Label1;
        private System.Windows.Forms.Label 年齢Label1;
        private System.Windows.Forms.Label 生年月日Label1;
        private System.Windows.Forms.Label 氏名Label1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView 介護ListDataGridView;
        private System.Windows.Forms.BindingSource 介護ListBindingSource;
        private System.Windows.Forms.BindingSource c患者BindingSource;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private 介護編集Control 介護編集Control1;
        private System.Windows.Forms.DataGridViewTextBoxColumn 作成日DataGridViewTextBoxColumn;
    }
}
