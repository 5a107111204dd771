/*
 * Offers a preview of one report type, "E_LFH", for the reception assigned to it, and adds a red
 * warning label to the base class's flowLayoutPanel1. Assigning a non-null 受付 refreshes both the
 * preview and the warning. CreatePrintDocument selects the print-table row for the type and data,
 * builds an 電子お薬手帳Document from the reception, and applies the stored printer settings when such a
 * row exists. GetWarning checks the reception in a fixed order and returns the first message that
 * applies, or "".
 */
using RPPMAN.Print;

using System;
using System.Linq;

using ReportTables = RPPMAN.ReceptDataSet;

namespace RPPMAN.Views
{
    /// <summary>
    /// 受付の電子情報を表示するための <see cref="印刷Control"/> 。
    /// </summary>
    public class 受付電子情報Control : 印刷Control
    {
        /// <summary>
        /// Created in the constructor and filled only by UpdateWarning.
        /// </summary>
        private readonly System.Windows.Forms.Label label警告;

        /// <summary>
        /// 選択肢の配列を得る。
        /// </summary>
        protected override C選択肢<string>[] 印刷種別選択肢 => new C選択肢<string>[]
        {
            new C選択肢<string>("E_LFH", "e-お薬手帳"),
        };

        /// <summary>
        /// 受付。
        /// </summary>
        public ModelInterfaces.I受付 受付
        {
            get => m_受付;
            set
            {
                this.m_受付 = value;
                // Assigning null stores it but refreshes nothing, so the preview and the label
                // keep their previous content.
                if (this.m_受付 != null)
                {
                    this.UpdatePreview();
                    this.UpdateWarning();
                }
            }
        }
        private ModelInterfaces.I受付 m_受付;

        public 受付電子情報Control()
        {
            this.label警告 = new System.Windows.Forms.Label()
            {
                AutoSize = true,
                Anchor = System.Windows.Forms.AnchorStyles.None,
                Text = "",
                ForeColor = System.Drawing.Color.Red,
                Dock = System.Windows.Forms.DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
            };
            this.flowLayoutPanel1.Controls.Add(this.label警告);
        }

        /// <summary>
        /// 印刷内容を与えられた帳票種別と印刷データに応じて生成する。
        /// </summary>
        protected override RPPPrintDocument CreatePrintDocument(string report_type, string print_data)
        {
            this.m_print_table.SelectByReportTypeAndPrintData(report_type, print_data);

            RPPPrintDocument print_doc;

            if (report_type == "E_LFH")
            {
                print_doc = new 電子お薬手帳Document(this.受付);
            }
            else
            {
                // Any type other than "E_LFH" throws, and that is the only entry in the 印刷種別選択肢
                // array.
                throw new ArgumentOutOfRangeException(nameof(report_type), report_type, null);
            }

            ReportTables.PRINTERRow printer = this.m_printer_table.FindByreport_type(report_type);
            // When no printer row exists for the type, the document keeps its own default
            // settings.
            printer?.ReadSettings(print_doc);

            return print_doc;
        }

        /// <summary>
        /// 警告テキストを更新する。
        /// </summary>
        private void UpdateWarning()
        {
            this.label警告.Text = this.GetWarning();
        }

#pragma warning disable RCS1213
        /// <summary>
        /// 警告を取得する。
        /// </summary>
        /// <returns>警告文字列。</returns>
        private string GetWarning()
        {
            // The first check that fails decides the message. For example, a reception whose only
            // 調剤 has a 処方 without children gets the 医薬品 message even if the institution code is
            // also missing.
            if (this.m_受付 == null)
            {
                return "受付が選択されていません";
            }
            else if (this.m_受付.Get全調剤().Count() == 0)
            {
                return "処方が入力されていません";
            }
            else if (this.m_受付.Get全調剤().Any(調剤 => 調剤.処方.Children.Count == 0))
            {
                return "医薬品が入力されていません";
            }
            else if (!this.Has医療機関コード())
            {
                return "医療機関のコードが入力されていません";
            }

            return "";
        }
#pragma warning restore RCS1213

        private bool Has医療機関コード()
        {
            // Every 処方せん child needs an institution with a prefecture, a 点数表 and a non-empty code.
            // A reception with no children passes this check.
            foreach (ModelInterfaces.I処方せん 処方せん in this.m_受付.Children)
            {
                ModelInterfaces.I医療機関 医療機関 = 処方せん.医療機関;
                if (医療機関 == null)
                {
                    return false;
                }
                else if (医療機関.都道府県.HasValue == false)
                {
                    return false;
                }
                else if (医療機関.点数表.HasValue == false)
                {
                    return false;
                }
                else if (string.IsNullOrEmpty(医療機関.医療機関コード))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
