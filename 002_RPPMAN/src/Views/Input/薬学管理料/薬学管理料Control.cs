/*
 * Lists every 薬学管理料Types kind once, in numeric order, as a grid row with its name and an editable
 * count, and keeps the kind in the row's Tag. LoadFromModel fills the counts from the reception,
 * and SaveToModel writes back only the counts that differ; both depend on the rows the constructor
 * builds. Cell validation keeps each count between 0 and 9, and the row's error text is cleared
 * once its cell passes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input.薬学管理料
{
    /// <summary>
    /// 受付の薬学管理料の回数を、種別ごとに一覧で編集するコントロール(R04・R06 の専用ダイアログがない改定で使う)。
    /// </summary>
    public class 薬学管理料Control : UserControl
    {
        /// <summary>
        /// Every kind once, under the name declared first for its value.
        /// </summary>
        private static readonly 薬学管理料Types[] 種別List = Enum.GetValues(typeof(薬学管理料Types))
            .Cast<薬学管理料Types>()
            .Distinct()
            .OrderBy(type => (int)type)
            .ToArray();

        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn 名称Column;
        private DataGridViewTextBoxColumn 回数Column;

        public 薬学管理料Control()
        {
            InitializeComponent();
            foreach (var type in 種別List)
            {
                // Rows.Add returns the new row's index; each count starts at 0 until LoadFromModel
                // runs.
                var i = dataGridView1.Rows.Add(type.宣言名(), 0);
                dataGridView1.Rows[i].Tag = type;
            }
        }

        public void LoadFromModel(I受付 model)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // The kind stored in the Tag by the constructor is cast back to ask the model for
                // that kind's count.
                row.Cells[回数Column.Index].Value = model.Get薬学管理料回数((薬学管理料Types)row.Tag);
            }
        }

        public void SaveToModel(I受付 model)
        {
            // EndEdit commits a cell that is still being typed into, so the loop reads the new
            // text and not the old value.
            dataGridView1.EndEdit();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                var type = (薬学管理料Types)row.Tag;
                // The cell can hold the int put in by LoadFromModel or the text a user typed, and
                // Convert.ToInt32 reads both.
                var 回数 = Convert.ToInt32(row.Cells[回数Column.Index].Value);
                // Only changed counts are written, so kinds the reception does not hold stay out
                // of its count string.
                if (model.Get薬学管理料回数(type) != 回数)
                {
                    model.Set薬学管理料回数(type, 回数);
                }
            }
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != 回数Column.Index)
            {
                return;
            }
            // One digit is stored per kind.
            if (!int.TryParse(Convert.ToString(e.FormattedValue), out var 回数) || 回数 < 0 || 回数 > 9)
            {
                dataGridView1.Rows[e.RowIndex].ErrorText = "回数は0～9で入力してください。";
                // Cancel keeps the user in the cell until the value is valid, so for example "10"
                // or "-1" is refused here.
                e.Cancel = true;
            }
        }

        private void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            dataGridView1.Rows[e.RowIndex].ErrorText = "";
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new DataGridView();
            this.名称Column = new DataGridViewTextBoxColumn();
            this.回数Column = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.名称Column,
            this.回数Column});
            this.dataGridView1.Location = new Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new Size(420, 400);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellValidated += new DataGridViewCellEventHandler(this.dataGridView1_CellValidated);
            // 
            // 名称Column
            // 
            this.名称Column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.名称Column.HeaderText = "薬学管理料";
            this.名称Column.Name = "名称Column";
            this.名称Column.ReadOnly = true;
            this.名称Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // 回数Column
            // 
            this.回数Column.HeaderText = "回数";
            this.回数Column.Name = "回数Column";
            this.回数Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.回数Column.Width = 50;
            // 
            // 薬学管理料Control
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "薬学管理料Control";
            this.Size = new Size(444, 424);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
