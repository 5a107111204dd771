/*
 * Lays out a dispensing statement on a 50 by 50 character grid. GetItems turns the reception's
 * point calculations into a flat sequence of rows: technical fee, preparation fee, pharmaceutical
 * management, drugs and selected care, with blank rows between them. CalcPages packs those rows
 * into pages of at most 38 printed lines. DrawFILE, bound to the FILE variable, draws the fixed
 * frame, the pharmacy and patient header and then the rows for each page. Item decides whether a
 * title takes one or two lines, and Page adds those counts up, so pagination and drawing agree on
 * how many lines are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RPPMAN.Models;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;

namespace RPPMAN.Print
{
    class 調剤明細書Document : 明細書BaseDocument
    {
        readonly I受付 受付;

        readonly System.Drawing.Font m_gothic_font = new System.Drawing.Font("ＭＳ ゴシック", 10.5F);
        
        /// <summary>
        /// The body runs from row 8 through row 45, which is 38 rows. That matches the row budget
        /// passed to CalcPages in DrawFILE.
        /// </summary>
        internal const int 明細部先頭行 = 8;
        internal const int 明細部末尾行 = 45;
        internal 調剤明細書Document(I受付 受付, 印刷日付種別Types 日付種別, DateTime ユーザー日付) : base()
        {
            this.受付 = 受付;

            // Registers DrawFILE under the FILE key, so that entry renders the complete statement,
            // including every page break.
            this.m_variable_table["FILE"] = this.DrawFILE;

            SetFont(m_gothic_font);
        }

        protected override int COLS { get { return 50; } }
        protected override int ROWS { get { return 50; } }
        /// <summary>
        /// Leaves a two-cell margin on every side: left 2, top 2, right 48, bottom 48.
        /// </summary>
        protected override System.Drawing.RectangleF PrintRange { get { return System.Drawing.RectangleF.FromLTRB(2, 2, COLS - 2, ROWS - 2); } }

        void DrawFILE()
        {
            var 明細部行数 = 38;

            // CalcPages is lazy, so the rows are built and split as this loop walks through them.
            var pages = this.CalcPages(明細部行数);
            var is_first_page = true;
            foreach (var page in pages)
            {
                if (is_first_page)
                {
                    is_first_page = false;
                }
                else
                {
                    // The first page uses the current page. Each later page starts a new one and
                    // then redraws the frame and header, so every page carries both.
                    this.NewPage();
                }

                DrawTemplate();
                DrawHeader();
                DrawBody(page);
            }
        }

        /// <summary>
        /// Packs rows greedily. When adding an item would push the page past the limit, the page is
        /// emitted and a new one is started with that item. For example, a page holding 37 lines
        /// plus a two-line item would need 39 lines, so the item opens the next page. The final
        /// page is always emitted.
        /// </summary>
        IEnumerable<Page> CalcPages(int 明細部行数)
        {
            var page = new Page();
            
            var items = this.GetItems();
            foreach (var item in items)
            {
                if ((page.GetLineCount() + item.GetLineCount()) > 明細部行数)
                {
                    yield return page;
                    page = new Page();
                }

                page.Add(item);
            }

            yield return page;
        }

        IEnumerable<Item> GetItems()
        {
            var 計算 = 受付.全点数計算;

            // Only the first row of each section carries a 区分 label; the rows after it leave that
            // column blank.
            yield return new Item { 区分 = "調剤技術料", 項目名 = "調剤基本料", 点数 = 計算.調剤基本料_基本点 };
            foreach (var item in 計算.調剤基本料加算List)
                yield return new Item { 項目名 = "  " + item.調剤行為.漢字名称, 点数 = item.Get点数(受付) };
            // An empty Item prints as a blank one-line separator with no points, because 点数
            // defaults to 0.
            yield return new Item { };

            // Receptions dated at or after the R06 revision use the label 薬剤調製料; earlier ones use
            // 調剤料.
            yield return new Item { 項目名 = Util.Get改定(受付.調剤日) >= 改定.R06 ? "薬剤調製料" : "調剤料" };
            foreach (var 調剤 in 受付.Get全調剤())
            {
                var 調剤計算 = 調剤.全点数計算;
                if (調剤計算.Is薬剤調製料算定)
                {
                    var 項目名 = "";

                    switch (調剤計算.剤形_算定)
                    {
                        case 剤形コード.内用:
                            項目名 += 調剤計算.剤形_算定.宣言名() + "薬";
                            // For internal medicine, the quantity in days is added only before
                            // R06. External and as-needed medicine always show it.
                            if (Util.Get改定(受付.調剤日) < 改定.R06)
                                項目名 += $"({調剤.処方せん上の数量}{調剤計算.剤形_算定.数量単位()}分)";
                            break;

                        case 剤形コード.外用:
                        case 剤形コード.屯服:
                            項目名 += 調剤計算.剤形_算定.宣言名() + "薬";
                            項目名 += $"({調剤.処方せん上の数量}{調剤計算.剤形_算定.数量単位()}分)";
                            break;

                        default:
                            項目名 += 調剤計算.剤形_算定.宣言名() + "薬";
                            break;
                    }

                    yield return new Item { 項目名 = "  " + 項目名, 点数 = 調剤計算.薬剤調製料 };
                }
            }
            foreach (var 調剤 in 受付.Get全調剤())
            {
                var 調剤計算 = 調剤.全点数計算;
                foreach (var item in 調剤計算.加算料List_算定分)
                {
                    // Additions of the 特別調剤基本料 kind are left out here and listed under 薬学管理料
                    // further down.
                    if (item.調剤行為.調剤行為種類1 != 調剤行為種類1コード.特別調剤基本料)
                    {
                        yield return new Item { 項目名 = "  " + item.調剤行為.漢字名称, 点数 = item.点数 };
                    }
                }
            }
            yield return new Item { };

            var 薬学管理料list = new List<Item>();
            bool isFirst = true;
            foreach (var item in 計算.薬学管理料List)
            {
                薬学管理料list.Add(new Item { 項目名 = item.調剤行為.漢字名称, 点数 = item.点数 });
            }
            foreach (var 調剤 in 受付.Get全調剤())
            {
                var 調剤計算 = 調剤.全点数計算;
                
                foreach (var item in 調剤計算.加算料List_算定分)
                {
                    if (item.調剤行為.調剤行為種類1 == 調剤行為種類1コード.特別調剤基本料)
                    {
                        薬学管理料list.Add(new Item { 項目名 = item.調剤行為.漢字名称, 点数 = item.点数 });
                    }
                }

                // A management fee row, together with its additions, is listed only when that
                // dispensing has a positive 調剤管理料.
                if (調剤計算.調剤管理料 > 0)
                {
                    var 調剤行為 = C調剤行為マスター.Get調剤行為_調剤管理料(調剤計算.剤形_算定, 調剤計算.調剤数量_今回まで, 調剤.調剤日);
                    薬学管理料list.Add(new Item { 項目名 = 調剤行為.漢字名称, 点数 = 調剤計算.調剤管理料 });
                    foreach (var item in 調剤計算.調剤管理料加算List_算定分)
                    {
                        薬学管理料list.Add(new Item { 項目名 = item.調剤行為.漢字名称, 点数 = item.点数 });
                    }
                }
            }
            if (薬学管理料list.Any())
            {
                // The section label is placed on the first collected row. The whole section,
                // including its trailing blank row, is skipped when the list is empty.
                薬学管理料list[0].区分 = "薬学管理料";
                foreach (var item in 薬学管理料list)
                {
                    yield return item;
                }
                yield return new Item { };
            }

            // Reset once, so only the very first drug across all dispensings receives the 薬剤料
            // label.
            isFirst = true;
            foreach (var 調剤 in 受付.Get全調剤())
            {
                var 調剤計算 = 調剤.全点数計算;
                var 数量単位 = 調剤計算.剤形_算定.数量単位();
                foreach (var 医薬品 in (調剤.処方 as ICompositeModelBase<IRPPSTMINFORow, IRPPSTMPHYRow, I医薬品>).Children)
                {
                    var item = new Item { 項目名 = $"{医薬品.名称} 1{数量単位}{医薬品.処方せんに記載の使用量}{医薬品.数量単位}" };

                    // A narcotic or poison class set in the switch below replaces the generic-drug
                    // note, so only one remark appears.
                    if (医薬品.Is後発品)
                        item.備考 = "後発医薬品";

                    switch (医薬品.麻毒覚向)
                    {
                        case 麻毒覚向コード.麻薬: item.備考 = "麻薬"; break;
                        case 麻毒覚向コード.毒薬: item.備考 = "毒薬"; break;
                        case 麻毒覚向コード.覚せい剤原料: item.備考 = "覚せい剤原料"; break;
                        case 麻毒覚向コード.向精神薬: item.備考 = "向精神薬"; break;
                    }

                    if (isFirst)
                    {
                        item.区分 = "薬剤料";
                        isFirst = false;
                    }
                    yield return item;
                }
                // Closes each dispensing with a row showing the quantity and the drug points for
                // that dispensing.
                yield return new Item { 項目名 = $"          ×{調剤.処方せん上の数量}{数量単位}分", 点数 = 調剤計算.薬剤料 };
                yield return new Item { };
            }

            var 金額計算 = 受付.患者負担金額計算;
            if (金額計算.選定療養薬剤料 > 0)
            {
                // Extracts the 10% tax already included in the amount. For example, 1100 × 10 /
                // 110 gives 100.
                var 消費税 = (金額計算.選定療養薬剤料 * 10) / 110;
                yield return new Item { 区分 = "選定療養", 項目名 = "長期収載品に選定療養に係る患者負担額", 備考 = "保険外負担" };
                // The yen amount goes in the remarks column because the points column prints only
                // positive 点数.
                yield return new Item { 項目名 = $"（うち消費税 {消費税}円）", 備考 = $"{金額計算.選定療養薬剤料}円" };
                yield return new Item { };
            }

            yield return new Item { 項目名 = "        【以下余白】" };
        }

        void DrawTemplate()
        {
            // Coordinates are grid cells. The title is drawn at double width and height, and then
            // the scale is set back to normal.
            this.SetFont倍率(2, 2);
            this.PutText(9, 2, "調剤明細書");
            this.SetFont倍率(1, 1);
            this.PutText(9, 4, "調剤");
            this.PutText(17.5f, 4, "保険");
            this.DrawRectangle(3, 5, 47, 6);
            this.DrawLine(9, 5, 9, 6);
            this.DrawLine(17, 5, 17, 6);
            this.DrawLine(20, 5, 20, 6);
            this.DrawLine(35, 5, 35, 6);
            this.DrawLine(40, 5, 40, 6);
            this.PutText(4, 5, "患者番号");
            this.PutText(17.5f, 5, "氏名");
            this.PutText(34, 5, "様");
            this.PutText(36, 5, "調剤日");

            // The body frame spans rows 7–46. Row 7 holds the column headings, and the line at row
            // 8 separates them from the body rows.
            this.DrawRectangle(3, 7, 47, 46);
            this.DrawLine(3, 8, 47, 8);
            this.DrawLine(9, 7, 9, 46);
            this.DrawLine(37, 7, 37, 46);
            this.DrawLine(42, 7, 42, 46);
            this.PutText(5, 7, "区分");
            this.PutText(20, 7, "項   目   名");
            this.PutText(38.5f, 7, "点数");
            this.PutText(43.5f, 7, "備考");

            this.PutText(3, 46, 88, "※厚生労働省が定める診療報酬や薬価等には、医療機関等が仕入れ時に負担する消費税が反映されています。");
        }

        void DrawHeader()
        {
            this.PutText(25, 2, "{0}", RPPCFG.Instance.Jusho);
            this.PutText(25, 3, "{0}     {1}", RPPCFG.Instance.YkkName, RPPCFG.Instance.Name);
            this.PutText(25, 4, "TEL:{0}     FAX:{1}", RPPCFG.Instance.YTel, RPPCFG.Instance.YFax);

            // The patient ID is right-aligned in a 12-character field.
            this.PutText(10, 5, "{0,12}", 受付.患者.ID);
            this.PutText(21, 5, "{0}", 受付.氏名);
            this.PutText(41, 5, "{0}", 受付.調剤日.ToString("yyyy/MM/dd", Util.Get西暦Culture()));
        }
        void DrawBody(Page page)
        {
            // Starts at row 8, the first body row. The row advances once per title line, so a
            // two-line item uses two rows, matching CalcPages.
            var current_line = 8.0f;
            foreach (var item in page)
            {
                this.PutText(3, current_line, "{0}", item.区分);
                // Zero-point rows, including blank separators, leave the points column empty.
                // Non-zero points are right-aligned in a width of 8.
                if (item.点数 > 0)
                {
                    this.PutText(37, current_line, "{0,8}", item.点数);
                }
                // 区分 and 備考 are printed on the first line of the item even when the title wraps to
                // two lines.
                this.PutText(42, current_line, "{0}", item.備考);

                foreach (var line in item.Get項目Lines())
                {
                    this.PutText(9, current_line, "{0}", line);
                    current_line++;
                }
            }
        }

        class Item
        {
            /// <summary>
            /// Titles longer than this many characters take two lines. Pagination and drawing both
            /// depend on this limit.
            /// </summary>
            private const int 項目名最大文字数 = 28;

            /// <summary>
            /// 区分名
            /// </summary>
            internal string 区分 { get; set; }

            /// <summary>
            /// 項目名
            /// </summary>
            /// <remarks>
            /// 項目名が28文字超過した場合は２行で表示する
            /// </remarks>
            internal string 項目名 { get; set; }

            /// <summary>
            /// 点数
            /// </summary>
            internal int 点数 { get; set; }

            /// <summary>
            /// 備考
            /// </summary>
            internal string 備考 { get; set; }

            internal int GetLineCount()
            {
                // A null title counts as one line, so blank separator items still use a row.
                if (項目名 != null && 項目名.Length > 項目名最大文字数)
                {
                    return 2;
                }
                return 1;
            }

            internal IEnumerable<string> Get項目Lines()
            {
                switch (GetLineCount())
                {
                    case 1:
                        return new [] { 項目名 };

                    case 2:
                        // When the title ends in a full-width parenthesized part, that part moves
                        // to the second line, indented by two full-width spaces. Otherwise the
                        // title is cut at 28 characters and the rest goes on the second line. For
                        // example, a 30-character title with no such parentheses splits into 28
                        // characters and 2 characters.
                        var match = Regex.Match(項目名, "(.+)(（.+）)$");
                        if (match.Success)
                        {
                            return new[] { match.Groups[1].Value, "　　" + match.Groups[2].Value };
                        }
                        else
                        {
                            return new[] { 項目名.Substring(0, 項目名最大文字数), 項目名.Substring(項目名最大文字数) };
                        }
                }
                // Reached only if GetLineCount ever returns a value other than 1 or 2.
                throw new InvalidOperationException();
            }
        }

        class Page : IEnumerable<Item>
        {
            readonly List<Item> items = new List<Item>();

            internal void Add(Item item)
            {
                items.Add(item);
            }

            internal int GetLineCount()
            {
                // Adds up the one- or two-line counts of all items. CalcPages compares this total
                // with the page's row budget.
                return items.Sum(item => item.GetLineCount());
            }

            public IEnumerator<Item> GetEnumerator()
            {
                return items.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
