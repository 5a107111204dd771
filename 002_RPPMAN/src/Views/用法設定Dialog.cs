/*
 * Edits the ZAIMAS rows as a tree and saves them through the table adapter. Load fills an
 * in-memory dataset and builds the tree from root rows and their related child rows, keeping each
 * row in its node's Tag. Selecting a node copies the row into the name box and code combo, guarded
 * by m_updating. Edits made in those controls go straight back into the row and refresh the node
 * text. Nothing reaches the database until 保存 calls Update.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetTableAdapters;

namespace RPPMAN.Views
{
    /// <summary>
    /// 剤形・用法の設定（ZAIMAS）を木で表示し、選んだ項目の名称と、レセプトに記録する用法コードを設定するダイアログ。
    /// 用法コードは kaisi_pos に番号の文字列で保存する（処方の入力が int.TryParse で読み戻す）。
    /// </summary>
    public class 用法設定Dialog : Form
    {
        /// <summary>
        /// Holds every edit in memory for this dialog instance; closing without saving discards it.
        /// </summary>
        private readonly ReceptDataSet m_dataset = new ReceptDataSet();
        /// <summary>
        /// True while AfterSelect fills the controls, so the change handlers do not write those
        /// values back into the row.
        /// </summary>
        private bool m_updating;

        public 用法設定Dialog()
        {
            InitializeComponent();
            combo用法コード.DisplayMember = "Label";
            combo用法コード.ValueMember = "Value";
            // Distinct drops enum values that appear more than once; なし maps to value "" and label
            // "（なし）", and every other code maps to its number as a string, labelled with that
            // number and its declared name minus the first character.
            combo用法コード.DataSource = Enum.GetValues(typeof(用法コード)).Cast<用法コード>().Distinct()
                .Select(code => new C選択肢<string>(code == 用法コード.なし ? "" : ((int)code).ToString(),
                    code == 用法コード.なし ? "（なし）" : string.Format("{0} {1}", (int)code, code.宣言名().Substring(1))))
                .ToList();
        }

        private void 用法設定Dialog_Load(object sender, EventArgs e)
        {
            using (var adapter = new ZAIMASTableAdapter())
            {
                // The table is reloaded each time the form loads, replacing nothing but filling
                // the dialog's own dataset.
                adapter.Fill(m_dataset.ZAIMAS);
            }
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            // 剤形（bun_1 = 1）から、search_1/search_2 が指す子をたどる
            foreach (ReceptDataSet.ZAIMASRow row in m_dataset.ZAIMAS.Select("bun_1 = 1 and bun_2 >= 0", "bun_2"))
            {
                // Roots are rows with bun_1 = 1 and a non-negative bun_2, in bun_2 order.
                treeView.Nodes.Add(CreateNode(row, 0));
            }
            treeView.EndUpdate();
            groupDetail.Enabled = false;
        }

        private static TreeNode CreateNode(ReceptDataSet.ZAIMASRow row, int depth)
        {
            // The row is kept in Tag so that selection and the edit handlers can reach it
            // directly.
            var node = new TreeNode(GetNodeText(row)) { Tag = row };
            // 設定の木は4段まで
            if (depth < 3)
            {
                // Children come from the table's relation, skip rows whose bun_3 is "-1", and are
                // ordered by bun_2; nodes at depth 3 get no children.
                foreach (var child in row.GetZAIMASRows().Where(r => r.bun_3 != "-1").OrderBy(r => r.bun_2))
                {
                    node.Nodes.Add(CreateNode(child, depth + 1));
                }
            }
            return node;
        }

        private static string GetNodeText(ReceptDataSet.ZAIMASRow row)
        {
            var name = row.IszaikeiNull() ? "" : row.zaikei.Trim();
            // For example, zaikei "錠剤" with kaisi_pos "12" gives "錠剤  [12]"; a null, non-numeric
            // or zero code gives the name alone.
            if (!row.IsNull("kaisi_pos") && int.TryParse(row.kaisi_pos, out var code) && code != 0)
            {
                return string.Format("{0}  [{1}]", name, code);
            }
            return name;
        }

        private ReceptDataSet.ZAIMASRow SelectedRow
        {
            get { return treeView.SelectedNode?.Tag as ReceptDataSet.ZAIMASRow; }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var row = SelectedRow;
            groupDetail.Enabled = row != null;
            if (row == null)
            {
                return;
            }
            m_updating = true;
            txt名称.Text = row.IszaikeiNull() ? "" : row.zaikei;
            var value = row.IsNull("kaisi_pos") ? "" : row.kaisi_pos.Trim();
            // A code that is zero or not a number selects the （なし） entry; parsing also normalises
            // text such as "07" to "7", so that it matches a combo value.
            combo用法コード.SelectedValue = int.TryParse(value, out var code) && code != 0 ? code.ToString() : "";
            m_updating = false;
        }

        private void txt名称_TextChanged(object sender, EventArgs e)
        {
            var row = SelectedRow;
            // Skip writes caused by AfterSelect filling the box, and skip when nothing is
            // selected.
            if (m_updating || row == null)
            {
                return;
            }
            row.zaikei = txt名称.Text;
            // Refresh the node text so the tree shows the edit at once.
            treeView.SelectedNode.Text = GetNodeText(row);
        }

        private void combo用法コード_SelectedIndexChanged(object sender, EventArgs e)
        {
            var row = SelectedRow;
            if (m_updating || row == null || combo用法コード.SelectedValue == null)
            {
                return;
            }
            // Stores the code as a string, "" for なし, which GetNodeText then shows with no
            // bracketed suffix.
            row.kaisi_pos = (string)combo用法コード.SelectedValue;
            treeView.SelectedNode.Text = GetNodeText(row);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                using (var adapter = new ZAIMASTableAdapter())
                {
                    // Update writes only the changed rows; on failure the error is logged and
                    // shown, and the dialog stays open with its edits kept.
                    adapter.Update(m_dataset.ZAIMAS);
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
                RPPMessageBox.Show("用法設定の保存に失敗しました。\r\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The dataset is disposed along with the form's components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                m_dataset.Dispose();
            }
            base.Dispose(disposing);
        }

        private TreeView treeView;
        private GroupBox groupDetail;
        private Label label1;
        private TextBox txt名称;
        private Label label2;
        private ComboBox combo用法コード;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// btnCancel carries DialogResult.Cancel and is the form's CancelButton, so Esc or 閉じる
        /// closes without calling Update.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView = new System.Windows.Forms.TreeView();
            this.groupDetail = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txt名称 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.combo用法コード = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(12, 12);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(300, 400);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // groupDetail
            // 
            this.groupDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDetail.Controls.Add(this.label1);
            this.groupDetail.Controls.Add(this.txt名称);
            this.groupDetail.Controls.Add(this.label2);
            this.groupDetail.Controls.Add(this.combo用法コード);
            this.groupDetail.Location = new System.Drawing.Point(318, 12);
            this.groupDetail.Name = "groupDetail";
            this.groupDetail.Size = new System.Drawing.Size(250, 120);
            this.groupDetail.TabIndex = 1;
            this.groupDetail.TabStop = false;
            this.groupDetail.Text = "選んだ項目";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称";
            // 
            // txt名称
            // 
            this.txt名称.Location = new System.Drawing.Point(10, 36);
            this.txt名称.MaxLength = 50;
            this.txt名称.Name = "txt名称";
            this.txt名称.Size = new System.Drawing.Size(230, 19);
            this.txt名称.TabIndex = 1;
            this.txt名称.TextChanged += new System.EventHandler(this.txt名称_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "用法コード";
            // 
            // combo用法コード
            // 
            this.combo用法コード.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo用法コード.FormattingEnabled = true;
            this.combo用法コード.Location = new System.Drawing.Point(10, 82);
            this.combo用法コード.Name = "combo用法コード";
            this.combo用法コード.Size = new System.Drawing.Size(230, 20);
            this.combo用法コード.TabIndex = 3;
            this.combo用法コード.SelectedIndexChanged += new System.EventHandler(this.combo用法コード_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(412, 389);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(493, 389);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "閉じる";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // 用法設定Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(580, 424);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupDetail);
            this.Controls.Add(this.treeView);
            this.MinimizeBox = false;
            this.Name = "用法設定Dialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用法設定";
            this.Load += new System.EventHandler(this.用法設定Dialog_Load);
            this.groupDetail.ResumeLayout(false);
            this.groupDetail.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
