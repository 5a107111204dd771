using System;
using System.Drawing;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Print
{
    /// <summary>
    /// お薬手帳に貼る調剤内容 (LFH).
    /// FILE prints the date, then for each prescription the clinic and the doctor, each drug with
    /// its dose, the usage with the quantity, the memo, and last the pharmacy. With A6ブロック a page
    /// holds one notebook page (FILEWIDTH × FILEHEIGHT of the LFH template, 350 × 485) and what does
    /// not fit goes on to the next; with 用紙の高さ the page runs down to the paper's bottom margin.
    /// </summary>
    class お薬手帳Document : 受付Document
    {
        private const int FILEHEIGHT = 485;

        private readonly お薬手帳配置Types m_配置;

        internal お薬手帳Document(I受付 受付, ReceptDataSet.PRINTRow[] template, 印刷日付種別Types 日付種別, DateTime ユーザー日付, int? 負担割合, お薬手帳配置Types 配置)
            : base(受付, template, 日付種別, ユーザー日付, 負担割合)
        {
            m_配置 = 配置;
            m_variable_table["FILE"] = DrawFILE;
        }

        /// <summary>
        /// Width of a notebook page (FILEWIDTH of the LFH template).
        /// </summary>
        protected override float PAGE_WIDTH { get { return 350; } }

        protected override IndentUnits IndentUnit { get { return IndentUnits.DOTNET_FRAMEWORK; } }

        protected override void PrintPageBody(IPrintPageEventArgs e)
        {
            if (m_配置 != お薬手帳配置Types.A6ブロック || e.MarginBounds.Height <= FILEHEIGHT)
            {
                base.PrintPageBody(e);
                return;
            }
            var m = e.MarginBounds;
            var block = e.ModifyBounds(new Rectangle(m.Left, m.Top, m.Width, FILEHEIGHT), e.PageBounds);
            base.PrintPageBody(block);
            e.HasMorePages = block.HasMorePages;
        }

        void DrawFILE()
        {
            if (m_受付 == null) //プレビュー用
            {
                return;
            }
            DrawTextLine("{0}", GetJDTE());
            foreach (var 処方せん in m_受付.Children)
            {
                DrawTextLine("{0}  {1}", 処方せん.医療機関.名称, 処方せん.医師.氏名);
                foreach (var 調剤 in 処方せん.Children)
                {
                    foreach (var 医薬品 in 調剤.処方.Children)
                    {
                        DrawTextLine("{0:-3}☆{1:-33}{2:5}{3:-5}", 医薬品.処方.剤形, 医薬品.名称, 医薬品.処方せんに記載の使用量, 医薬品.数量単位);
                    }
                    DrawTextLine("   {0:-25}{1:-5}", 調剤.処方.用法.Text, 調剤.処方せん上の数量.ToString() + 調剤.処方.剤形.数量単位());
                    if (!string.IsNullOrEmpty(調剤.印刷用メモ))
                    {
                        DrawTextLine("   {0}", 調剤.印刷用メモ);
                    }
                }
            }
            DrawText("{0}  TEL {1}", RPPCFG.Instance.YkkName, RPPCFG.Instance.YTel);
        }
    }
}
