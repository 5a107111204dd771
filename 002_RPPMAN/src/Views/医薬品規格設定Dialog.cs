/*
 * Edits the Y_rate table, which maps a drug code (knpplus) to a whole number of 1 or more, in a
 * grid that has a read-only drug name column. OnLoad fills the grid from the table ordered by
 * code. CellValidating checks each cell as it is left, and CellEndEdit refreshes the name after
 * the code changes. Closing with OK re-checks every row and then Save replaces the whole table
 * with the grid's rows; closing any other way writes nothing.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.Models;

namespace RPPMAN.Views
{
    /// <summary>
    /// 後発医薬品使用割合の計算で、薬品の使用量を規格単位数量に直す単位(Y_rate)を薬品ごとに設定するダイアログ。
    /// ここに設定のない薬品は、調剤時の薬品の規格(yakrate)で割る。
    /// </summary>
    public class 医薬品規格設定Dialog : Form
    {
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn knpplusColumn;
        private DataGridViewTextBoxColumn 薬品名Column;
        private DataGridViewTextBoxColumn rateColumn;
        private Panel panel1;
        private Button buttonOK;
        private Button buttonCancel;

        public 医薬品規格設定Dialog()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            // The UIStyle lives as long as the form and is disposed with it.
            Disposed += (_, e) => uiStyle.Dispose();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A connection is opened for this load and another for each save; the form keeps none
            // open.
            using (var connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                using (var command = new OleDbCommand("SELECT knpplus, rate FROM Y_rate ORDER BY knpplus", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var knpplus = reader.GetString(0);
                        // Cells are filled in column order: code, looked-up name, rate.
                        dataGridView1.Rows.Add(knpplus, Get薬品名(knpplus), reader.GetInt32(1));
                    }
                }
            }
        }

        private static string Get薬品名(string knpplus)
        {
            // The Sub list is searched first, so a code found there hides any Master entry. A code
            // found in neither list gives an empty name.
            var item = MasterAndSubList<YAKMASList, YAKMASItem>.Sub.FindByKnpplus(knpplus)
                ?? MasterAndSubList<YAKMASList, YAKMASItem>.Master.FindByKnpplus(knpplus);
            return item?.yakname ?? "";
        }

        /// <summary>
        /// The whole table is written again from the grid, in one transaction.
        /// </summary>
        private void Save()
        {
            using (var connection = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // Deleting and then inserting every row inside one transaction leaves the
                    // table matching the grid exactly. If any insert throws, Commit is never
                    // reached, and disposing the uncommitted transaction leaves the table as it
                    // was.
                    using (var command = new OleDbCommand("DELETE FROM Y_rate", connection, transaction))
                    {
                        command.ExecuteNonQuery();
                    }
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        // The empty row used for adding is skipped.
                        if (row.IsNewRow)
                        {
                            continue;
                        }
                        using (var command = new OleDbCommand("INSERT INTO Y_rate (knpplus, rate) VALUES (?, ?)", connection, transaction))
                        {
                            // OLE DB binds ? parameters by position, so these two must be added in
                            // the column order of the INSERT; their names play no part in binding.
                            command.Parameters.AddWithValue("@knpplus", Convert.ToString(row.Cells[knpplusColumn.Index].Value).Trim());
                            command.Parameters.AddWithValue("@rate", Convert.ToInt32(row.Cells[rateColumn.Index].Value));
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The adding row is not checked, so leaving it empty does not trap the user in it.
            if (dataGridView1.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }
            var text = Convert.ToString(e.FormattedValue).Trim();
            string error = null;
            if (e.ColumnIndex == knpplusColumn.Index)
            {
                // The code must be 1 to 10 characters after trimming, the same limit as the
                // column's MaxInputLength.
                if (text.Length == 0 || text.Length > 10)
                {
                    error = "薬品コードを入力してください。";
                }
            }
            else if (e.ColumnIndex == rateColumn.Index)
            {
                // The rate must be a whole number of 1 or more. For example, "3" passes, while
                // "0", "-2", "1.5" and "" all fail.
                if (!int.TryParse(text, out var rate) || rate <= 0)
                {
                    error = "規格単位を1以上の整数で入力してください。";
                }
            }
            // An empty text clears an earlier error on the row. Cancel keeps the focus in the cell
            // until the value is fixed.
            dataGridView1.Rows[e.RowIndex].ErrorText = error ?? "";
            e.Cancel = error != null;
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == knpplusColumn.Index)
            {
                var row = dataGridView1.Rows[e.RowIndex];
                // The name cell is read-only, so this is the only place it is refreshed, using the
                // trimmed code.
                row.Cells[薬品名Column.Index].Value = Get薬品名(Convert.ToString(row.Cells[knpplusColumn.Index].Value).Trim());
            }
        }

        private void 医薬品規格設定Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with Cancel or the close box skips both the check and Save.
            if (DialogResult != DialogResult.OK)
            {
                return;
            }
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                // Every row is checked again here because a cell that was never entered, such as
                // the rate of a row where only the code was typed, may not have been through
                // CellValidating and can still hold null, which TryParse rejects.
                if (string.IsNullOrWhiteSpace(Convert.ToString(row.Cells[knpplusColumn.Index].Value))
                    || !int.TryParse(Convert.ToString(row.Cells[rateColumn.Index].Value), out var rate) || rate <= 0)
                {
                    RPPMessageBox.Show("薬品コードと規格単位を入力してください。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dataGridView1.CurrentCell = row.Cells[knpplusColumn.Index];
                    // The close is cancelled and the focus moves to the code cell of the first bad
                    // row.
                    e.Cancel = true;
                    return;
                }
            }
            // Save runs inside FormClosing, so the dialog closes only after the table has been
            // written.
            Save();
        }

        /// <summary>
        /// OK carries DialogResult.OK, which FormClosing checks. Cancel has CausesValidation off,
        /// so a cell that fails CellValidating does not stop it.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.knpplusColumn = new DataGridViewTextBoxColumn();
            this.薬品名Column = new DataGridViewTextBoxColumn();
            this.rateColumn = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.knpplusColumn,
            this.薬品名Column,
            this.rateColumn});
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new Size(484, 360);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // knpplusColumn
            // 
            this.knpplusColumn.HeaderText = "薬品コード";
            this.knpplusColumn.MaxInputLength = 10;
            this.knpplusColumn.Name = "knpplusColumn";
            this.knpplusColumn.Width = 100;
            // 
            // 薬品名Column
            // 
            this.薬品名Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.薬品名Column.HeaderText = "薬品名";
            this.薬品名Column.Name = "薬品名Column";
            this.薬品名Column.ReadOnly = true;
            // 
            // rateColumn
            // 
            this.rateColumn.HeaderText = "規格単位";
            this.rateColumn.Name = "rateColumn";
            this.rateColumn.Width = 70;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 360);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(484, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(316, 9);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(397, 9);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // 医薬品規格設定Dialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(484, 401);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "医薬品規格設定Dialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "医薬品規格設定";
            this.FormClosing += new FormClosingEventHandler(this.医薬品規格設定Dialog_FormClosing);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
