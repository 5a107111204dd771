namespace RPPMAN.Views.Screens
{
    partial class 患者一覧画面
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            System.Windows.Forms.Label label1;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(患者一覧画面));
            this.receptDataSet = new RPPMAN.ReceptDataSet();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c患者DataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c患者BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.c患者BindingNavigator = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.pATMASTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.PATMASTableAdapter();
            this.患者編集Control1 = new RPPMAN.Views.患者編集Control();
            this.患者印刷Control1 = new RPPMAN.Views.患者印刷Control();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.fileSystemWatcherFace = new System.IO.FileSystemWatcher();
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者DataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingSource)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingNavigator)).BeginInit();
            this.c患者BindingNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherFace)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(29, 12);
            label1.TabIndex = 0;
            label1.Text = "検索";
            // 
            // receptDataSet
            // 
            this.receptDataSet.DataSetName = "ReceptDataSet";
            this.receptDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c患者DataGridView);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.c患者BindingNavigator);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(137, 529);
            this.panel1.TabIndex = 0;
            // 
            // c患者DataGridView
            // 
            this.c患者DataGridView.AllowUserToDeleteRows = false;
            this.c患者DataGridView.AllowUserToResizeRows = false;
            this.c患者DataGridView.AutoGenerateColumns = false;
            this.c患者DataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.c患者DataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.c患者DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.c患者DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn3});
            this.c患者DataGridView.DataSource = this.c患者BindingSource;
            this.c患者DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c患者DataGridView.GridColor = System.Drawing.SystemColors.Control;
            this.c患者DataGridView.Location = new System.Drawing.Point(0, 33);
            this.c患者DataGridView.MultiSelect = false;
            this.c患者DataGridView.Name = "c患者DataGridView";
            this.c患者DataGridView.ReadOnly = true;
            this.c患者DataGridView.RowHeadersVisible = false;
            this.c患者DataGridView.RowTemplate.Height = 21;
            this.c患者DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.c患者DataGridView.Size = new System.Drawing.Size(137, 471);
            this.c患者DataGridView.StandardTab = true;
            this.c患者DataGridView.TabIndex = 1;
            this.c患者DataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.患者DataGridView_CellDoubleClick);
            this.c患者DataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.患者DataGridView_CellFormatting);
            this.c患者DataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.患者DataGridView_KeyDown);
            this.c患者DataGridView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.患者DataGridView_KeyPress);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "ID";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn1.FillWeight = 45.68528F;
            this.dataGridViewTextBoxColumn1.HeaderText = "ID";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "氏名";
            this.dataGridViewTextBoxColumn3.FillWeight = 104.3147F;
            this.dataGridViewTextBoxColumn3.HeaderText = "氏名";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // c患者BindingSource
            // 
            this.c患者BindingSource.DataSource = typeof(RPPMAN.ModelInterfaces.I患者);
            this.c患者BindingSource.CurrentChanged += new System.EventHandler(this.患者BindingSource_CurrentChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.searchTextBox);
            this.panel2.Controls.Add(label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(137, 33);
            this.panel2.TabIndex = 0;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBox.ImeMode = System.Windows.Forms.ImeMode.On;
            this.searchTextBox.Location = new System.Drawing.Point(38, 6);
            this.searchTextBox.MaxLength = 32;
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(93, 19);
            this.searchTextBox.TabIndex = 1;
            this.searchTextBox.TextChanged += new System.EventHandler(this.SearchTextBox_TextChanged);
            this.searchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchTextBox_KeyDown);
            // 
            // c患者BindingNavigator
            // 
            this.c患者BindingNavigator.AddNewItem = null;
            this.c患者BindingNavigator.BindingSource = this.c患者BindingSource;
            this.c患者BindingNavigator.CountItem = this.bindingNavigatorCountItem;
            this.c患者BindingNavigator.DeleteItem = null;
            this.c患者BindingNavigator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.c患者BindingNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem});
            this.c患者BindingNavigator.Location = new System.Drawing.Point(0, 504);
            this.c患者BindingNavigator.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.c患者BindingNavigator.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.c患者BindingNavigator.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.c患者BindingNavigator.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.c患者BindingNavigator.Name = "c患者BindingNavigator";
            this.c患者BindingNavigator.PositionItem = this.bindingNavigatorPositionItem;
            this.c患者BindingNavigator.Size = new System.Drawing.Size(137, 25);
            this.c患者BindingNavigator.TabIndex = 2;
            this.c患者BindingNavigator.Text = "bindingNavigator1";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(29, 15);
            this.bindingNavigatorCountItem.Text = "/ {0}";
            this.bindingNavigatorCountItem.ToolTipText = "項目の総数";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "最初に移動";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "前に戻る";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "次に移動";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "最後に移動";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "位置";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 19);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "現在の場所";
            // 
            // pATMASTableAdapter
            // 
            this.pATMASTableAdapter.ClearBeforeFill = true;
            // 
            // 患者編集Control1
            // 
            this.患者編集Control1.AutoScroll = true;
            this.患者編集Control1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.患者編集Control1.DataSource = null;
            this.患者編集Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.患者編集Control1.Location = new System.Drawing.Point(0, 0);
            this.患者編集Control1.Name = "患者編集Control1";
            this.患者編集Control1.Size = new System.Drawing.Size(610, 529);
            this.患者編集Control1.TabIndex = 0;
            this.患者編集Control1.基準日 = new System.DateTime(0L);
            // 
            // 患者印刷Control1
            // 
            this.患者印刷Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.患者印刷Control1.Location = new System.Drawing.Point(0, 0);
            this.患者印刷Control1.Name = "患者印刷Control1";
            this.患者印刷Control1.Size = new System.Drawing.Size(610, 529);
            this.患者印刷Control1.TabIndex = 62;
            this.患者印刷Control1.Visible = false;
            this.患者印刷Control1.患者 = null;
            this.患者印刷Control1.ReportTypeChanged += new System.EventHandler(this.患者印刷Control1_ReportTypeChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::RPPMAN.Properties.Settings.Default, "患者一覧Split1Distance", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.患者編集Control1);
            this.splitContainer1.Panel2.Controls.Add(this.患者印刷Control1);
            this.splitContainer1.Size = new System.Drawing.Size(759, 533);
            this.splitContainer1.SplitterDistance = global::RPPMAN.Properties.Settings.Default.患者一覧Split1Distance;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            // 
            // fileSystemWatcherFace
            // 
            this.fileSystemWatcherFace.Filter = "OQSsiquc01res_*.*";
            this.fileSystemWatcherFace.NotifyFilter = ((System.IO.NotifyFilters)((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite)));
            this.fileSystemWatcherFace.SynchronizingObject = this;
            this.fileSystemWatcherFace.Changed += new System.IO.FileSystemEventHandler(this.FileSystemWatcher1_Changed);
            this.fileSystemWatcherFace.Created += new System.IO.FileSystemEventHandler(this.FileSystemWatcher1_Created);
            this.fileSystemWatcherFace.Renamed += new System.IO.RenamedEventHandler(this.FileSystemWatcher1_Renamed);
            // 
            // 患者一覧画面
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "患者一覧画面";
            this.Size = new System.Drawing.Size(759, 533);
            this.FontChanged += new System.EventHandler(this.患者一覧Form_FontChanged);
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者DataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingSource)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c患者BindingNavigator)).EndInit();
            this.c患者BindingNavigator.ResumeLayout(false);
            this.c患者BindingNavigator.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherFace)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private ReceptDataSet receptDataSet;
        private RPPMAN.ReceptDataSetTableAdapters.PATMASTableAdapter pATMASTableAdapter;
        private System.Windows.Forms.Panel panel1;
        private 患者編集Control 患者編集Control1;
        private System.Windows.Forms.DataGridView c患者DataGridView;
        private System.Windows.Forms.BindingSource c患者BindingSource;
        private System.Windows.Forms.BindingNavigator c患者BindingNavigator;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox searchTextBox;
        private 患者印刷Control 患者印刷Control1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.IO.FileSystemWatcher fileSystemWatcherFace;
    }
}
