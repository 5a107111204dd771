/*
 * Shows the interactions that the set reception returns from Get全相互作用 in a read-only grid, one row
 * each with the drug, the other drug's dispensing date and name, and the symptom. Setting 受付
 * replaces the grid's rows and null empties it; the single button closes the dialog as Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 受付の薬品と、最近の受付の薬品との相互作用を一覧するダイアログ。
    /// </summary>
    public class 相互作用Dialog : Form
    {
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn 医薬品名称Column;
        private DataGridViewTextBoxColumn Other調剤日Column;
        private DataGridViewTextBoxColumn Other医薬品名称Column;
        private DataGridViewTextBoxColumn 症状Column;
        private Panel panel1;
        private Button buttonClose;

        private I受付 m_受付;

        public 相互作用Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            // The style object lives as long as the dialog and is disposed with it.
            Disposed += (_, e) => uiStyle.Dispose();
        }

        /// <summary>
        /// 相互作用を表示する受付。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public I受付 受付
        {
            get
            {
                return m_受付;
            }
            set
            {
                m_受付 = value;
                // ToList gives the grid an indexed list to bind to, taken when the property is
                // set, so later changes to the reception appear only after 受付 is set again.
                dataGridView1.DataSource = value == null ? null : value.Get全相互作用().ToList();
            }
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.医薬品名称Column = new DataGridViewTextBoxColumn();
            this.Other調剤日Column = new DataGridViewTextBoxColumn();
            this.Other医薬品名称Column = new DataGridViewTextBoxColumn();
            this.症状Column = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.buttonClose = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.医薬品名称Column,
            this.Other調剤日Column,
            this.Other医薬品名称Column,
            this.症状Column});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(684, 380);
            this.dataGridView1.TabIndex = 0;
            // 
            // 医薬品名称Column
            // 
            this.医薬品名称Column.DataPropertyName = "医薬品名称";
            this.医薬品名称Column.HeaderText = "薬品";
            this.医薬品名称Column.Name = "医薬品名称Column";
            this.医薬品名称Column.Width = 160;
            // 
            // Other調剤日Column
            // 
            this.Other調剤日Column.DataPropertyName = "Other調剤日";
            this.Other調剤日Column.HeaderText = "調剤日";
            this.Other調剤日Column.Name = "Other調剤日Column";
            this.Other調剤日Column.Width = 70;
            // 
            // Other医薬品名称Column
            // 
            this.Other医薬品名称Column.DataPropertyName = "Other医薬品名称";
            this.Other医薬品名称Column.HeaderText = "相手の薬品";
            this.Other医薬品名称Column.Name = "Other医薬品名称Column";
            this.Other医薬品名称Column.Width = 160;
            // 
            // 症状Column
            // 
            this.症状Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.症状Column.DataPropertyName = "症状";
            this.症状Column.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.症状Column.HeaderText = "症状";
            this.症状Column.Name = "症状Column";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 380);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(684, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(597, 9);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // 相互作用Dialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(684, 421);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "相互作用Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "相互作用";
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
