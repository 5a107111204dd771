namespace RPPMAN.Views.Screens
{
    partial class 受付一覧画面
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label 氏名Label;
            System.Windows.Forms.Label 生年月日Label;
            System.Windows.Forms.Label 情報レベルLabel;
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button資格確認 = new System.Windows.Forms.Button();
            this.label資格確認 = new System.Windows.Forms.Label();
            this.c患者BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.情報レベルLabel1 = new System.Windows.Forms.Label();
            this.本人_家族Label1 = new System.Windows.Forms.Label();
            this.保険者名Label1 = new System.Windows.Forms.Label();
            this.年齢Label1 = new System.Windows.Forms.Label();
            this.生年月日Label1 = new System.Windows.Forms.Label();
            this.氏名Label1 = new System.Windows.Forms.Label();
            this.receptDataSet = new RPPMAN.ReceptDataSet();
            this.rPPSTMHISTTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.RPPSTMHISTTableAdapter();
            this.tableAdapterManager = new RPPMAN.ReceptDataSetTableAdapters.TableAdapterManager();
            this.meddocTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.MEDDOCTableAdapter();
            this.medmasTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.MEDMASTableAdapter();
            this.pATMASTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.PATMASTableAdapter();
            this.rppstmbyoinTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.RPPSTMBYOINTableAdapter();
            this.rppstminfoTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.RPPSTMINFOTableAdapter();
            this.rppstmphyTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.RPPSTMPHYTableAdapter();
            this.rppstmtekiyouTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.RPPSTMTEKIYOUTableAdapter();
            this.他病院負担額TableAdapter1 = new RPPMAN.ReceptDataSetTableAdapters.他病院負担額TableAdapter();
            this.自己負担限度額TableAdapter1 = new RPPMAN.ReceptDataSetTableAdapters.自己負担限度額TableAdapter();
            this.処方せん受付ListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.処方せん受付ListDataGridView = new System.Windows.Forms.DataGridView();
            this.調剤日DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.受付編集Control1 = new RPPMAN.Views.受付編集Control();
            this.受付印刷Control1 = new RPPMAN.Views.受付印刷Control();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.受付電子情報Control1 = new RPPMAN.Views.受付電子情報Control();
            氏名Label = new System.Windows.Forms.Label();
            生年月日Label = new System.Windows.Forms.Label();
            情報レベルLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.処方せん受付ListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.処方せん受付ListDataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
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
            // 生年月日Label
            // 
            生年月日Label.AutoSize = true;
            生年月日Label.Location = new System.Drawing.Point(149, 15);
            生年月日Label.Name = "生年月日Label";
            生年月日Label.Size = new System.Drawing.Size(55, 12);
            生年月日Label.TabIndex = 3;
            生年月日Label.Text = "生年月日:";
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
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.button資格確認);
            this.groupBox1.Controls.Add(this.label資格確認);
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
            this.groupBox1.Size = new System.Drawing.Size(967, 41);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "患者";
            // 
            // button資格確認
            // 
            this.button資格確認.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button資格確認.Location = new System.Drawing.Point(886, 10);
            this.button資格確認.Name = "button資格確認";
            this.button資格確認.Size = new System.Drawing.Size(75, 23);
            this.button資格確認.TabIndex = 13;
            this.button資格確認.Text = "資格確認";
            this.button資格確認.UseVisualStyleBackColor = true;
            this.button資格確認.Click += new System.EventHandler(this.Button資格確認_Click);
            // 
            // label資格確認
            // 
            this.label資格確認.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label資格確認.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "資格確認Text", true));
            this.label資格確認.Location = new System.Drawing.Point(682, 15);
            this.label資格確認.Name = "label資格確認";
            this.label資格確認.Size = new System.Drawing.Size(198, 12);
            this.label資格確認.TabIndex = 12;
            this.label資格確認.Text = "資格確認: #資格確認#";
            this.label資格確認.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // c患者BindingSource
            // 
            this.c患者BindingSource.DataSource = typeof(RPPMAN.Models.C患者);
            this.c患者BindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.患者BindingSource_DataError);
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
            // 本人_家族Label1
            // 
            this.本人_家族Label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.c患者BindingSource, "本人_家族", true));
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
            // receptDataSet
            // 
            this.receptDataSet.DataSetName = "ReceptDataSet";
            this.receptDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // rPPSTMHISTTableAdapter
            // 
            this.rPPSTMHISTTableAdapter.ClearBeforeFill = true;
            // 
            // tableAdapterManager
            // 
            this.tableAdapterManager.BackupDataSetBeforeUpdate = false;
            this.tableAdapterManager.KOUMODETableAdapter = null;
            this.tableAdapterManager.MEDDOCTableAdapter = this.meddocTableAdapter;
            this.tableAdapterManager.MEDMASTableAdapter = this.medmasTableAdapter;
            this.tableAdapterManager.PATMASTableAdapter = this.pATMASTableAdapter;
            this.tableAdapterManager.PILSUBTableAdapter = null;
            this.tableAdapterManager.PRINTERTableAdapter = null;
            this.tableAdapterManager.PRINTTableAdapter = null;
            this.tableAdapterManager.RPPSTMBYOINTableAdapter = this.rppstmbyoinTableAdapter;
            this.tableAdapterManager.RPPSTMHISTTableAdapter = this.rPPSTMHISTTableAdapter;
            this.tableAdapterManager.RPPSTMINFOTableAdapter = this.rppstminfoTableAdapter;
            this.tableAdapterManager.RPPSTMPHYTableAdapter = this.rppstmphyTableAdapter;
            this.tableAdapterManager.RPPSTMTEKIYOUTableAdapter = this.rppstmtekiyouTableAdapter;
            this.tableAdapterManager.UpdateOrder = RPPMAN.ReceptDataSetTableAdapters.TableAdapterManager.UpdateOrderOption.InsertUpdateDelete;
            this.tableAdapterManager.V3SIDSUBTableAdapter = null;
            this.tableAdapterManager.ZAIMASTableAdapter = null;
            this.tableAdapterManager.他病院負担額TableAdapter = this.他病院負担額TableAdapter1;
            this.tableAdapterManager.自己負担限度額TableAdapter = this.自己負担限度額TableAdapter1;
            // 
            // meddocTableAdapter
            // 
            this.meddocTableAdapter.ClearBeforeFill = true;
            // 
            // medmasTableAdapter
            // 
            this.medmasTableAdapter.ClearBeforeFill = true;
            // 
            // pATMASTableAdapter
            // 
            this.pATMASTableAdapter.ClearBeforeFill = true;
            // 
            // rppstmbyoinTableAdapter
            // 
            this.rppstmbyoinTableAdapter.ClearBeforeFill = true;
            // 
            // rppstminfoTableAdapter
            // 
            this.rppstminfoTableAdapter.ClearBeforeFill = true;
            // 
            // rppstmphyTableAdapter
            // 
            this.rppstmphyTableAdapter.ClearBeforeFill = true;
            // 
            // rppstmtekiyouTableAdapter
            // 
            this.rppstmtekiyouTableAdapter.ClearBeforeFill = true;
            // 
            // 他病院負担額TableAdapter1
            // 
            this.他病院負担額TableAdapter1.ClearBeforeFill = true;
            // 
            // 自己負担限度額TableAdapter1
            // 
            this.自己負担限度額TableAdapter1.ClearBeforeFill = true;
            // 
            // 処方せん受付ListBindingSource
            // 
            this.処方せん受付ListBindingSource.DataSource = this.c患者BindingSource;
            this.処方せん受付ListBindingSource.DataMember = "Children";
            this.処方せん受付ListBindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.処方せん受付ListBindingSource_DataError);
            this.処方せん受付ListBindingSource.CurrentChanged += new System.EventHandler(this.処方せん受付ListBindingSource_CurrentChanged);
            // 
            // 処方せん受付ListDataGridView
            // 
            this.処方せん受付ListDataGridView.AllowUserToDeleteRows = false;
            this.処方せん受付ListDataGridView.AllowUserToResizeRows = false;
            this.処方せん受付ListDataGridView.AutoGenerateColumns = false;
            this.処方せん受付ListDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.処方せん受付ListDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.処方せん受付ListDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.処方せん受付ListDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.調剤日DataGridViewTextBoxColumn});
            this.処方せん受付ListDataGridView.DataSource = this.処方せん受付ListBindingSource;
            this.処方せん受付ListDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.処方せん受付ListDataGridView.Location = new System.Drawing.Point(0, 0);
            this.処方せん受付ListDataGridView.Name = "処方せん受付ListDataGridView";
            this.処方せん受付ListDataGridView.ReadOnly = true;
            this.処方せん受付ListDataGridView.RowHeadersVisible = false;
            this.処方せん受付ListDataGridView.RowTemplate.Height = 21;
            this.処方せん受付ListDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.処方せん受付ListDataGridView.Size = new System.Drawing.Size(75, 397);
            this.処方せん受付ListDataGridView.TabIndex = 0;
            this.処方せん受付ListDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.処方せん受付ListDataGridView_CellDoubleClick);
            this.処方せん受付ListDataGridView.CellErrorTextNeeded += new System.Windows.Forms.DataGridViewCellErrorTextNeededEventHandler(this.処方せん受付ListDataGridView_CellErrorTextNeeded);
            this.処方せん受付ListDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.処方せん受付ListDataGridView_CellFormatting);
            this.処方せん受付ListDataGridView.CurrentCellChanged += new System.EventHandler(this.処方せん受付ListDataGridView_CurrentCellChanged);
            this.処方せん受付ListDataGridView.SelectionChanged += new System.EventHandler(this.処方せん受付ListDataGridView_SelectionChanged);
            this.処方せん受付ListDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.処方せん受付ListDataGridView_KeyDown);
            // 
            // 調剤日DataGridViewTextBoxColumn
            // 
            this.調剤日DataGridViewTextBoxColumn.DataPropertyName = "調剤日";
            this.調剤日DataGridViewTextBoxColumn.HeaderText = "調剤日";
            this.調剤日DataGridViewTextBoxColumn.Name = "調剤日DataGridViewTextBoxColumn";
            this.調剤日DataGridViewTextBoxColumn.ReadOnly = true;
            this.調剤日DataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(983, 60);
            this.panel2.TabIndex = 0;
            // 
            // 受付編集Control1
            // 
            this.受付編集Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.受付編集Control1.Location = new System.Drawing.Point(0, 0);
            this.受付編集Control1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.受付編集Control1.Name = "受付編集Control1";
            this.受付編集Control1.Size = new System.Drawing.Size(896, 397);
            this.受付編集Control1.TabIndex = 0;
            this.受付編集Control1.SelectionChanged += new System.EventHandler(this.受付編集Control1_SelectionChanged);
            // 
            // 受付印刷Control1
            // 
            this.受付印刷Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.受付印刷Control1.Location = new System.Drawing.Point(0, 0);
            this.受付印刷Control1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.受付印刷Control1.Name = "受付印刷Control1";
            this.受付印刷Control1.Size = new System.Drawing.Size(896, 397);
            this.受付印刷Control1.TabIndex = 1;
            this.受付印刷Control1.Visible = false;
            this.受付印刷Control1.受付 = null;
            this.受付印刷Control1.ReportTypeChanged += new System.EventHandler(this.受付印刷Control1_ReportTypeChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::RPPMAN.Properties.Settings.Default, "受付一覧Split1Distance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 60);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.処方せん受付ListDataGridView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.受付編集Control1);
            this.splitContainer1.Panel2.Controls.Add(this.受付印刷Control1);
            this.splitContainer1.Panel2.Controls.Add(this.受付電子情報Control1);
            this.splitContainer1.Size = new System.Drawing.Size(983, 401);
            this.splitContainer1.SplitterDistance = global::RPPMAN.Properties.Settings.Default.受付一覧Split1Distance;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.TabStop = false;
            // 
            // 受付電子情報Control1
            // 
            this.受付電子情報Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.受付電子情報Control1.Location = new System.Drawing.Point(0, 0);
            this.受付電子情報Control1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.受付電子情報Control1.Name = "受付電子情報Control1";
            this.受付電子情報Control1.Size = new System.Drawing.Size(896, 397);
            this.受付電子情報Control1.TabIndex = 2;
            this.受付電子情報Control1.受付 = null;
            // 
            // 受付一覧画面
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel2);
            this.Name = "受付一覧画面";
            this.Size = new System.Drawing.Size(983, 461);
            this.FontChanged += new System.EventHandler(this.受付一覧Form_FontChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.処方せん受付ListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.処方せん受付ListDataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label 氏名Label1;
        private ReceptDataSet receptDataSet;
        private System.Windows.Forms.BindingSource c患者BindingSource;
        private RPPMAN.ReceptDataSetTableAdapters.RPPSTMHISTTableAdapter rPPSTMHISTTableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.TableAdapterManager tableAdapterManager;
        private RPPMAN.ReceptDataSetTableAdapters.RPPSTMBYOINTableAdapter rppstmbyoinTableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.RPPSTMINFOTableAdapter rppstminfoTableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.RPPSTMPHYTableAdapter rppstmphyTableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.PATMASTableAdapter pATMASTableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.MEDDOCTableAdapter meddocTableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.MEDMASTableAdapter medmasTableAdapter;
        private System.Windows.Forms.BindingSource 処方せん受付ListBindingSource;
        private System.Windows.Forms.DataGridView 処方せん受付ListDataGridView;
        private System.Windows.Forms.Panel panel2;
        private 受付編集Control 受付編集Control1;
        private System.Windows.Forms.DataGridViewTextBoxColumn 調剤日DataGridViewTextBoxColumn;
        private System.Windows.Forms.Label 情報レベルLabel1;
        private System.Windows.Forms.Label 本人_家族Label1;
        private System.Windows.Forms.Label 保険者名Label1;
        private System.Windows.Forms.Label 年齢Label1;
        private System.Windows.Forms.Label 生年月日Label1;
        private 受付印刷Control 受付印刷Control1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private RPPMAN.ReceptDataSetTableAdapters.RPPSTMTEKIYOUTableAdapter rppstmtekiyouTableAdapter;
        private RPPMAN.Views.受付電子情報Control 受付電子情報Control1;
        private RPPMAN.ReceptDataSetTableAdapters.自己負担限度額TableAdapter 自己負担限度額TableAdapter1;
        private RPPMAN.ReceptDataSetTableAdapters.他病院負担額TableAdapter 他病院負担額TableAdapter1;
        private System.Windows.Forms.Label label資格確認;
        private System.Windows.Forms.Button button資格確認;


    }
}
