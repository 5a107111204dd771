/*
 * Dispensing-record print document built on the calculation-result layout, with a page width of
 * 740 and DOS_PCPR_PRINTER indent units. It replaces the patient block with a bold multi-line
 * summary of the patient, the insurer and up to four public-expense entries. It also extends
 * DrawFILE so that the reception-time surcharge and the brand-name reason text print in bold
 * before the base output.
 */
using System;
using System.Linq;
using RPPMAN.Models;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Properties;

namespace RPPMAN.Print
{
    public class 調剤録Document : 計算結果Document
    {
        protected override float PAGE_WIDTH { get { return 740; } }

        public 調剤録Document(I受付 受付, ReceptDataSet.PRINTRow[] template, 印刷日付種別Types 日付種別, DateTime ユーザー日付, int? 負担割合) : base(受付, template, 日付種別, ユーザー日付, 負担割合)
        {
        }

        protected override RPPPrintDocument.IndentUnits IndentUnit { get { return RPPPrintDocument.IndentUnits.DOS_PCPR_PRINTER; } }

        protected override void DrawPPAY()
        {
            // With no reception there is nothing to print, so the whole block is skipped and the
            // font is left unchanged.
            if (m_受付 == null) return;

            this.SetFont(new System.Drawing.Font(BaseFont, System.Drawing.FontStyle.Bold));
            DrawTextLine("{0:-60}", "患者氏名:" + m_受付.氏名);
            // The prescription issue date is read from the first child entry, so it is printed
            // only when at least one child exists.
            if (m_受付.Children.Count <= 0)
                DrawTextLine("{0:-29}", "調剤日:" + Util.DateToFullString(m_受付.調剤日));
            else
                DrawTextLine("{0:-29}{1}", "調剤日:" + Util.DateToFullString(m_受付.調剤日),
                    "処方箋発行日:" + Util.DateToFullString(m_受付.Children[0].処方日));
            DrawTextLine("{0:-35}{1:-16}{2:-10}{3:-10}",
                "生年月日:" + Util.DateToFullString(m_受付.生年月日),
                "年令:(" + Util.CalcAge(m_受付.生年月日, DateTime.Today) + "歳)",
                "性別:" + m_受付.性別,
                "区分:" + m_受付.本人_家族);
            // When there is a branch number, it shares the symbol-number field. For example,
            // ntenum 123 with 枝番 01 prints as "記号番号: 123 (01)".
            if (String.IsNullOrEmpty(m_受付.枝番))
            {
                DrawTextLine("{0:-30}{1}", "保険番号:" + m_受付.保険者番号, "記号番号:" + m_受付.DataRow.ntenum);
            }
            else
            {
                DrawTextLine("{0:-30}記号番号: {1} ({2})", "保険番号:" + m_受付.保険者番号, m_受付.DataRow.ntenum, m_受付.枝番);
            }
            DrawTextLine("{0:-60}", "保険者名:" + m_受付.保険者名);
            ///公費負担者番号の取得
            ///公費負担者番号1,2,3,4


            DrawTextLine("{0:-30}{1}", "公費負担:" + m_受付.公費負担者1, "公費受給:" + m_受付.公費受給者1);
            // The first public-expense line is left open with DrawText. Each later pair that has a
            // payer or recipient number first closes that open line with an empty DrawTextLine and
            // then writes its own open line.
            DrawText("{0}", "乳障母傷:" + m_受付.乳障母傷);
            if (!String.IsNullOrEmpty(m_受付.公費負担者2) || !String.IsNullOrEmpty(m_受付.公費受給者2))
            {
                DrawTextLine("");
                DrawText("{0:-30}{1}", "公費負担:" + m_受付.公費負担者2, "公費受給:" + m_受付.公費受給者2);
            }
            if (!String.IsNullOrEmpty(m_受付.公費負担者3) || !String.IsNullOrEmpty(m_受付.公費受給者3))
            {
                DrawTextLine("");
                DrawText("{0:-30}{1}", "公費負担:" + m_受付.公費負担者3, "公費受給:" + m_受付.公費受給者3);
            }
            if (!String.IsNullOrEmpty(m_受付.公費負担者4) || !String.IsNullOrEmpty(m_受付.公費受給者4))
            {
                DrawTextLine("");
                DrawText("{0:-30}{1}", "公費負担:" + m_受付.公費負担者4, "公費受給:" + m_受付.公費受給者4);
            }
            // Restores the regular font so that bold does not carry over into later sections.
            this.SetFont(BaseFont);
        }

        public override void DrawFILE()
        {
            this.SetFont(new System.Drawing.Font(BaseFont, System.Drawing.FontStyle.Bold));
            // Printed only when a time-surcharge timestamp exists. The label is the surcharge
            // class's declared name with 加算 replaced by 受付.
            if (m_受付.時間加算日時 != null)
            {
                var type = m_受付.受付時間区分.宣言名().Replace("加算", "受付");
                var format = "MM月dd日HH時mm分";
                // A holiday surcharge shows the date only; every other class also shows hours and
                // minutes.
                if (m_受付.受付時間区分 == 時間加算区分コード.休日加算)
                    format = "MM月dd日";
                DrawText("{0}: {1}", type, ((DateTime)m_受付.時間加算日時).ToString(format, Util.Get西暦Culture()));
                NewLine();
            }
            var text = m_受付.Get先発理由簡略Text();
            if (!String.IsNullOrEmpty(text))
            {
                DrawText("{0}", text);
                NewLine();
            }
            this.SetFont(BaseFont);
            // The base drawing runs last, after the font reset, so the bold lines come before the
            // base output.
            base.DrawFILE();
        }
    }
}
