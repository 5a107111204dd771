/*
 * Builds the comma-separated, CRLF-terminated medication-notebook text for one reception (受付),
 * using the pharmacy settings in RPPCFG.Instance. ToString writes, in order, the header, patient,
 * dispensing-date, pharmacy and Name lines, then the first prescription's institution. After that,
 * each prescription gets a 55 line, and each of its dispensing groups gets drug lines (201), a
 * usage line (301) and optional note lines (311). The helper methods shape single fields, and the
 * only state is the reception given to the constructor.
 */
using System;
using Microsoft.VisualBasic;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace RPPMAN.Models
{
    public class C電子お薬手帳
    {
        readonly I受付 受付;

        /// <summary>
        /// お薬排格納クラスを作る
        /// </summary>
        /// <param name="受付"></param>
        public C電子お薬手帳(I受付 受付)
        {
            this.受付 = 受付;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("JAHISTC01" + "\r\n");
            // StrConv turns the name into full-width characters, the d format writes 性別 as a
            // number, and an unset birth date becomes an empty field.
            builder.AppendFormat(@"1,{0},{1:d},{2}" + "\r\n",
                 Strings.StrConv(受付.氏名, Microsoft.VisualBasic.VbStrConv.Wide, 0),
                 受付.性別,
                 FormatDate(受付.生年月日));

            builder.AppendFormat(@"5,{0}" + "\r\n",
                 FormatDate(受付.調剤日));

            // Removes every non-digit before parsing, so "12-3456" becomes 123456, which the
            // seven-digit format below writes as 0123456. A code with no digits leaves an empty
            // string, and int.Parse throws on it.
            int tempId = int.Parse(Regex.Replace(RPPCFG.Instance.YkkCode, @"\D", ""));

            builder.AppendFormat(@"11,{0},{1},{2},{3:0000000}" + "\r\n",
                Escape(RPPCFG.Instance.YkkName),
                Escape(RPPCFG.Instance.KENcode),
                (int)点数表コード.薬局調剤,
                tempId);

            builder.AppendFormat(@"15,{0}" + "\r\n", Escape(RPPCFG.Instance.Name));

            //・処方医療機関情報（処方した医療機関情報）
            I処方せん id = 受付.Children.FirstOrDefault();
            // Only the first prescription's institution is written, and with no prescriptions the
            // 51 line is left out.
            if (id != null)
            {
                var child医 = id.医療機関;
                builder.AppendFormat(@"51,{0},{1:d},{2:d},{3:0000000}" + "\r\n",
                    Escape( child医.名称),
                    child医.都道府県,
                    child医.点数表,
                    Escape( child医.医療機関コード)
                    );
            }


            // nth numbers dispensing groups across all prescriptions, not per prescription, so two
            // prescriptions with two groups each are numbered 1 to 4. All 201, 301 and 311 lines
            // of one group share its number.
            int nth = 1;
            foreach (var 処 in 受付.Children)
            {
                var child医 = 処.医師;

                builder.AppendFormat(@"55,{0}," + "\r\n",
                    child医.氏名);
                foreach (var 調 in 処.Children)
                {
                    var 処方 = 調.処方;
                    foreach (var 医 in 処方.Children)
                    {
                        // 薬剤コードは９桁で提示する必要がある。
                        string 薬コード = string.Format("{0:000000000}", 医.Code);
                        // A code that does not start with 6, such as 12345 padded to 000012345, is
                        // blanked and written as 種別 1; otherwise the padded code is kept with 種別
                        // 2.
                        int 種別 = 2;
                        if (!薬コード.StartsWith("6"))
                        {
                            薬コード = "";
                            種別 = 1;
                        }
                        string 単位;
                        if (医.数量単位.HasValue)
                        {
                            単位 = 医.数量単位.Value.ToString();
                        }
                        else
                        {
                            単位 = 医.DataRow.yakunit;
                        }
                        builder.AppendFormat(@"201,{0},{1},{2},{3},{4},{5}" + "\r\n",
                            nth,
                            Escape( 医.名称),
                            医.処方せんに記載の使用量,
                            Escape(単位),
                            種別,
                            Escape(薬コード)
                            );
                    }
                    // Written once per group after all its drug lines. The quantity comes from the
                    // group, while usage, unit and form code come from its prescription.
                    builder.AppendFormat(@"301,{0},{1},{2},{3},{4},1," + "\r\n",
                        nth,
                        Escape(処方.用法.ToString()),
                        調.処方せん上の数量,
                        Escape( 調剤単位(処方.剤形)),
                        お薬手帳剤形コード(処方.剤形)
                        );

                    // A packed group gets this 311 line in addition to any memo line below, so one
                    // group can have two 311 lines.
                    if (処方.剤形 == 剤形コード.調剤一包化)
                    {
                        builder.AppendFormat(@"311,{0},一包化" + "\r\n",
                            nth);
                    }
                    if (!string.IsNullOrEmpty(調.印刷用メモ))
                    {
                        builder.AppendFormat(@"311,{0},{1}" + "\r\n",
                            nth, Escape(調.印刷用メモ));
                    }

                    ++nth;
                }
            }
            return builder.ToString();

        }

        /// <summary>
        /// Replaces each ASCII comma with a full-width comma so free text cannot add fields to a
        /// line; for example, "A,B" becomes "A，B".
        /// </summary>
        private string Escape(string text)
        {
            return text.Replace(',', '，');
        }

        /// <summary>
        /// 空(0001年1月1日)は空白を返す
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public string FormatDate(DateTime d)
        {
            if (d == DateTime.MinValue) return "";

            // Removes every slash from the short date string that Util returns.
            return Util.DateToShortString(d).Replace("/", "");
        }

        /// <summary>
        /// コード値を日本語的単位に置き換える
        /// </summary>
        /// <returns></returns>
        public string 調剤単位(剤形コード code)
        {
            switch (code)
            {
                case 剤形コード.調剤:
                case 剤形コード.アンプル:
                case 剤形コード.嚥下用自動D調剤:
                case 剤形コード.冷凍:
                case 剤形コード.調剤一包化:
                    return "日分";
                case 剤形コード.注射剤: return "回分";
                default: return "調剤";
            }
        }

        /// <summary>
        /// お薬手帳においては調剤一包化を「１」薬袋にしろと求めているので
        /// 置き換える
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public int お薬手帳剤形コード(剤形コード code)
        {
            // Plain and packed dispensing both become 1; any other form passes through as its
            // numeric enum value.
            if (code == 剤形コード.調剤 || code == 剤形コード.調剤一包化) return 1;
            else return (int)code;

        }
    }
}
