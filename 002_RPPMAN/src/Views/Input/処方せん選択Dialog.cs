/*
 * Lists one patient's prescriptions in a read-only grid. The grid is built from a dataset filled
 * for that patient alone, and each row is tagged with its prescription model. On OK, the
 * prescription in the current row is copied into the care record. OK, whether from the button or a
 * double-click, is refused in FormClosing while no row is current. The model set built on load
 * belongs to the dialog and is disposed with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 介護の記録に写す処方せん(医療機関・医師・処方内容)を、患者の受付から選ぶダイアログ。
    /// </summary>
    public class 処方せん選択Dialog : Form
    {
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn 調剤日Column;
        private DataGridViewTextBoxColumn 交付日Column;
        private DataGridViewTextBoxColumn 医療機関Column;
        private DataGridViewTextBoxColumn 医師Column;
        private Panel panel1;
        private Button buttonOK;
        private Button buttonCancel;

        private ReceptDataSet m_receptDataSet;
        /// <summary>
        /// Null until LoadFromModel runs. It is disposed in the Disposed handler.
        /// </summary>
        private ModelSet m_modelset;

        public 処方せん選択Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            Disposed += (_, e) =>
            {
                uiStyle.Dispose();
                // The null check covers a dialog disposed without LoadFromModel ever having been
                // called.
                m_modelset?.Dispose();
            };
        }

        /// <summary>
        /// 介護の患者の受付を読み込み、処方せんを新しい順に並べる。
        /// </summary>
        public void LoadFromModel(C介護 model)
        {
            var 患者ID = model.患者.ID;
            m_receptDataSet = new ReceptDataSet();
            // Constraints stay off while the tables are filled one by one. They are fixed and
            // enforced only after all of them are loaded.
            m_receptDataSet.EnforceConstraints = false;
            // The patient row is copied from the model's own row, not read again, so PATMAS holds
            // only this one row.
            m_receptDataSet.PATMAS.ImportRow((DataRow)model.患者.DataRow);
            // MEDMAS and MEDDOC are filled in full. The other tables are filled for this patient
            // only.
            using (var adapter = new MEDMASTableAdapter()) adapter.Fill(m_receptDataSet.MEDMAS);
            using (var adapter = new MEDDOCTableAdapter()) adapter.Fill(m_receptDataSet.MEDDOC);
            using (var adapter = new RPPSTMHISTTableAdapter()) adapter.FillByPerson(m_receptDataSet.RPPSTMHIST, (short)患者ID);
            using (var adapter = new RPPSTMBYOINTableAdapter()) adapter.FillByPerson(m_receptDataSet.RPPSTMBYOIN, (short)患者ID);
            using (var adapter = new RPPSTMINFOTableAdapter()) adapter.FillByPerson(m_receptDataSet.RPPSTMINFO, (short)患者ID);
            using (var adapter = new RPPSTMPHYTableAdapter()) adapter.FillByPerson(m_receptDataSet.RPPSTMPHY, 患者ID);
            using (var adapter = new RPPSTMTEKIYOUTableAdapter()) adapter.FillByPerson(m_receptDataSet.RPPSTMTEKIYOU, (short)患者ID);
            using (var adapter = new 自己負担限度額TableAdapter()) adapter.FillByPerson(m_receptDataSet.自己負担限度額, 患者ID);
            using (var adapter = new 他病院負担額TableAdapter()) adapter.FillByPerson(m_receptDataSet.他病院負担額, 患者ID);
            m_receptDataSet.FixConstraints();
            Util.EnforceConstraints(m_receptDataSet);

            // The set's first patient is the imported one, since it is the only row in PATMAS.
            m_modelset = new ModelSetForEdit(m_receptDataSet);
            // Example: a reception with 調剤日 on day 20 comes before one on day 10. Within one
            // reception, the later 処方日 comes first.
            var list = from 受付 in m_modelset.患者List[0].Children
                       from 処方せん in 受付.Children
                       orderby 受付.調剤日 descending, 処方せん.処方日 descending
                       select 処方せん;

            // Clearing first means that loading again does not add the rows twice.
            dataGridView1.Rows.Clear();
            foreach (var 処方せん in list)
            {
                // A prescription without an institution or a doctor shows a blank cell in that
                // column.
                var i = dataGridView1.Rows.Add(
                    Util.DateToShortString(処方せん.処方せん受付.調剤日),
                    Util.DateToShortString(処方せん.処方日),
                    処方せん.医療機関?.名称,
                    処方せん.医師?.氏名);
                // The model is kept in Tag, so SaveToModel reads the selected prescription from
                // the row and not from its cell text.
                dataGridView1.Rows[i].Tag = 処方せん;
            }
        }

        /// <summary>
        /// 選んだ処方せんの内容を介護の記録に写す。
        /// </summary>
        public void SaveToModel(C介護 model)
        {
            model.Set処方せん内容(dataGridView1.CurrentRow?.Tag as I処方せん);
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the column header, so a double-click there does not accept.
            if (e.RowIndex >= 0)
            {
                // Setting DialogResult closes the modal form, and the close still passes through
                // the FormClosing check.
                DialogResult = DialogResult.OK;
            }
        }

        private void 処方せん選択Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Example: a patient with no prescriptions gives an empty grid with no current row, so
            // OK shows the message and the dialog stays open.
            if (DialogResult == DialogResult.OK && dataGridView1.CurrentRow == null)
            {
                RPPMessageBox.Show("処方せんが選択されていません。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.調剤日Column = new DataGridViewTextBoxColumn();
            this.交付日Column = new DataGridViewTextBoxColumn();
            this.医療機関Column = new DataGridViewTextBoxColumn();
            this.医師Column = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.調剤日Column,
            this.交付日Column,
            this.医療機関Column,
            this.医師Column});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(584, 320);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // 調剤日Column
            // 
            this.調剤日Column.HeaderText = "調剤日";
            this.調剤日Column.Name = "調剤日Column";
            this.調剤日Column.Width = 80;
            // 
            // 交付日Column
            // 
            this.交付日Column.HeaderText = "交付日";
            this.交付日Column.Name = "交付日Column";
            this.交付日Column.Width = 80;
            // 
            // 医療機関Column
            // 
            this.医療機関Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.医療機関Column.HeaderText = "医療機関";
            this.医療機関Column.Name = "医療機関Column";
            // 
            // 医師Column
            // 
            this.医師Column.HeaderText = "医師";
            this.医師Column.Name = "医師Column";
            this.医師Column.Width = 120;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 320);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(584, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(416, 9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(497, 9);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 処方せん選択Dialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(584, 361);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "処方せん選択Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "処方せん選択";
            this.FormClosing += new FormClosingEventHandler(this.処方せん選択Dialog_FormClosing);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
