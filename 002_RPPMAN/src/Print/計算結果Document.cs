/*
 * Prints the dispensing-fee calculation block of a reception onto a print template through the
 * inherited drawing methods, framed by 80-character dashed rules. For each dispensing it builds
 * detail rows (drugs, counted additions, a preparation-fee row) plus a summary row and a
 * separator, sizes every column from the widest value across all rows, and then draws them.
 * Remarks follow, then totals whose amounts are padded to the detail block's width, so the detail
 * list must be drawn before the totals. All data comes from the shared m_受付 reception. A
 * 調剤録Document subclass skips empty detail rows, and a 領収書Document subclass ends with a fee
 * breakdown instead of the patient charge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Print
{
    public abstract class 計算結果Document : 受付Document
    {
        /// <summary>
        /// Character width of every dashed rule line drawn by this class and its separator rows.
        /// </summary>
        internal const int CALWIDE = 80;

        /// <summary>
        /// Compared with each dispensing's 製剤 value, cast to int, in Get嚥下困難者用製剤加算.
        /// </summary>
        private const int 嚥下困難者用製剤加算を算定できる薬剤 = 430003170;
        
        //本文--ここから
        protected 計算結果Document(I受付 受付, ReceptDataSet.PRINTRow[] template, RPPMAN.Enums.印刷日付種別Types 日付種別, DateTime ユーザー日付, int? 負担割合) : base(受付, template, 日付種別, ユーザー日付, 負担割合)
        {
            // Maps the key FILE to DrawFILE in the inherited variable table, so the calculation
            // block is printed where the template uses that variable.
            m_variable_table["FILE"] = new Action(DrawFILE);
        }

        /// <summary>
        /// Same as the main constructor with no burden ratio, passing null to the base.
        /// </summary>
        protected 計算結果Document(I受付 受付, ReceptDataSet.PRINTRow[] template, RPPMAN.Enums.印刷日付種別Types 日付種別, DateTime ユーザー日付) : this(受付, template, 日付種別, ユーザー日付, null)
        {
        }

        /// <summary>
        /// FILE変数印刷処理
        /// </summary>
        public virtual void DrawFILE()
        {
            // Opening rule, then a blank line before the detail rows.
            DrawTextLine(new string('-', CALWIDE));
            NewLine();
            //明細印刷処理
            int left_block_width = Draw明細List();
            // Remarks sit between the detail rows and the totals, and print nothing at all when
            // there are none.
            Draw摘要List();
            // Passes the detail block width so that the amount column of the totals lines up with
            // the detail rows.
            Draw集計(left_block_width);
            DrawTextLine(new string('-', CALWIDE));
        }

        /// <summary>
        /// Collects every row for every dispensing before drawing anything, because column widths
        /// depend on all rows. Each dispensing contributes its detail rows, then a summary row,
        /// then a separator. Returns the total block width used by the totals section.
        /// </summary>
        private int Draw明細List()
        {
            List<C明細Item> table = new List<C明細Item>();
            foreach (I調剤 j in m_受付.Get全調剤())
            {
                foreach (C明細DataItem item in Calc明細(j))
                {
                    table.Add(item);
                }
                table.Add(new C明細DataItem(j));
                table.Add(new C明細SeparatorItem());
            }
            C明細FieldWidth widths = new C明細FieldWidth(table);
            foreach (C明細Item item in table)
            {
                item.Draw(this, widths);
            }
            return widths.GetBlockWidth();
        }
        private void Draw摘要List()
        {
            // With no remarks, neither the remark lines nor their closing rule are printed.
            if (m_受付.摘要List.Count == 0)
            {
                return;
            }
            foreach (I摘要 j in m_受付.摘要List)
            {
                DrawTextLine("{0}", j.文字データ);
            }
            DrawTextLine(new string('-', CALWIDE));
            NewLine();
        }

        /// <summary>
        /// A detail or summary row whose columns are printed as text padded to the widths computed
        /// over the whole table.
        /// </summary>
        private class C明細DataItem : C明細Item
        {
            internal override void Draw(計算結果Document outer, C明細FieldWidth widths)
            {
                //空っぽだったら印刷しない
                if (outer is 調剤録Document && IsEmpty())
                {
                    return;
                }
                // The number after the colon is a width read by the document's formatter; text
                // columns pass it negated, number columns pass it positive. The fixed pieces ("2",
                // "1", "3" spaces and the pipes) are counted in GetBlockWidth.
                outer.DrawText("{0:" + (-widths.takemodes).ToString() + "}", takemodes);
                outer.DrawText("{0:2}", "");
                outer.DrawText("{0:" + (-widths.yakname).ToString() + "}", yakname);
                outer.DrawText("{0:1}", "");
                outer.DrawText("{0:" + (widths.heft).ToString() + "}", heft);
                outer.DrawText("{0:1}", "");
                outer.DrawText("{0:" + (-widths.yakunit).ToString() + "}", yakunit);
                outer.DrawText(8f, "{0:8}", 全量);
                // The pipes around the per-quantity points and after the quantity add three
                // characters, which GetBlockWidth counts as one of its two fixed 3s.
                outer.DrawText("|{0:" + (widths.tyowuzayi).ToString() + "}|", tyowuzayi);
                outer.DrawText("{0:" + (widths.days).ToString() + "}|", days);
                outer.DrawText("{0:3}", "");
                outer.DrawText("{0:" + (widths.uzaiten).ToString() + "}", uzaiten);
                outer.NewLine();
            }
            internal C明細DataItem()
            {
            }

            /// <summary>
            /// Summary row of a dispensing: usage text, points per dispensing quantity, quantity on
            /// the prescription, and total points.
            /// </summary>
            internal C明細DataItem(I調剤 調剤)
            {
                takemodes = "";
                yakname = 調剤.処方.用法.Text;
                heft = "";
                yakunit = "";
                tyowuzayi = 計算結果Document.Get調剤数量あたりの点数(調剤);
                days = 調剤.処方せん上の数量.ToString();
                // When the preparation fee was printed separately on row 0 (per-quantity value
                // "*"), only the drug fee is shown here so the fee is not counted twice; otherwise
                // the preparation fee and drug fee are combined.
                if (Is薬剤調製料を出力(調剤))
                {
                    uzaiten = 調剤.全点数計算.薬剤料.ToString();
                }
                else
                {
                    uzaiten = (調剤.全点数計算.薬剤調製料 + 調剤.全点数計算.薬剤料).ToString();
                }
            }

            /// <summary>
            /// True only when all seven printed columns other than 全量 are empty; used to drop
            /// padding rows in the 調剤録 layout.
            /// </summary>
            private bool IsEmpty()
            {
                if (!string.IsNullOrEmpty(takemodes))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(yakname))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(heft))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(yakunit))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(tyowuzayi))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(days))
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(uzaiten))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// True when no per-quantity preparation fee can be shown, which is when the fee must be
        /// printed on its own.
        /// </summary>
        private static bool Is薬剤調製料を出力(I調剤 調剤)
        {
            return Get調剤数量あたりの薬剤調製料点数(調剤) == "*";
        }

        /// <summary>
        /// Value for row 0's total column: the preparation fee itself when it is printed
        /// separately, otherwise empty because the summary row includes it.
        /// </summary>
        private string Get薬剤調製料出力(I調剤 調剤)
        {
            if (Is薬剤調製料を出力(調剤))
            {
                //個別の薬剤調製料を出力
                return 調剤.全点数計算.薬剤調製料.ToString();
            }
            else
            {
                //個別の薬剤調製料は出力しない
                return "";
            }
        }

        /// <summary>
        /// Builds the detail rows of one dispensing. Row i holds the i-th drug, row i+1 the i-th
        /// counted addition, row 0 the form, the per-quantity preparation fee and the days, and row
        /// 2 the unit drug fee. The indexes 0 and 2 require at least four rows.
        /// </summary>
        private C明細DataItem[] Calc明細(I調剤 調剤)
        {
            var disps = CalcDispInfo(調剤);

            RPPMAN.Enums.剤形コード 剤形 = 調剤.処方.剤形;

            int length = 0;
            // At least four rows are used; with more than three additions there is one row per
            // addition plus row 0. For example, five additions and two drugs give line_count 6 and
            // six rows.
            int line_count = 4;
            if (disps.Length > 3)
            {
                line_count = disps.Length + 1;
            }

            // The row count is the larger of the drug count and line_count, so every drug and
            // every addition at index i+1 has a row.
            if (調剤.処方.Children.Count > line_count)
            {
                length = 調剤.処方.Children.Count;
            }
            else
            {
                length = line_count;
            }

            C明細DataItem[] data = new C明細DataItem[length];
            for (int i = 0; i < length; i++)
            {
                data[i] = new C明細DataItem();
            }
            
            // A drug with an empty name leaves its row blank, and that row may still carry an
            // addition or row 0/2 data.
            for (int i = 0; i < 調剤.処方.Children.Count; i++)
            {
                I医薬品 yak = 調剤.処方.Children[i];
                if (!string.IsNullOrEmpty(yak.名称))
                {
                    data[i].yakname = yak.名称;
                    data[i].heft = yak.処方せんに記載の使用量.ToString();
                    data[i].yakunit = yak.DataRow.yakunit;
                    // Total amount is the prescribed usage times the prescription quantity
                    // followed by the unit; for example, usage 3 and quantity 7 give "(全量:21" plus
                    // the unit and ")".
                    data[i].全量 = $"(全量:{yak.処方せんに記載の使用量 * 調剤.処方せん上の数量}{yak.DataRow.yakunit})";
                }
            }
            for (int i = 0; i < disps.Length; i++)
            {
                // Additions are shifted by one row so that row 0's total column stays free for the
                // preparation fee.
                data[i + 1].uzaiten = disps[i];
            }
            int days = 調剤.DataRow.days;
            long num = 調剤.全点数計算.薬剤調製料;
            data[0].takemodes = Get剤形略称(剤形);
            // Uses the row's days value as the quantity for the master lookup, unlike the summary
            // row, which uses the prescription quantity.
            data[0].tyowuzayi = Get調剤数量あたりの薬剤調製料点数(剤形, days, num, m_受付.調剤日);
            data[0].days = days.ToString();
            data[0].uzaiten = Get薬剤調製料出力(調剤);
            data[2].tyowuzayi = 調剤.処方.Get単位薬剤料().ToString();

            return data;
        }

        /// <summary>
        /// One-character form label for the first column; 未記入 gives an empty label, and any other
        /// unlisted value throws, which stops the block from printing.
        /// </summary>
        private string Get剤形略称(RPPMAN.Enums.剤形コード 剤形)
        {
            switch (剤形)
            {
                case RPPMAN.Enums.剤形コード.未記入:
                    return "";
                case RPPMAN.Enums.剤形コード.内:
                    return "内";
                case RPPMAN.Enums.剤形コード.滴:
                    return "滴";
                case RPPMAN.Enums.剤形コード.屯:
                    return "屯";
                case RPPMAN.Enums.剤形コード.注:
                    return "注";
                case RPPMAN.Enums.剤形コード.外:
                    return "外";
                case RPPMAN.Enums.剤形コード.浸:
                    return "浸";
                case RPPMAN.Enums.剤形コード.湯:
                    return "湯";
                case RPPMAN.Enums.剤形コード.包:
                    return "包";
                case RPPMAN.Enums.剤形コード.材:
                    return "材";
                default:
                    throw new ArgumentOutOfRangeException(nameof(剤形));
            }
        }

        /// <summary>
        /// Convenience overload taking form, prescription quantity, preparation fee and dispensing
        /// date from the dispensing.
        /// </summary>
        private static string Get調剤数量あたりの薬剤調製料点数(I調剤 調剤)
        {
            return Get調剤数量あたりの薬剤調製料点数(調剤.処方.剤形, 調剤.処方せん上の数量, 調剤.全点数計算.薬剤調製料, 調剤.Get受付().調剤日);
        }

        /// <summary>
        /// Returns "-" when there is no preparation fee and "*" when it cannot be expressed per
        /// quantity. Otherwise it returns a number string: the master's per-step points for oral
        /// drugs within the master's upper limit, or the whole fee for forms other than 内 and 包.
        /// </summary>
        private static string Get調剤数量あたりの薬剤調製料点数(RPPMAN.Enums.剤形コード 剤形, int 調剤数量, long 薬剤調製料点数, DateTime 調剤日)
        {
            if (薬剤調製料点数 <= 0)
            {
                return "-";
            }
            else if (剤形 == RPPMAN.Enums.剤形コード.内)
            {
                //きざみ・上限を調べる
                C調剤行為マスター master = C調剤行為マスター.Get調剤行為_薬剤調製料(RPPMAN.Enums.剤形コード.内, 1, 調剤日);
                // Stepped pricing applies only when the master enables it and the quantity does
                // not exceed the master's upper limit; above that, the fee is not per-quantity and
                // "*" is returned.
                if (master.きざみ値計算 && 調剤数量 <= master.上限値)
                {
                    return master.きざみ点数.ToString();
                }
                return "*";
            }
            else if (剤形 == RPPMAN.Enums.剤形コード.包)
            {
                return "*";
            }
            else
            {
                return 薬剤調製料点数.ToString();
            }
        }

        /// <summary>
        /// If the preparation fee string is numeric, adds the unit drug fee; for example, 10 and 5
        /// give "15". "-" and "*" do not parse, so 内 and 包 show "/" and other forms show the unit
        /// drug fee alone.
        /// </summary>
        private static string Get調剤数量あたりの点数(I調剤 調剤)
        {
            int num;
            if (int.TryParse(Get調剤数量あたりの薬剤調製料点数(調剤), out num))
            {
                //点数表示できる
                return (num + 調剤.処方.Get単位薬剤料()).ToString();
            }
            else
            {
                //点数表示できない
                switch (調剤.処方.剤形)
                {
                    case RPPMAN.Enums.剤形コード.内:
                    case RPPMAN.Enums.剤形コード.包:
                        return "/";
                    default:
                        return 調剤.処方.Get単位薬剤料().ToString();
                }
            }
        }

        /// <summary>
        /// One string per counted addition: its symbol immediately followed by its points.
        /// </summary>
        private string[] CalcDispInfo(I調剤 調剤)
        {
            List<string> disps = new List<string>();
            foreach (I加算料 kasan in 調剤.全点数計算.加算料List_算定分)
            {
                disps.Add($"{kasan.Get記号()}{kasan.点数}");
            }
            return disps.ToArray();
        }

        /// <summary>
        /// Prints the totals lines with their labels padded to the detail block width, capped at
        /// 70. For example, with every column at its minimum the width is 63, so the labels are
        /// padded to 63 and the 10-wide amounts follow.
        /// </summary>
        private void Draw集計(int left_block_width)
        {
            if (left_block_width > 70)
            {
                left_block_width = 70;
            }
            // 剤料加算
            DrawTextLine(
                "{0:" + (-left_block_width).ToString() + "}{1:10}",
                $"製剤加算料  困{Get嚥下困難者用製剤加算()} 自{Get自家製剤加算()} 計{Get計量混合加算()} 菌{Get無菌製剤加算()}",
                Get製剤加算料点数()
            );
            // 調剤基本料・時間外加算
            DrawTextLine(
                "{0:" + (-left_block_width).ToString() + "}{1:10}",
                $"調剤基本料           {Get時間区分()}",
                m_受付.全点数計算.調剤基本料_加算込み
            );
            // 薬学管理料
            DrawTextLine(
                "{0:" + (-left_block_width).ToString() + "}{1:10}",
                $"薬学管理料  {Get薬歴管理指導料表記()} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.薬歴佐の注意喚起及び情報提供)}" +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.麻薬管理指導加算)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.吸入)}" +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.在総管理加薬5薬剤師以上)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.退院時服薬情報加算)}" +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.服薬管理指導料)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.ハ)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.ニコチン依存症管理料)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.在宅患者緊急訪問薬剤管理)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.情報通信機器利用)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.在宅患者重複投薬等防止管理料)}" +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.服薬情報等提供料)}",
                m_受付.全点数計算.薬学管理料);

            DrawTextLine("{0:" + (-left_block_width).ToString() + "}",
                $"              " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.薬剤選択等評価加算小児)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.情報通信機器の活用による麻薬管理指導加算の算定時間短縮)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.特定疾患療養指導)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.外来服薬支援料)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.服用後の効果の確認)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.退院時共同指導料)} " +
                $"{Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.往調麻薬在加薬４注麻薬)}");

            // 以上
            DrawTextLine(
                "{0:" + (-left_block_width).ToString() + "}{1:10}",
                "合      計        ",
                m_受付.全点数計算.合計
            );

            // The last line depends on the concrete document type: a receipt shows the drug fee,
            // the technical fee (labelled 薬剤調製料) and the management fee, and any other type shows
            // the patient charge rounded to 10 yen.
            string left = "";
            string right = "";
            if (this is 領収書Document)
            {
                //領収書時
                left = string.Format(
                    "薬剤料={0,5}     薬剤調製料={1,5}　薬学管理料=",
                    m_受付.全点数計算.薬剤料,
                    m_受付.全点数計算.調剤技術料_加算込み);
                right = string.Format(Util.DisplayWidthFormatter, "{0:10}", m_受付.全点数計算.薬学管理料);
            }
            else
            {
                //処方箋明細書時
                left = string.Format("                                     患者負担金額=");
                right = string.Format(Util.DisplayWidthFormatter, "{0:10}", m_受付.患者負担金額計算.患者負担金額_10円単位.ToString() + "円");
            }

            DrawTextLine(
                "{0:" + (-left_block_width).ToString() + "}{1:10}",
                left,
                right
                );
            
        }

        private string Get薬歴管理指導料表記()
        {
            // Only the first medication-history-type management fee is shown. The "歴" character is
            // removed and the text is converted to narrow (half-width) characters under locale
            // 1041. A fee without a display symbol shows its count alone.
            I薬学管理料 r薬学管理料 = m_受付.全点数計算.薬学管理料List.FirstOrDefault(x => Is薬歴管理指導料等(x));
            // No matching fee gives an empty string and prints nothing in that slot.
            if (r薬学管理料 == null) return string.Empty;

            return Microsoft.VisualBasic.Strings.StrConv(
                $"{r薬学管理料.記号?.Replace("歴", "")}{r薬学管理料.回数}",
                Microsoft.VisualBasic.VbStrConv.Narrow,
                1041);
        }
        /// <summary>
        /// True for the five 調剤行為種類2 kinds that are shown in the 薬歴 slot of the management line.
        /// </summary>
        private bool Is薬歴管理指導料等(I薬学管理料 x)
        {
            switch (x.調剤行為.調剤行為種類2)
            {
                case RPPMAN.Enums.調剤行為種類2コード.療養情報提供加算:
                case RPPMAN.Enums.調剤行為種類2コード.服薬情報:
                case RPPMAN.Enums.調剤行為種類2コード.療養情報提供の質の向上の評価:
                case RPPMAN.Enums.調剤行為種類2コード.実地指導:
                case RPPMAN.Enums.調剤行為種類2コード.手帳記載:
                    return true;
                default:
                    return false;
            }
        }

        private string Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types type)
        {
            string kigou;
            // Most of these types have no single management code, for which C受付 throws; they
            // print no symbol.
            try
            {
                kigou = m_受付.Get薬学管理料記号(type);
            }
            catch (NotSupportedException)
            {
                kigou = "";
            }
            // A full-width Ａ is changed to ASCII A, and any symbol ending with full-width Ｂ is
            // replaced entirely by "B".
            kigou = kigou.Replace('Ａ', 'A');
            if (kigou.EndsWith("Ｂ")) kigou = "B";

            int kaisu = m_受付.Get薬学管理料回数(type);
            // This type's count also includes the count of 薬剤調製後の麻薬加算.
            if (type == RPPMAN.Enums.薬学管理料Types.往調麻薬在加薬４注麻薬) kaisu += m_受付.Get薬学管理料回数(RPPMAN.Enums.薬学管理料Types.薬剤調製後の麻薬加算);

            // A count of zero or less prints the symbol followed by a space instead of a number;
            // for example, symbol "A" with count 2 prints "A2", and with count 0 prints "A ".
            if (kaisu <= 0)
            {
                return kigou + " ";
            }
            else
            {
                return kigou + kaisu.ToString();
            }
        }

        /// <summary>
        /// Number of weeks, rounded up, from the one-dose-package days; for example, 10 days give
        /// 2. Zero days or fewer give a single space.
        /// </summary>
        private string Get一包化週数()
        {
            int days = m_受付.全点数計算.一包化日数;
            if (days <= 0)
            {
                return " ";
            }
            return decimal.ToInt32(decimal.Ceiling(days / 7.0m)).ToString();
        }

        /// <summary>
        /// Prints "1" if any dispensing has the 製剤 value equal to the constant, otherwise one
        /// space, so the slot keeps its width.
        /// </summary>
        private string Get嚥下困難者用製剤加算()
        {
            foreach (I調剤 j in m_受付.Get全調剤())
            {
                if (j.製剤.HasValue)
                {
                    if ((int)j.製剤.Value == 嚥下困難者用製剤加算を算定できる薬剤)
                    {
                        return "1";
                    }
                }
            }
            return " ";
        }
        /// <summary>
        /// Passes the 外用 kind to the shared counter.
        /// </summary>
        private string Get自家製剤加算()
        {
            return Get製剤加算(RPPMAN.Enums.調剤行為種類2コード.外用);
        }
        private string Get計量混合加算()
        {
            return Get製剤加算(RPPMAN.Enums.調剤行為種類2コード.計量混合);
        }
        private string Get無菌製剤加算()
        {
            return Get製剤加算(RPPMAN.Enums.調剤行為種類2コード.無菌);
        }
        /// <summary>
        /// Counts counted additions of the given kind across all dispensings of the reception; zero
        /// gives a single space instead of "0".
        /// </summary>
        private string Get製剤加算(RPPMAN.Enums.調剤行為種類2コード 種類)
        {
            int count = 0;
            foreach (I調剤 j in m_受付.Get全調剤())
            {
                foreach (I加算料 k in j.全点数計算.加算料List_算定分)
                {
                    if (k.調剤行為.調剤行為種類2 == 種類)
                    {
                        count++;
                    }
                }
            }
            if (count == 0)
            {
                return " ";
            }
            return count.ToString();
        }

        /// <summary>
        /// Symbol plus " 1" for the time-based surcharge class; any other class prints nothing.
        /// </summary>
        private string Get時間区分()
        {
            switch (m_受付.受付時間区分)
            {
                case RPPMAN.Enums.時間加算区分コード.時間外等加算:
                    return "時 1";
                case RPPMAN.Enums.時間加算区分コード.深夜加算:
                    return "深 1";
                case RPPMAN.Enums.時間加算区分コード.休日加算:
                    return "休 1";
                case RPPMAN.Enums.時間加算区分コード.夜間特例加算:
                    return "夜 1";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Sum of the points of every counted addition across all dispensings for which Is製剤 is
        /// true; this is the amount printed on the preparation-additions line.
        /// </summary>
        private int Get製剤加算料点数()
        {
            int total = 0;
            foreach (I調剤 j in m_受付.Get全調剤())
            {
                foreach (I加算料 k in j.全点数計算.加算料List_算定分)
                {
                    if (k.Is製剤())
                    {
                        total += k.点数;
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Base for one printed line of the detail list; the fields hold already formatted text for
        /// each column.
        /// </summary>
        public abstract class C明細Item
        {
            internal string takemodes { get; set; }
            internal string yakname { get; set; }
            internal string heft { get; set; }
            internal string yakunit { get; set; }
            internal string tyowuzayi { get; set; }
            internal string days { get; set; }
            internal string uzaiten { get; set; }
            internal string 全量 { get; set; }

            internal abstract void Draw(計算結果Document outer, C明細FieldWidth widths);

            /// <summary>
            /// Every field starts empty, so rows that are never filled measure zero width and count
            /// as empty.
            /// </summary>
            internal C明細Item()
            {
                this.takemodes = "";
                this.yakname = "";
                this.heft = "";
                this.yakunit = "";
                this.tyowuzayi = "";
                this.days = "";
                this.uzaiten = "";
                this.全量 = "";
            }
        }

        /// <summary>
        /// Separator between dispensings; its fields stay empty, so it never widens a column.
        /// </summary>
        private class C明細SeparatorItem : C明細Item
        {
            internal override void Draw(計算結果Document outer, C明細FieldWidth widths)
            {
                outer.DrawTextLine(new string('-', CALWIDE));
                outer.NewLine();
            }
        }

        /// <summary>
        /// Column widths for the detail list, each the largest value over all rows but never below
        /// a fixed minimum.
        /// </summary>
        public class C明細FieldWidth
        {
            public readonly int takemodes = 0;
            public readonly int yakname = 0;
            public readonly int heft = 0;
            public readonly int yakunit = 0;
            public readonly int tyowuzayi = 0;
            public readonly int days = 0;
            public readonly int uzaiten = 0;
            /// <summary>
            /// Matches the literal 8 used to draw the 全量 column and counted in GetBlockWidth.
            /// </summary>
            public const int 全量 = 8;
            
            public C明細FieldWidth(IEnumerable<C明細Item> list)
            {
                // Minimums: 2 for the form label, 26 for the name, 5 for the amount, 2 for the
                // unit, and 5 each for the per-quantity points, quantity and total points.
                takemodes = Calc(list, item => item.takemodes, 2);
                yakname = Calc(list, item => item.yakname, 26);
                heft = Calc(list, item => item.heft, 5);
                yakunit = Calc(list, item => item.yakunit, 2);
                tyowuzayi = Calc(list, item => item.tyowuzayi, 5);
                days = Calc(list, item => item.days, 5);
                uzaiten = Calc(list, item => item.uzaiten, 5);
            }

            private static int Calc(IEnumerable<C明細Item> list, Func<C明細Item, string> func, int minWidth)
            {
                // Width is the largest byte count in Shift_JIS, so full-width characters count as
                // two columns. minWidth is appended
                // so an empty list still yields the minimum, and a column is never narrower than
                // it.
                return list.Select(item => Encoding.GetEncoding("Shift_JIS").GetByteCount(func(item))).Concat(new[] { minWidth }).Max();
            }

            /// <summary>
            /// Sum of the columns up to the quantity column plus the fixed spacers: 2 and 1 and 1
            /// spaces, 8 for 全量, the three pipes and the three spaces before the total column. The
            /// total points column is not included; with all minimums this gives 63.
            /// </summary>
            internal int GetBlockWidth()
            {
                return takemodes + 2 + yakname + 1 + heft + 1 + yakunit + 8 + tyowuzayi + days + 3 + 3;
            }
        }
        //本文--ここまで
    }
}
