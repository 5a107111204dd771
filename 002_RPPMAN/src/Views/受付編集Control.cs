/*
 * Shows one reception (受付) taken from a BindingSource supplied by the owner and lets it be edited.
 * The left pane holds a 受付内容ListControl for the reception's contents and a 受付時返戻理由表示Control. The
 * right pane holds a read-only grid of the reception's 薬学管理料List rows and a 受付時点数集計Control. The
 * DataSource setter wires all of these to the supplied source, and each CurrentChanged passes the
 * current I受付 to the list control. Most members only forward to that list control; its DataChanged
 * resets the source's bindings so the other views redraw, and its SelectionChanged is raised again
 * as this control's own event.
 */
using RPPMAN;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RPPMAN.Views
{
    /// <summary>
    /// 受付および処方の情報を表示・編集するコントロール。
    /// </summary>
    public class 受付編集Control : UserControl
    {
        /// <summary>
        /// Holds the binding sources created with this container so that Dispose releases them.
        /// </summary>
        private IContainer components;
        private BindingSource 処方せん受付ListBindingSource;
        private BindingSource 薬学管理料ListBindingSource;
        private DataGridView 薬学管理料ListDataGridView;
        private BindingSource mEDMASBindingSource;
        private ReceptDataSet receptDataSet;
        private RPPMAN.ReceptDataSetTableAdapters.MEDMASTableAdapter mEDMASTableAdapter;
        private 受付時点数集計Control 受付時点数集計Control1;
        private 受付内容ListControl 受付内容ListControl1;
        private SplitContainer splitContainer1;
        private RPPMAN.Views.Controls.受付時返戻理由表示Control 受付時返戻理由表示Control1;
        private DataGridViewTextBoxColumn 調剤行為DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn 点数;

        /// <summary>
        /// 内容を表示する受付テーブルの BindingSource。
        /// </summary>
        public BindingSource DataSource
        {
            set
            {
                // The supplied source replaces the designer-created one, so the reception that the
                // views follow comes from the owner from now on.
                this.処方せん受付ListBindingSource = value;
                this.処方せん受付ListBindingSource.CurrentChanged += this.処方せん受付ListBindingSource_CurrentChanged;
                // The grid's source keeps the DataMember "薬学管理料List" set in InitializeComponent,
                // so it lists that member of whatever reception is current.
                this.薬学管理料ListBindingSource.DataSource = this.処方せん受付ListBindingSource;
                this.受付時点数集計Control1.DataSource = this.処方せん受付ListBindingSource;
                this.受付時返戻理由表示Control1.DataSource = this.処方せん受付ListBindingSource;
            }
        }

        public 受付編集Control()
        {
            InitializeComponent();

            Util.EnableDoubleBuffering(this.薬学管理料ListDataGridView);

            // The setting holds the width of the right pane, not the splitter distance. For
            // example, a width of 700 and a stored 200 give a distance of 500.
            this.splitContainer1.SetSplitterDistance(
                this.Width - Properties.Settings.Default.受付編集Split1Distance);
        }

        /// <summary>
        /// スプリッタの位置で、保険の表示・編集領域の幅を保存する。
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // This is the inverse of the constructor's calculation, and it pairs with
            // FixedPanel.Panel2. For example, 700 - 498 stores 202.
            Properties.Settings.Default.受付編集Split1Distance
                = this.Width - this.splitContainer1.SplitterDistance;
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        private void 受付編集Control_Load(object sender, EventArgs e)
        {
            // If MEDMAS cannot be filled because of an OleDbException, the table stays empty and
            // the control still loads.
            try
            {
                this.mEDMASTableAdapter.Fill(this.receptDataSet.MEDMAS);
            }
            catch (System.Data.OleDb.OleDbException)
            {
            }
        }

        /// <summary>
        /// 受付テーブルの BindingSource における、現在の行が変更されたときのイベント処理を行う。
        /// </summary>
        private void 処方せん受付ListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The `as` cast gives null when there is no current item or it is not an I受付, and that
            // clears the list.
            this.受付内容ListControl1.受付 = this.処方せん受付ListBindingSource.Current as ModelInterfaces.I受付;
        }

#pragma warning disable 0067

        /// <summary>
        /// With false, the list and the grid are disabled and the control leaves the tab order;
        /// with true, the list also gets focus.
        /// </summary>
        internal bool IsEdit
        {
            set
            {
                this.受付内容ListControl1.Enabled = value;
                this.薬学管理料ListDataGridView.Enabled = value;
                this.TabStop = value;

                if (value)
                {
                    // The list shows the current reception: one made while the source's binding
                    // was suspended is not told by its CurrentChanged (Mono's).
                    this.受付内容ListControl1.受付 = this.処方せん受付ListBindingSource.Current as ModelInterfaces.I受付;
                    this.受付内容ListControl1.Focus();
                }
            }
        }

        /// <summary>
        /// 編集項目を編集する。
        /// </summary>
        internal void Do項目編集()
        {
            this.受付内容ListControl1.Do項目編集();
        }

        /// <summary>
        /// 編集項目を削除する。
        /// </summary>
        internal void Do項目削除()
        {
            this.受付内容ListControl1.Do項目削除();
        }

        /// <summary>
        /// Each Do and Exec member below only forwards to the list control.
        /// </summary>
        internal void Do薬袋印刷()
        {
            this.受付内容ListControl1.Do薬袋印刷();
        }

        internal void Do製剤編集()
        {
            this.受付内容ListControl1.Do製剤編集();
        }

        internal void Do指導文編集()
        {
            this.受付内容ListControl1.Do指導文編集();
        }

        /// <summary>
        /// These flags are read straight from the list control, so they reflect its state at the
        /// moment of the call.
        /// </summary>
        internal bool Is受付行
        {
            get
            {
                return this.受付内容ListControl1.Is受付行;
            }
        }

        internal bool Is処方せん行
        {
            get
            {
                return this.受付内容ListControl1.Is処方せん行;
            }
        }

        internal bool Is調剤行
        {
            get
            {
                return this.受付内容ListControl1.Is調剤行;
            }
        }

        internal bool Is医薬品行
        {
            get
            {
                return this.受付内容ListControl1.Is医薬品行;
            }
        }

        /// <summary>
        /// 編集項目の名前。
        /// </summary>
        internal string 編集項目名
        {
            get
            {
                return this.受付内容ListControl1.編集項目名;
            }
        }

        /// <summary>
        /// 削除項目の名前。
        /// </summary>
        internal string 削除項目名
        {
            get
            {
                return this.受付内容ListControl1.削除項目名;
            }
        }

        internal void Do時間区分編集()
        {
            this.受付内容ListControl1.Do時間区分編集();
        }

        internal void Do薬学管理料編集()
        {
            this.受付内容ListControl1.Do薬学管理料編集();
        }

        internal void Do保険公費編集()
        {
            this.受付内容ListControl1.Do保険公費編集();
        }

        internal void Exec介護保険編集()
        {
            this.受付内容ListControl1.Exec介護保険編集();
        }

#pragma warning  restore 0067

        /// <summary>
        /// 現在の受付を、最新のデータで更新する。
        /// </summary>
        internal void Reload()
        {
            //reload
            if (((System.Data.DataRow)this.受付内容ListControl1.受付.DataRow).RowState == System.Data.DataRowState.Detached)
            {
                // A Detached row has been removed from its table, so the list is cleared rather
                // than left showing it.
                this.受付内容ListControl1.受付 = null;
            }
            else
            {
                // The same reception is assigned again so that the list control is set up anew
                // with the row, which is still attached.
                this.受付内容ListControl1.受付 = this.受付内容ListControl1.受付;
            }

            // With false, only values are re-read and the schema is not, so bound views such as
            // the point summary and the fee grid refresh.
            this.処方せん受付ListBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// データが変更されたときの処理を行う。
        /// </summary>
        private void 受付内容ListControl1_DataChanged(object sender, EventArgs e)
        {
            // Edits made in the list are pushed to the other views bound to the reception source,
            // such as the totals and the fee grid.
            this.処方せん受付ListBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// 選択された行が変更されたときの処理を行う。
        /// </summary>
        private void 受付内容ListControl1_SelectionChanged(object sender, EventArgs e)
        {
            this.OnSelectionChanged(e);
        }

        /// <summary>
        /// SelectionChanged イベントを発生させる。
        /// </summary>
        /// <param name="e">イベント引数。</param>
        private void OnSelectionChanged(EventArgs e)
        {
            // When no handler is attached, the event is null and nothing is raised.
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// 選択肢された行が変更されたときのイベント。<see cref="EventHandler">EventHandler</see>型を使う。
        /// </summary>
        public event EventHandler SelectionChanged;

        internal string GetWarningText()
        {
            return this.受付内容ListControl1.GetWarningText();
        }

        internal string GetErrorText()
        {
            return this.受付内容ListControl1.GetErrorText();
        }

        private void 処方せん受付ListBindingSource_DataError(
            object sender, BindingManagerDataErrorEventArgs e)
        {
            // Binding errors from any of the three sources are shown in a dialog rather than
            // thrown.
            ErrorDialog.Show(e.Exception);
        }

        private void mEDMASBindingSource_DataError(object sender,
            BindingManagerDataErrorEventArgs e)
        {
            ErrorDialog.Show(e.Exception);
        }

        private void 薬学管理料ListBindingSource_DataError(
            object sender, BindingManagerDataErrorEventArgs e)
        {
            ErrorDialog.Show(e.Exception);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップする。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The reception source starts out typed to I受付 so that bound members resolve before the
        /// DataSource setter supplies the real source. Panel2 is fixed, so resizing the control
        /// only widens or narrows the left pane.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.薬学管理料ListBindingSource = new BindingSource(this.components);
            this.処方せん受付ListBindingSource = new BindingSource(this.components);
            this.薬学管理料ListDataGridView = new DataGridView();
            this.受付内容ListControl1 = new 受付内容ListControl();
            this.受付時点数集計Control1 = new 受付時点数集計Control();
            this.mEDMASBindingSource = new BindingSource(this.components);
            this.receptDataSet = new ReceptDataSet();
            this.mEDMASTableAdapter = new RPPMAN.ReceptDataSetTableAdapters.MEDMASTableAdapter();
            this.splitContainer1 = new SplitContainer();
            this.受付時返戻理由表示Control1 = new RPPMAN.Views.Controls.受付時返戻理由表示Control();
            this.調剤行為DataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.点数 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.薬学管理料ListBindingSource)).BeginInit();
            ((ISupportInitialize)(this.処方せん受付ListBindingSource)).BeginInit();
            ((ISupportInitialize)(this.薬学管理料ListDataGridView)).BeginInit();
            ((ISupportInitialize)(this.mEDMASBindingSource)).BeginInit();
            ((ISupportInitialize)(this.receptDataSet)).BeginInit();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            // 薬学管理料ListBindingSource
            //
            this.薬学管理料ListBindingSource.DataSource = this.処方せん受付ListBindingSource;
            this.薬学管理料ListBindingSource.DataMember = "薬学管理料List";
            this.薬学管理料ListBindingSource.DataError += new BindingManagerDataErrorEventHandler(this.薬学管理料ListBindingSource_DataError);
            //
            // 処方せん受付ListBindingSource
            //
            this.処方せん受付ListBindingSource.DataSource = typeof(RPPMAN.ModelInterfaces.I受付);
            this.処方せん受付ListBindingSource.DataError += new BindingManagerDataErrorEventHandler(this.処方せん受付ListBindingSource_DataError);
            this.処方せん受付ListBindingSource.CurrentChanged += new EventHandler(this.処方せん受付ListBindingSource_CurrentChanged);
            //
            // 薬学管理料ListDataGridView
            //
            this.薬学管理料ListDataGridView.AllowUserToAddRows = false;
            this.薬学管理料ListDataGridView.AllowUserToDeleteRows = false;
            this.薬学管理料ListDataGridView.AllowUserToResizeRows = false;
            this.薬学管理料ListDataGridView.AutoGenerateColumns = false;
            this.薬学管理料ListDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.薬学管理料ListDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.薬学管理料ListDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.薬学管理料ListDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.調剤行為DataGridViewTextBoxColumn,
            this.点数});
            this.薬学管理料ListDataGridView.DataSource = this.薬学管理料ListBindingSource;
            this.薬学管理料ListDataGridView.Dock = DockStyle.Fill;
            this.薬学管理料ListDataGridView.Location = new Point(0, 0);
            this.薬学管理料ListDataGridView.Name = "薬学管理料ListDataGridView";
            this.薬学管理料ListDataGridView.ReadOnly = true;
            this.薬学管理料ListDataGridView.RowHeadersVisible = false;
            this.薬学管理料ListDataGridView.RowTemplate.Height = 21;
            this.薬学管理料ListDataGridView.Size = new Size(194, 307);
            this.薬学管理料ListDataGridView.TabIndex = 0;
            //
            // 受付内容ListControl1
            //
            this.受付内容ListControl1.Dock = DockStyle.Fill;
            this.受付内容ListControl1.Location = new Point(0, 0);
            this.受付内容ListControl1.Name = "受付内容ListControl1";
            this.受付内容ListControl1.Size = new Size(494, 423);
            this.受付内容ListControl1.TabIndex = 0;
            this.受付内容ListControl1.受付 = null;
            this.受付内容ListControl1.DataChanged += new EventHandler(this.受付内容ListControl1_DataChanged);
            this.受付内容ListControl1.SelectionChanged += new EventHandler(this.受付内容ListControl1_SelectionChanged);
            //
            // 受付時点数集計Control1
            //
            this.受付時点数集計Control1.AutoSize = true;
            this.受付時点数集計Control1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.受付時点数集計Control1.Dock = DockStyle.Bottom;
            this.受付時点数集計Control1.Location = new Point(0, 307);
            this.受付時点数集計Control1.Name = "受付時点数集計Control1";
            this.受付時点数集計Control1.Padding = new Padding(2);
            this.受付時点数集計Control1.Size = new Size(194, 116);
            this.受付時点数集計Control1.TabIndex = 1;
            //
            // mEDMASBindingSource
            //
            this.mEDMASBindingSource.DataMember = "MEDMAS";
            this.mEDMASBindingSource.DataSource = this.receptDataSet;
            this.mEDMASBindingSource.DataError += new BindingManagerDataErrorEventHandler(this.mEDMASBindingSource_DataError);
            //
            // receptDataSet
            //
            this.receptDataSet.DataSetName = "ReceptDataSet";
            this.receptDataSet.Namespace = "http://tempuri.org/ReceptDataSet.xsd";
            this.receptDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            //
            // mEDMASTableAdapter
            //
            this.mEDMASTableAdapter.ClearBeforeFill = true;
            //
            // splitContainer1
            //
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.受付内容ListControl1);
            this.splitContainer1.Panel1.Controls.Add(this.受付時返戻理由表示Control1);
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.薬学管理料ListDataGridView);
            this.splitContainer1.Panel2.Controls.Add(this.受付時点数集計Control1);
            this.splitContainer1.Size = new Size(700, 427);
            this.splitContainer1.SplitterDistance = 498;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            this.splitContainer1.SplitterMoved += new SplitterEventHandler(this.splitContainer1_SplitterMoved);
            //
            // 受付時返戻理由表示Control1
            //
            this.受付時返戻理由表示Control1.AutoSize = true;
            this.受付時返戻理由表示Control1.Dock = DockStyle.Bottom;
            this.受付時返戻理由表示Control1.Location = new Point(0, 423);
            this.受付時返戻理由表示Control1.Name = "受付時返戻理由表示Control1";
            this.受付時返戻理由表示Control1.Size = new Size(494, 0);
            this.受付時返戻理由表示Control1.TabIndex = 1;
            //
            // 調剤行為DataGridViewTextBoxColumn
            //
            this.調剤行為DataGridViewTextBoxColumn.DataPropertyName = "調剤行為";
            this.調剤行為DataGridViewTextBoxColumn.HeaderText = "薬学管理料名称";
            this.調剤行為DataGridViewTextBoxColumn.Name = "調剤行為DataGridViewTextBoxColumn";
            this.調剤行為DataGridViewTextBoxColumn.ReadOnly = true;
            //
            // 点数
            //
            this.点数.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.点数.DataPropertyName = "点数";
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.点数.DefaultCellStyle = dataGridViewCellStyle1;
            this.点数.HeaderText = "点数";
            this.点数.MinimumWidth = 30;
            this.点数.Name = "点数";
            this.点数.ReadOnly = true;
            this.点数.Width = 30;
            //
            // 受付編集Control
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "受付編集Control";
            this.Size = new Size(700, 427);
            this.Load += new EventHandler(this.受付編集Control_Load);
            ((ISupportInitialize)(this.薬学管理料ListBindingSource)).EndInit();
            ((ISupportInitialize)(this.処方せん受付ListBindingSource)).EndInit();
            ((ISupportInitialize)(this.薬学管理料ListDataGridView)).EndInit();
            ((ISupportInitialize)(this.mEDMASBindingSource)).EndInit();
            ((ISupportInitialize)(this.receptDataSet)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
