namespace RPPMAN.Views
{
    partial class 後発品調剤体制加算Dialog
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(後発品調剤体制加算Dialog));
            this.receptDataSet = new RPPMAN.ReceptDataSet();
            this.kOUMODEBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.kOUMODETableAdapter = new RPPMAN.ReceptDataSetTableAdapters.KOUMODETableAdapter();
            this.tableAdapterManager = new RPPMAN.ReceptDataSetTableAdapters.TableAdapterManager();
            this.kOUMODEDataGridView = new System.Windows.Forms.DataGridView();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.button使用割合 = new System.Windows.Forms.Button();
            this.enabled = new RPPMAN.Views.後発品調剤体制加算Dialog.CEnabledColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.後発品数量 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.対象数量 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.全数量 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.対象割合 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.後発品割合 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.判定 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kOUMODEBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kOUMODEDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // receptDataSet
            // 
            this.receptDataSet.DataSetName = "ReceptDataSet";
            this.receptDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // kOUMODEBindingSource
            // 
            this.kOUMODEBindingSource.DataMember = "KOUMODE";
            this.kOUMODEBindingSource.DataSource = this.receptDataSet;
            this.kOUMODEBindingSource.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.kOUMODEBindingSource_DataError);
            // 
            // kOUMODETableAdapter
            // 
            this.kOUMODETableAdapter.ClearBeforeFill = true;
            // 
            // tableAdapterManager
            // 
            this.tableAdapterManager.BackupDataSetBeforeUpdate = false;
            this.tableAdapterManager.KOUMODETableAdapter = this.kOUMODETableAdapter;
            this.tableAdapterManager.MEDDOCTableAdapter = null;
            this.tableAdapterManager.MEDMASTableAdapter = null;
            this.tableAdapterManager.PATMASTableAdapter = null;
            this.tableAdapterManager.PILSUBTableAdapter = null;
            this.tableAdapterManager.PRINTERTableAdapter = null;
            this.tableAdapterManager.PRINTTableAdapter = null;
            this.tableAdapterManager.RPPSTMBYOINTableAdapter = null;
            this.tableAdapterManager.RPPSTMHISTTableAdapter = null;
            this.tableAdapterManager.RPPSTMINFOTableAdapter = null;
            this.tableAdapterManager.RPPSTMPHYTableAdapter = null;
            this.tableAdapterManager.RPPSTMTEKIYOUTableAdapter = null;
            this.tableAdapterManager.UpdateOrder = RPPMAN.ReceptDataSetTableAdapters.TableAdapterManager.UpdateOrderOption.InsertUpdateDelete;
            this.tableAdapterManager.V3SIDSUBTableAdapter = null;
            this.tableAdapterManager.ZAIMASTableAdapter = null;
            this.tableAdapterManager.他病院負担額TableAdapter = null;
            this.tableAdapterManager.自己負担限度額TableAdapter = null;
            // 
            // kOUMODEDataGridView
            // 
            this.kOUMODEDataGridView.AllowUserToAddRows = false;
            this.kOUMODEDataGridView.AllowUserToResizeRows = false;
            this.kOUMODEDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kOUMODEDataGridView.AutoGenerateColumns = false;
            this.kOUMODEDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.kOUMODEDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.kOUMODEDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kOUMODEDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.enabled,
            this.dataGridViewTextBoxColumn1,
            this.後発品数量,
            this.対象数量,
            this.全数量,
            this.対象割合,
            this.後発品割合,
            this.判定});
            this.kOUMODEDataGridView.DataSource = this.kOUMODEBindingSource;
            this.kOUMODEDataGridView.Location = new System.Drawing.Point(12, 12);
            this.kOUMODEDataGridView.Name = "kOUMODEDataGridView";
            this.kOUMODEDataGridView.RowHeadersVisible = false;
            this.kOUMODEDataGridView.RowTemplate.Height = 21;
            this.kOUMODEDataGridView.Size = new System.Drawing.Size(695, 226);
            this.kOUMODEDataGridView.TabIndex = 0;
            this.kOUMODEDataGridView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.kOUMODEDataGridView_CellEnter);
            this.kOUMODEDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.kOUMODEDataGridView_CellFormatting);
            this.kOUMODEDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.kOUMODEDataGridView_DataError);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(632, 244);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(551, 244);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // button使用割合
            // 
            this.button使用割合.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button使用割合.Location = new System.Drawing.Point(12, 244);
            this.button使用割合.Name = "button使用割合";
            this.button使用割合.Size = new System.Drawing.Size(145, 23);
            this.button使用割合.TabIndex = 1;
            this.button使用割合.Text = "期間指定で割合計算";
            this.button使用割合.UseVisualStyleBackColor = true;
            this.button使用割合.Click += new System.EventHandler(this.button使用割合_Click);
            // 
            // enabled
            // 
            this.enabled.DataPropertyName = "enabled";
            this.enabled.FillWeight = 83.4959F;
            this.enabled.HeaderText = "設定";
            this.enabled.Name = "enabled";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "year_month";
            this.dataGridViewTextBoxColumn1.FillWeight = 119.713F;
            this.dataGridViewTextBoxColumn1.HeaderText = "年月";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // 後発品数量
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.後発品数量.DefaultCellStyle = dataGridViewCellStyle1;
            this.後発品数量.FillWeight = 105.9772F;
            this.後発品数量.HeaderText = "後発品数量";
            this.後発品数量.Name = "後発品数量";
            this.後発品数量.ReadOnly = true;
            this.後発品数量.ToolTipText = "後発医薬品の規格単位数量";
            // 
            // 対象数量
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.対象数量.DefaultCellStyle = dataGridViewCellStyle2;
            this.対象数量.FillWeight = 95.2868F;
            this.対象数量.HeaderText = "対象数量";
            this.対象数量.Name = "対象数量";
            this.対象数量.ReadOnly = true;
            this.対象数量.ToolTipText = "後発医薬品あり先発医薬品及び後発医薬品の規格単位数量";
            // 
            // 全数量
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.全数量.DefaultCellStyle = dataGridViewCellStyle3;
            this.全数量.FillWeight = 95.2868F;
            this.全数量.HeaderText = "全数量";
            this.全数量.Name = "全数量";
            this.全数量.ReadOnly = true;
            this.全数量.ToolTipText = "全医薬品の規格単位数量";
            // 
            // 対象割合
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.対象割合.DefaultCellStyle = dataGridViewCellStyle4;
            this.対象割合.FillWeight = 107.6751F;
            this.対象割合.HeaderText = "カットオフ割合";
            this.対象割合.Name = "対象割合";
            this.対象割合.ReadOnly = true;
            this.対象割合.ToolTipText = "カットオフ値の割合";
            // 
            // 後発品割合
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.後発品割合.DefaultCellStyle = dataGridViewCellStyle5;
            this.後発品割合.FillWeight = 119.713F;
            this.後発品割合.HeaderText = "新指標割合";
            this.後発品割合.Name = "後発品割合";
            this.後発品割合.ReadOnly = true;
            this.後発品割合.ToolTipText = "新指標の後発品割合";
            // 
            // 判定
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.判定.DefaultCellStyle = dataGridViewCellStyle6;
            this.判定.FillWeight = 73.12102F;
            this.判定.HeaderText = "判定";
            this.判定.Name = "判定";
            this.判定.ReadOnly = true;
            // 
            // 後発品調剤体制加算Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(719, 279);
            this.Controls.Add(this.button使用割合);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.kOUMODEDataGridView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "後発品調剤体制加算Dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "後発品調剤体制加算設定";
            this.Load += new System.EventHandler(this.後発品調剤体制加算Dialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.receptDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kOUMODEBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kOUMODEDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private RPPMAN.ReceptDataSet receptDataSet;
        private System.Windows.Forms.BindingSource kOUMODEBindingSource;
        private RPPMAN.ReceptDataSetTableAdapters.KOUMODETableAdapter kOUMODETableAdapter;
        private RPPMAN.ReceptDataSetTableAdapters.TableAdapterManager tableAdapterManager;
        private System.Windows.Forms.DataGridView kOUMODEDataGridView;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button button使用割合;
        private RPPMAN.Views.後発品調剤体制加算Dialog.CEnabledColumn enabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn 後発品数量;
        private System.Windows.Forms.DataGridViewTextBoxColumn 対象数量;
        private System.Windows.Forms.DataGridViewTextBoxColumn 全数量;
        private System.Windows.Forms.DataGridViewTextBoxColumn 対象割合;
        private System.Windows.Forms.DataGridViewTextBoxColumn 後発品割合;
        private System.Windows.Forms.DataGridViewTextBoxColumn 判定;
    }
}
