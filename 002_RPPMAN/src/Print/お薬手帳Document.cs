using System;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Print
{
    /// <summary>
    /// お薬手帳に貼る調剤内容 (LFH).
    /// FILE prints the date, then for each prescription the clinic and the doctor, each drug with
    /// its dose, the usage with the quantity, the memo, and last the pharmacy. With 上詰 the blank
    /// rows the template has before its first printed row are left out, so the content starts at
    /// the top of the paper; 標準 prints the template as it is.
    /// </summary>
    class お薬手帳Document : 受付Document
    {
        private readonly お薬手帳配置Types m_配置;

        /// <summary>
        /// True until the first template row that prints something.
        /// </summary>
        private bool m_is先頭;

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

        public override void OnBeginPrint(IPrintEventArgs e)
        {
            m_is先頭 = true;
            base.OnBeginPrint(e);
        }

        protected override void CalcCommand(ReceptDataSet.PRINTRow row)
        {
            if (m_配置 == お薬手帳配置Types.上詰 && m_is先頭 && string.IsNullOrWhiteSpace(row.PRINT_SETTING))
            {
                return;
            }
            m_is先頭 = false;
            base.CalcCommand(row);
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
