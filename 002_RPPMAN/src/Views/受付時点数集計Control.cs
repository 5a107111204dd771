/*
 * Shows the current reception's point totals and patient charge as a two-column table of caption
 * labels and value labels. The DataSource setter moves the CurrentChanged and ListChanged
 * subscriptions from the old BindingSource to the new one, then redraws at once. Both events lead
 * to UpdateValues, which reads the current item as I受付 and either fills all six value labels or
 * blanks them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views
{
    /// <summary>
    /// 受付の点数の集計(技術料・薬学管理料・薬剤料・特定保険医療材料・合計)と患者負担金額を表示するコントロール。
    /// </summary>
    public class 受付時点数集計Control : UserControl
    {
        /// <summary>
        /// Bound source whose current item is displayed; null leaves every value label empty.
        /// </summary>
        private BindingSource m_dataSource;

        private TableLayoutPanel tableLayoutPanel1;
        private Label label調剤技術料;
        private Label label薬学管理料;
        private Label label薬剤料;
        private Label label特定保険医療材料;
        private Label label合計;
        private Label label患者負担金額;

        public 受付時点数集計Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示する受付の BindingSource。現在の受付が変わったときと、値が更新されたとき(ResetBindings)に表示を更新する。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingSource DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                // Unhook the previous source first, so a replaced BindingSource no longer triggers
                // redraws of this control.
                if (m_dataSource != null)
                {
                    m_dataSource.CurrentChanged -= DataSource_Changed;
                    m_dataSource.ListChanged -= DataSource_Changed;
                }
                m_dataSource = value;
                if (m_dataSource != null)
                {
                    m_dataSource.CurrentChanged += DataSource_Changed;
                    m_dataSource.ListChanged += DataSource_Changed;
                }
                // Redraw on every assignment, so setting null or a source with no current item
                // clears the labels right away.
                UpdateValues();
            }
        }

        private void DataSource_Changed(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void UpdateValues()
        {
            // Mono's BindingSource tells of a new list while its position is still -1, where
            // Current throws; the reception comes with the position's change.
            var 受付 = m_dataSource?.Position >= 0 ? m_dataSource.Current as I受付 : null;
            // Null covers a missing source, a negative position and a current item that is not an
            // I受付; each case blanks every value label.
            if (受付 == null)
            {
                label調剤技術料.Text = "";
                label薬学管理料.Text = "";
                label薬剤料.Text = "";
                label特定保険医療材料.Text = "";
                label合計.Text = "";
                label患者負担金額.Text = "";
                return;
            }

            // Each point value is appended with the unit, for example 120 becomes "120点".
            var 点数 = 受付.全点数計算;
            label調剤技術料.Text = 点数.調剤技術料_加算込み + "点";
            label薬学管理料.Text = 点数.薬学管理料 + "点";
            label薬剤料.Text = 点数.薬剤料 + "点";
            label特定保険医療材料.Text = 点数.特定医療保険材料点数 + "点";
            label合計.Text = 点数.合計 + "点";
            // The "#,0" format adds thousands separators and no decimals, so 12340 is shown as
            // "12,340円".
            label患者負担金額.Text = 受付.患者負担金額計算.患者負担金額_10円単位.ToString("#,0") + "円";
        }

        /// <summary>
        /// Value labels sit right-anchored in the second column, so numbers line up on their right
        /// edge.
        /// </summary>
        private static Label CreateValueLabel(string name)
        {
            return new Label
            {
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                Name = name,
                TextAlign = ContentAlignment.MiddleRight,
            };
        }

        /// <summary>
        /// Row i of the table pairs captions[i] with values[i], so both arrays must keep the same
        /// order and length.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label調剤技術料 = CreateValueLabel("label調剤技術料");
            this.label薬学管理料 = CreateValueLabel("label薬学管理料");
            this.label薬剤料 = CreateValueLabel("label薬剤料");
            this.label特定保険医療材料 = CreateValueLabel("label特定保険医療材料");
            this.label合計 = CreateValueLabel("label合計");
            this.label患者負担金額 = CreateValueLabel("label患者負担金額");
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.Size = new Size(194, 108);
            this.tableLayoutPanel1.TabIndex = 0;
            var captions = new[] { "調剤技術料", "薬学管理料", "薬剤料", "特定保険医療材料", "合計点数", "患者負担金額" };
            var values = new[] { this.label調剤技術料, this.label薬学管理料, this.label薬剤料, this.label特定保険医療材料, this.label合計, this.label患者負担金額 };
            for (var i = 0; i < values.Length; i++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                this.tableLayoutPanel1.Controls.Add(new Label { Anchor = AnchorStyles.Left, AutoSize = true, Text = captions[i] }, 0, i);
                this.tableLayoutPanel1.Controls.Add(values[i], 1, i);
            }
            // 
            // 受付時点数集計Control
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "受付時点数集計Control";
            this.Size = new Size(194, 116);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
