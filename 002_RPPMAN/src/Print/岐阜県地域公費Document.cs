/*
 * Prints a landscape A4 福祉医療費助成金請求書 form: a fixed grid template, plus up to ten patient rows and
 * that page's totals on each page. The constructor keeps only patient receipts with points in the
 * 7, 8 or 9 割 column. It groups them by characters 1–2 of 地域公費受給者番号, then sorts the groups by key
 * and the rows by フリガナ. OnBeginPrint sets two enumerators, one over the groups and one over the
 * current group's rows, and each OnPrintPage call uses PrintBody to consume up to ten rows,
 * starting a fresh page whenever a group ends. C項目 fixes each column's x-range, C印刷Item turns one
 * receipt into cell values, and C合計 sums the rows of the current page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Views.Screens.明細書画面;

namespace RPPMAN.Print
{
    class 岐阜県地域公費Document : PrintDocument
    {
        /// <summary>
        /// Rows per page; this also sets the body height (10 × 33.7 = 337) that every grid line,
        /// footer rectangle and the 食事療養費 divider are measured from.
        /// </summary>
        const int ITEMS_PER_PAGE = 10;

        /// <summary>
        /// Layout is in the units of the printing Graphics (hundredths of an inch by default),
        /// before OnPrintPage scales it. The table header starts at y 236, the first row at 236 +
        /// 49 = 285, and the footer at 285 + 337 = 622, ending at 665, just above the note drawn at
        /// 670.
        /// </summary>
        const float TABLE_TOP = 236f;
        const float TABLE_LEFT = 32f;
        const float TABLE_HEADER_HEIGHT = 49f;
        const float TABLE_FOOTER_HEIGHT = 43f;
        const float LINE_HEIGHT = 33.7f;
        /// <summary>
        /// Width of the count slot at the left of each total footer cell; it is also the step
        /// between the choices circled in the 種別 grid, and a header padding.
        /// </summary>
        const float 件数_WIDTH = 20;

        /// <summary>
        /// Enum order is the left-to-right column order. C項目 places each column after the previous
        /// enum value, and PrintTemplateTableBody compares values with 長期 to decide which columns
        /// run down through the footer.
        /// </summary>
        enum 項目Types
        {
            No,
            受給資格者番号,
            氏名,
            入院外来,
            種別,
            前期高齢者,
            長期,
            総点数7割,
            総点数8割,
            総点数9割,
            公費対象点数,
            患者負担額,
            食事療養費,
            備考
        }

        /// <summary>
        /// Column geometry, filled once by the static constructor and read by static helpers such
        /// as GetFooterRect, which C合計 also calls.
        /// </summary>
        static readonly Dictionary<項目Types, C項目> m_項目List;

        /// <summary>
        /// Groups in print order: the key is the two-character region code, and the value holds
        /// that region's rows sorted by フリガナ. This is null only when the document was built from a
        /// null list.
        /// </summary>
        readonly List<KeyValuePair<string, List<C印刷Item>>> m_data;
        /// <summary>
        /// Cursor state carried from one OnPrintPage call to the next; when a page starts,
        /// m_subiterator points at the first row not yet printed.
        /// </summary>
        IEnumerator<KeyValuePair<string, List<C印刷Item>>> m_iterator;
        IEnumerator<C印刷Item> m_subiterator;
        /// <summary>
        /// Kept from OnBeginPrint so that each page can pass it to
        /// RPPPrintDocument.BeforePrintPageBody.
        /// </summary>
        PrintAction m_action;

        /// <summary>
        /// Reset at the start of each page, so the footer shows totals for that page's rows only.
        /// </summary>
        readonly C合計 m_合計 = new C合計();

        static 岐阜県地域公費Document()
        {
            m_項目List = new Dictionary<項目Types, C項目>();
            // Widths are listed in enum order and left edges add up. No starts at 32 and is 15
            // wide, so 受給資格者番号 starts at 47 and 氏名 at 47 + 236 = 283. All widths together span
            // 1110.5, from 32 to 1142.5.
            foreach (var pair in new (項目Types T, float W)[]{
                (項目Types.No, 15),
                (項目Types.受給資格者番号, TABLE_TOP),
                (項目Types.氏名, 106),
                (項目Types.入院外来, 35),
                (項目Types.種別, 74),
                (項目Types.前期高齢者, 19),
                (項目Types.長期, 18),
                (項目Types.総点数7割, 70),
                (項目Types.総点数8割, 70),
                (項目Types.総点数9割, 70),
                (項目Types.公費対象点数, 70),
                (項目Types.患者負担額, 70),
                (項目Types.食事療養費, 100),
                (項目Types.備考, 157.5f)})
            {
                // The C項目 constructor looks up the entry for the previous enum value in this
                // dictionary, so entries must be added in enum order; adding them out of order
                // throws KeyNotFoundException.
                m_項目List[pair.T] = new C項目(pair.T, pair.W);
            }
        }

        /// <summary>
        /// 印刷ボディ部分のデータを生成します。
        /// </summary>
        internal 岐阜県地域公費Document(IEnumerable<C明細書Item> list)
        {
            // With a null list (as ShowDebugDialog passes), m_data stays null, and printing yields
            // one page with only the blank template.
            if (list == null)
            {
                m_data = null;
                return;
            }

            // A lazy query that is re-run each time it is enumerated. Each C印刷Item keeps it for
            // its 医療機関名 check, so that check sees every patient receipt, including those skipped
            // below.
            var 患者s = list
                .Select(item => item.Data as C明細書患者Data)
                .Where(患者 => 患者 != null);

            var dic = new Dictionary<string, List<C印刷Item>>();

            foreach (var 患者 in 患者s)
            {
                var item = new C印刷Item(患者s, 患者);
                // A row whose three point columns are all zero or less is dropped; for example, a
                // 給付割合 of 10 puts 0 in every column, so that receipt is neither printed nor
                // counted in totals.
                if (item.総点数7割 <= 0 &&
                    item.総点数8割 <= 0 &&
                    item.総点数9割 <= 0)
                {
                    continue;
                }

                // The group key is the two characters at index 1 and 2 of the number. A null
                // number throws NullReferenceException, and one shorter than three characters
                // throws ArgumentOutOfRangeException.
                var 公費_地域 = 患者.地域公費受給者番号.Substring(1, 2);
                // A group list is created only when its first row arrives, so no group is ever
                // empty. OnBeginPrint and PrintBody rely on this when they ignore MoveNext's
                // result on a fresh row enumerator.
                if (!dic.ContainsKey(公費_地域))
                {
                    dic[公費_地域] = new List<C印刷Item>();
                }
                dic[公費_地域].Add(item);
            }

            m_data = new List<KeyValuePair<string, List<C印刷Item>>>();
            var 公費_地域_list = new List<string>(dic.Keys);
            // Keys are ordered with the default string comparer; groups print in this order, each
            // starting on its own page.
            公費_地域_list.Sort();
            foreach (var 公費_地域 in 公費_地域_list)
            {
                var data = dic[公費_地域];
                // Uses C印刷Item's IComparable, ordering rows by フリガナ; List.Sort is not stable, so
                // rows with equal フリガナ may come out in any order.
                data.Sort();
                m_data.Add(new KeyValuePair<string, List<C印刷Item>>(公費_地域, data));
            }
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            // Takes the first A4 size the printer offers; if none is A4, the paper size is left
            // unchanged.
            int count = PrinterSettings.PaperSizes.Count;
            for (int index = 0; index < count; index++)
            {
                PaperSize cur = PrinterSettings.PaperSizes[index];
                if (cur.Kind == PaperKind.A4)
                {
                    e.PageSettings.PaperSize = cur;
                    break;
                }
            }
            // Landscape with zero margins; OnPrintPage then fits the drawing into the printable
            // area itself, not by relying on margins.
            e.PageSettings.Landscape = true;
            e.PageSettings.Margins = new Margins(0, 0, 0, 0);
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Tells BeforePrintPageBody whether this run is a preview or a real print.
            m_action = e.PrintAction;

            // Without data the job is not cancelled: OnPrintPage still draws the template and,
            // with HasMorePages left false, stops after one page.
            if (m_data == null)
            {
                return;
            }

            m_iterator = m_data.GetEnumerator();
            // Data exists but every receipt was dropped, so there are no groups: the job is
            // cancelled and no page is produced.
            if (!m_iterator.MoveNext())
            {
                e.Cancel = true;
                return;
            }
            // Places the cursor on the first row of the first group; the MoveNext result can be
            // ignored because groups are never empty.
            m_subiterator = m_iterator.Current.Value.GetEnumerator();
            m_subiterator.MoveNext();
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            RPPPrintDocument.BeforePrintPageBody(m_action, new PrintPageEventArgsAdapter(e));

            // The code treats PrintableArea as portrait and turns it into a landscape rectangle: X
            // is the portrait Y, Y is the portrait paper width minus the printable right edge, and
            // width and height are swapped.
            var  paperArea = new RectangleF(
                e.PageSettings.PrintableArea.Y,
                e.PageSettings.PaperSize.Width - e.PageSettings.PrintableArea.Right,
                e.PageSettings.PrintableArea.Height,
                e.PageSettings.PrintableArea.Width
                );

            var headerRect = GetHeaderRect(項目Types.No);
            var headerRect2 = GetHeaderRect(項目Types.備考);
            // The drawing's own extent: x from the No column's left (32) to the 備考 column's right
            // (1142.5), and y from the header boxes at 39 down to 800, covering the footer note.
            var printRect = new RectangleF(
                headerRect.Left,
                39,
                headerRect2.Right - headerRect.Left,
                761
                );

            // The code only shrinks, never enlarges, and uses the smaller of the two factors so
            // the aspect ratio is kept. For example, with a printable width of 1100, scaleX = 1096
            // / 1110.5 ≈ 0.987; 761 fits a height of 800, so scaleY stays 1 and scale is 0.987.
            float scaleX = 1;
            if (printRect.Width > paperArea.Width - 4)
            {
                scaleX = (paperArea.Width - 4) / printRect.Width;
            }
            float scaleY = 1;
            if (printRect.Height > paperArea.Height - 4)
            {
                scaleY = (paperArea.Height - 4) / printRect.Height;
            }
            float scale = Math.Min(scaleX, scaleY);

            // After scaling, the drawing is shifted only if an edge comes within 2 units of the
            // printable edge. For example, a right edge at 1142.5 at scale 1 with a printable
            // right of 1140 gives moveX = 1138 − 1142.5 = −4.5.
            float moveX = 0;
            if (printRect.Left * scale < paperArea.Left + 2)
            {
                moveX = paperArea.Left + 2 - printRect.Left * scale;
            } else if (printRect.Right * scale > paperArea.Right - 2)
            {
                moveX = paperArea.Right - 2 - printRect.Right * scale;
            }

            float moveY = 0;
            if (printRect.Top * scale < paperArea.Top + 2)
            {
                moveY = paperArea.Top + 2 - printRect.Top * scale;
            }
            else if (printRect.Bottom * scale > paperArea.Bottom - 2)
            {
                moveY = paperArea.Bottom - 2 - printRect.Bottom * scale;
            }

            // Translate first and then Scale, in the default prepend order, maps a drawing point p
            // to p × scale + move, which matches how moveX and moveY were computed from scaled
            // coordinates.
            e.Graphics.TranslateTransform(moveX, moveY);
            e.Graphics.ScaleTransform(scale, scale);

            // The template is drawn on every page, including the single page printed without data.
            PrintTemplate(e);

            if (m_data == null)
            {
                return;
            }

            m_合計.Reset();

            // PrintHeaderData reads the current row's 調剤年月 before PrintBody moves the cursor, so
            // the month shown is that of the page's first row.
            PrintHeaderData(e);
            // PrintBody's result decides whether the print system calls OnPrintPage again.
            e.HasMorePages = PrintBody(e);

            // Drawn after PrintBody because PrintItem adds each row to m_合計 as it draws it.
            m_合計.Print(e);
        }

        private void PrintTemplate(PrintPageEventArgs e)
        {
            PrintTemplateHeader(e);
            PrintTemplateTable(e);
            PrintTemplateFooter(e);
        }

        private void PrintTemplateHeader(PrintPageEventArgs e)
        {
            using (var font = new Font("ＭＳ 明朝", 18))
            {
                // The blanks in this title are overprinted by PrintHeaderData, at the same point
                // and font size, with the era, year and month.
                e.Graphics.DrawString("　　 　年　月分　　 福祉医療費助成金請求書", font, Brushes.Black, 117f, 48f);
            }

            DrawJustifyString(e, "関係市町村長様", 14, new RectangleF(110, 115, 225, 30));

            using (var font = new Font("ＭＳ 明朝", 11))
            {
                e.Graphics.DrawString("下記のとおり請求します。", font, Brushes.Black, 163f, 160f);
            }

            using (var font = new Font("ＭＳ 明朝", 12))
            {
                e.Graphics.DrawString("　　　　 年　　 月　　 日", font, Brushes.Black, 267, 210);
            }

            using (var font = new Font("ＭＳ 明朝", 8))
            {
                e.Graphics.DrawString("保険医療機関等の所在地及び名称・開設者氏名", font, Brushes.Black, 835f, 105f);
                e.Graphics.DrawString("電話番号", font, Brushes.Black, 835, 210);
                e.Graphics.DrawString("印", font, Brushes.Black, 1110, 185);
                e.Graphics.DrawEllipse(Pens.Black, 1109, 182, 15, 15);
            }

            // Code boxes: a 343 × 16 label strip across the top, then four boxes 50 high. Labels
            // fill the top 16 units, and PrintHeaderData writes the values into y 55–89.
            e.Graphics.DrawRectangle(Pens.Black, 774f, 39f, 343f, 16f);

            e.Graphics.DrawRectangle(Pens.Black, 774f, 39f, 60f, 50f);
            DrawHeaderString(e, "県別", 8, new RectangleF(774, 39, 60, 16), 0);

            e.Graphics.DrawRectangle(Pens.Black, 834f, 39f, 55f, 50f);
            DrawHeaderString(e, "表別", 8, new RectangleF(834, 39, 55, 16), 0);

            e.Graphics.DrawRectangle(Pens.Black, 889f, 39f, 188, 50f);
            DrawHeaderString(e, "医療機関等コード", 8, new RectangleF(889, 39, 188, 16), 件数_WIDTH);

            e.Graphics.DrawRectangle(Pens.Black, 1077f, 39f, 40, 50f);
            DrawHeaderString(e, "診療科", 8, new RectangleF(1077, 39, 40, 16), 0);
        }

        private void PrintTemplateFooter(PrintPageEventArgs e)
        {
            using (var font = new Font("ＭＳ 明朝", 9))
            {
                var sf = new StringFormat();
                e.Graphics.DrawString("※ 各項目の記載方法については、「福祉医療費助成金請求書記載要領」を参照のこと。（「福祉医療助成金請求書記載要領」は、岐阜県国民健康保険団体連合会のホームページに掲載）",
                    font, Brushes.Black,
                    new RectangleF(35, 670, 1120, 130), sf);
            }
        }

        private void PrintTemplateTable(PrintPageEventArgs e)
        {
            PrintTemplateTableHeader(e);
            PrintTemplateTableBody(e);
            PrintTemplateTableFooter(e);
        }

        private void PrintTemplateTableHeader(PrintPageEventArgs e)
        {
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (var font = new Font("ＭＳ 明朝", 5))
            {
                e.Graphics.DrawString("No.", font, Brushes.Black, GetHeaderRect(項目Types.No), sf);
            }
            DrawHeaderString(e, "受給資格者番号", 11, GetHeaderRect(項目Types.受給資格者番号), 30);
            // A negative padding widens the label by 10 units on each side, beyond the column
            // edges.
            DrawHeaderString(e, "氏名", 11, GetHeaderRect(項目Types.氏名), -10);

            DrawTextGrid(e, GetHeaderRect(項目Types.入院外来), new string[] { "入院", "外来" }, 8);
            DrawTextGrid(e, GetHeaderRect(項目Types.種別), new string[] { "　社　保　", "　国　保　", "　退職者　", "後期高齢者" }, 6);
            DrawTextGrid(e, GetHeaderRect(項目Types.前期高齢者), new string[]{"前","期","高","齢","者"}, 5);
            DrawTextGrid(e, GetHeaderRect(項目Types.長期), new string[] { "長", "期" }, 6);

            // An 18-unit band at the top of the three point columns and of 食事療養費 holds the group
            // label; the line drawn here splits it from the 総点数 label below.
            var height = 18;
            var rect1 = GetHeaderRect(項目Types.総点数7割);
            var rect2 = GetHeaderRect(項目Types.総点数8割);
            var rect3 = GetHeaderRect(項目Types.総点数9割);
            e.Graphics.DrawLine(Pens.Black, rect1.Left, TABLE_TOP + height, rect3.Right, TABLE_TOP + height);
            DrawHeaderString(e, "７割給付", 8, new RectangleF(rect1.Left, rect1.Top, rect1.Width, height), 0);
            DrawHeaderString(e, "８割給付", 8, new RectangleF(rect2.Left, rect2.Top, rect2.Width, height), 0);
            DrawHeaderString(e, "９割給付", 8, new RectangleF(rect3.Left, rect3.Top, rect3.Width, height), 0);
            DrawHeaderString(e, "総点数", 10, new RectangleF(rect1.Left, rect1.Top + height, rect1.Width, rect1.Height - height), 0);
            DrawHeaderString(e, "総点数", 10, new RectangleF(rect2.Left, rect2.Top + height, rect2.Width, rect2.Height - height), 0);
            DrawHeaderString(e, "総点数", 10, new RectangleF(rect3.Left, rect3.Top + height, rect3.Width, rect3.Height - height), 0);

            DrawHeaderString(e, "公費対象点数", 7, GetHeaderRect(項目Types.公費対象点数), 10);
            DrawHeaderString(e, "患者負担額", 7, GetHeaderRect(項目Types.患者負担額), 件数_WIDTH);

            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Near;
            using (var font = new Font("ＭＳ 明朝", 5))
            {
                // Unit labels go in the top-right corner of the first data row only (index 0), in
                // a 5-point font.
                foreach (var 項目 in new 項目Types[] {
                    項目Types.総点数7割, 項目Types.総点数8割, 項目Types.総点数9割,
                    項目Types.公費対象点数, 項目Types.患者負担額,
                    項目Types.食事療養費 })
                {
                    var rect = GetRect(項目, 0);

                    string unit;
                    switch (項目)
                    {
                        case 項目Types.患者負担額:
                            unit = "円";
                            break;
                        case 項目Types.食事療養費:
                            // 食事療養費 is split into two halves, each marked 円: the left half is
                            // drawn here, then rect moves to the right half for the shared
                            // DrawString below. With a width of 100, the halves start at Left and
                            // Left + 50.
                            rect.Width /= 2;
                            unit = "円";
                            e.Graphics.DrawString(unit, font, Brushes.Black, new RectangleF(rect.Left, rect.Top + 2, rect.Width, rect.Height - 4), sf);
                            rect.X += rect.Width;
                            break;
                        default:
                            unit = "点";
                            break;
                    }
                    e.Graphics.DrawString(unit, font, Brushes.Black, new RectangleF(rect.Left, rect.Top + 2, rect.Width, rect.Height - 4), sf);
                }
            }

            var rect食 = GetHeaderRect(項目Types.食事療養費);
            e.Graphics.DrawLine(Pens.Black, rect食.Left, TABLE_TOP + height, rect食.Right, TABLE_TOP + height);
            // A vertical divider runs from under the band through every row and the footer, down
            // to 236 + 49 + 337 + 43 = 665.
            e.Graphics.DrawLine(Pens.Black, rect食.Left + rect食.Width / 2, TABLE_TOP + height, rect食.Left + rect食.Width / 2, TABLE_TOP + TABLE_HEADER_HEIGHT + (LINE_HEIGHT * ITEMS_PER_PAGE) + TABLE_FOOTER_HEIGHT);
            DrawHeaderString(e, "食事療養費", 9, new RectangleF(rect食.Left, rect食.Top, rect食.Width, height), 17);
            // The left half of the lower header is stacked into two labels, each half of the
            // remaining height.
            DrawHeaderString(e, "食事療養に要した額", 4.5f, new RectangleF(rect食.Left, rect食.Top + height + 2, rect食.Width / 2, (rect食.Height - height) / 2), 5);
            DrawHeaderString(e, "（基準額）", 6, new RectangleF(rect食.Left, rect食.Top + height + (rect食.Height - height) / 2, rect食.Width / 2, (rect食.Height - height) / 2), 0);
            DrawHeaderString(e, "標準負担額", 6, new RectangleF(rect食.Left + rect食.Width / 2, rect食.Top + height, rect食.Width / 2, rect食.Height - height), 10);

            DrawHeaderString(e, "備考", 9, GetHeaderRect(項目Types.備考), 10);
        }

        /// <summary>
        /// Pulls the rectangle in by padding on both sides, then spreads the characters. For
        /// example, "合計" in a 471-wide footer cell with padding 40 gets 391 units, one 195.5-wide
        /// slot per character.
        /// </summary>
        private static void DrawHeaderString(PrintPageEventArgs e, String text, float fontSize, RectangleF rect, float padding)
        {
            DrawJustifyString(e, text, fontSize,
                new RectangleF(rect.X + padding, rect.Y, rect.Width - padding * 2, rect.Height));
        }

        /// <summary>
        /// Each of the n characters is centered in its own slot, rect.Width / n wide; "県別" in a
        /// 60-wide box gets two 30-wide slots. Empty text draws nothing. Print項目 uses this with
        /// 15-character numbers so each character lands in one grid slot.
        /// </summary>
        private static void DrawJustifyString(PrintPageEventArgs e, String text, float fontSize, RectangleF rect)
        {
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (var font = new Font("ＭＳ 明朝", fontSize))
            {
                for (var index = 0; index < text.Length; index++)
                {
                    e.Graphics.DrawString(text[index].ToString(), font, Brushes.Black,
                        new RectangleF(rect.X + rect.Width * index / text.Length, rect.Y, rect.Width / text.Length, rect.Height), sf);
                }
            }
        }

        private void PrintTemplateTableBody(PrintPageEventArgs e)
        {
            // Outer border per column. Columns after 長期 also extend through the footer, because No
            // through 長期 share the merged 合計 cell drawn by PrintTemplateTableFooter.
            foreach (項目Types item in Enum.GetValues(typeof(項目Types)))
            {
                var info = m_項目List[item];
                var height = LINE_HEIGHT * ITEMS_PER_PAGE;
                if (item > 項目Types.長期)
                {
                    height += TABLE_FOOTER_HEIGHT;
                }
                e.Graphics.DrawRectangle(Pens.Black, info.Left, TABLE_TOP, info.Width, TABLE_HEADER_HEIGHT + height);
            }

            // The 受給資格者番号 column is split into 15 equal slots. Drawing rectangles only at odd
            // slots 1, 3, …, 13 puts a line on every boundary between the 15 slots using seven
            // rectangles. Slot 3 is drawn solid and the others dashed.
            var neo = m_項目List[項目Types.受給資格者番号];
            using (var pen = new Pen(Color.Black, 1))
            {
                for (var index = 1; index < 15; index += 2)
                {
                    if (index == 3)
                    {
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    }
                    else
                    {
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    }
                    e.Graphics.DrawRectangle(pen,
                        neo.Left + neo.Width * index / 15, TABLE_TOP + TABLE_HEADER_HEIGHT,
                        neo.Width / 15, LINE_HEIGHT * ITEMS_PER_PAGE);
                }
            }

            var no = m_項目List[項目Types.No];
            var lastI = m_項目List[項目Types.備考];

            for (var index = 0; index < ITEMS_PER_PAGE; index++)
            {
                // The row border spans the full table width, from the No column's left to the 備考
                // column's right.
                e.Graphics.DrawRectangle(Pens.Black, no.Left, TABLE_TOP + TABLE_HEADER_HEIGHT + (LINE_HEIGHT * index), lastI.Left + lastI.Width - no.Left, LINE_HEIGHT);

                using (var font = new Font("ＭＳ 明朝", 6))
                {
                    var sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    // Row numbers 1 to 10 are part of the template, so Print項目 draws nothing in
                    // the No column.
                    e.Graphics.DrawString((index + 1).ToString(), font, Brushes.Black, GetRect(項目Types.No, index), sf);
                }

                // A short horizontal line at mid-height (16.85 is half of 33.7) across slot 3 of
                // the number grid, inset 4 units on each side. Print項目 turns '-' into a blank, so
                // a hyphen at index 3 of the number leaves this mark showing.
                e.Graphics.DrawLine(Pens.Black, neo.Left + neo.Width * 3 / 15 + 4, TABLE_TOP + TABLE_HEADER_HEIGHT + (LINE_HEIGHT * index) + 16.85f, neo.Left + neo.Width * 4 / 15 - 4, TABLE_TOP + TABLE_HEADER_HEIGHT + (LINE_HEIGHT * index) + 16.85f);

                // Choice grids whose digits Print項目 circles for each row.
                DrawTextGrid(e, GetRect(項目Types.入院外来, index), new string[] { "１・２", "入・外" }, 6);
                DrawTextGrid(e, GetRect(項目Types.種別, index), new string[] { "１・２・３・４", "社・国・退・後" }, 6);
            }
        }

        private void PrintTemplateTableFooter(PrintPageEventArgs e)
        {
            // The merged 合計 cell spans the No through 長期 columns, from x 32 to 503.
            var rect1 = GetFooterRect(項目Types.No);
            var rect2 = GetFooterRect(項目Types.長期);

            var rect = new RectangleF(rect1.Left, rect1.Top, rect2.Right - rect1.Left, rect1.Height);
            e.Graphics.DrawRectangle(Pens.Black, rect.Left, rect.Top, rect.Width, rect.Height);

            DrawHeaderString(e, "合計", 14, rect, 40);

            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Near;
            using (var font = new Font("ＭＳ 明朝", 5))
            {
                // Count slots are drawn in the three point columns and in 食事療養費; C合計.Print writes
                // counts only into the three point columns.
                foreach (var 項目 in new 項目Types[] {
                    項目Types.総点数7割, 項目Types.総点数8割, 項目Types.総点数9割,
                    項目Types.食事療養費 })
                {
                    var rect3 = GetFooterRect(項目);
                    e.Graphics.DrawLine(Pens.Black, rect3.Left + 件数_WIDTH, rect3.Top, rect3.Left + 件数_WIDTH, rect3.Bottom);
                    e.Graphics.DrawString("件", font, Brushes.Black, new RectangleF(rect3.Left, rect3.Top + 2, 件数_WIDTH, rect3.Height - 4), sf);
                }
            }
        }

        /// <summary>
        /// The rectangle is pulled in 2 units left and right and 4 at the top. Each string gets one
        /// row of equal height, and each character its own equal-width slot. For the 74-wide 種別
        /// cell, the inner width is 70, so "１・２・３・４" gets 10 units per character, and the digits
        /// sit at 2, 22, 42 and 62 from the column's left.
        /// </summary>
        private static void DrawTextGrid(PrintPageEventArgs e, RectangleF rect, string[] text, float fontSize)
        {
            rect = new RectangleF(rect.Left + 2, rect.Top + 4, rect.Width - 4, rect.Height - 4);

            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (var font = new Font("ＭＳ 明朝", fontSize)) {
                for (var row = 0; row < text.Length; row++)
                {
                    var 文字1 = text[row];
                    for (var index = 0; index < 文字1.Length; index++)
                    {
                        var rect1 = new RectangleF(rect.Left + rect.Width * index / 文字1.Length, rect.Top + rect.Height * row / text.Length, rect.Width / 文字1.Length, rect.Height / text.Length);
                        e.Graphics.DrawString(text[row][index].ToString(), font, Brushes.Black, rect1);
                    }
                }
            }
        }

        private void PrintHeaderData(PrintPageEventArgs e)
        {
            // Needs m_subiterator on a valid row; OnBeginPrint or the previous PrintBody call sets
            // it.
            var date = m_subiterator.Current.調剤年月;

            using (var font = new Font("ＭＳ 明朝", 18))
            {
                // Era name, then the year right-aligned in width 3 and the month in width 2, so
                // they fall into the title's blanks. The leading % makes each single letter a
                // custom format specifier rather than a standard one.
                e.Graphics.DrawString(String.Format(
                    "{0}{1,3:###}　{2,2:##}",
                    date.ToString("%g", Util.Get和暦Culture()),
                    date.ToString("%y", Util.Get和暦Culture()),
                    date.Month), font, Brushes.Black, 117f, 48f);
            }

            using (var font = new Font("ＭＳ 明朝", 12))
            {
                var sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Values go in the lower 34 units of the code boxes whose labels
                // PrintTemplateHeader drew above them.
                e.Graphics.DrawString(RPPCFG.Instance.KENcode,
                    font, Brushes.Black, new RectangleF(774, 55, 60, 34), sf);
                e.Graphics.DrawString("4",
                    font, Brushes.Black, new RectangleF(834, 55, 55, 34), sf);
                e.Graphics.DrawString(RPPCFG.Instance.YkkCode,
                    font, Brushes.Black, new RectangleF(889, 55, 188, 34), sf);
            }

            using (var font = new Font("ＭＳ 明朝", 10))
            {
                e.Graphics.DrawString(RPPCFG.Instance.Jusho,
                    font, Brushes.Black, 850f, 130f);
                e.Graphics.DrawString(RPPCFG.Instance.YkkName,
                    font, Brushes.Black, 850f, 160f);
                e.Graphics.DrawString(RPPCFG.Instance.Name,
                    font, Brushes.Black, 850f, 180f);
                e.Graphics.DrawString(RPPCFG.Instance.YTel,
                    font, Brushes.Black, 900f, 210f);
            }
        }

        /// <summary>
        /// Returns true while rows remain. A group of 23 rows fills pages of 10, 10 and 3. After
        /// the third page it returns true only if another group follows. A group of exactly 10
        /// switches groups inside the loop, so no empty page is produced.
        /// </summary>
        private bool PrintBody(PrintPageEventArgs e)
        {
            for (var index = 0; index < ITEMS_PER_PAGE; index++)
            {
                PrintItem(e, index, m_subiterator.Current);
                if (!m_subiterator.MoveNext())
                {
                    if (!m_iterator.MoveNext())
                    {
                        return false;
                    }
                    // Returning right after moving to the next group's first row leaves the rest
                    // of the page blank, so each group gets its own pages and page totals.
                    m_subiterator = m_iterator.Current.Value.GetEnumerator();
                    m_subiterator.MoveNext();
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Row rectangle: index 2 gives y = 285 + 2 × 33.7 = 352.4, with a height of 33.7.
        /// </summary>
        private RectangleF GetRect(項目Types type, int index)
        {
            var info = m_項目List[type];
            var y = TABLE_TOP + TABLE_HEADER_HEIGHT + (LINE_HEIGHT * index);
            return new RectangleF(info.Left, y, info.Width, LINE_HEIGHT);
        }

        /// <summary>
        /// Header rectangle spanning y 236 to 285 for the column.
        /// </summary>
        private RectangleF GetHeaderRect(項目Types type)
        {
            var info = m_項目List[type];
            return new RectangleF(info.Left, TABLE_TOP, info.Width, TABLE_HEADER_HEIGHT);
        }

        /// <summary>
        /// Static so the nested C合計 can call it without a document instance.
        /// </summary>
        private static RectangleF GetFooterRect(項目Types type)
        {
            var info = m_項目List[type];
            var y = TABLE_TOP + TABLE_HEADER_HEIGHT + (LINE_HEIGHT * ITEMS_PER_PAGE);
            return new RectangleF(info.Left, y, info.Width, TABLE_FOOTER_HEIGHT);
        }

        private void PrintItem(PrintPageEventArgs e, int index, C印刷Item item)
        {
            // Totals are added here, so only rows actually drawn on this page count.
            m_合計.Add(item);

            // Every column is passed; Print項目 draws nothing for No and 食事療養費.
            foreach (項目Types 項目 in Enum.GetValues(typeof(項目Types)))
            {
                item.Print項目(e, 項目, GetRect(項目, index));
            }
        }

        /// <summary>
        /// Holds one column's left edge and width, with the left edge taken from the column before
        /// it.
        /// </summary>
        class C項目
        {
            readonly float m_left;
            readonly float m_width;

            internal C項目(項目Types type, float width)
            {
                // Zero is No, the first enum value, which starts at TABLE_LEFT.
                if (type == 0)
                {
                    m_left = TABLE_LEFT;
                }
                else
                {
                    // The previous column's entry must already be in the dictionary, which the
                    // static constructor's ordered loop ensures.
                    var info = m_項目List[type - 1];
                    m_left = info.Left + info.Width;
                }
                m_width = width;
            }

            internal float Left
            {
                get
                {
                    return m_left;
                }
            }

            internal float Width
            {
                get
                {
                    return m_width;
                }
            }
        }

        /// <summary>
        /// Wraps one receipt and computes each cell value on demand. Nothing is cached, so every
        /// property read goes back to m_data.
        /// </summary>
        class C印刷Item : IComparable<C印刷Item>
        {
            /// <summary>
            /// The whole patient query, shared by all items and used only by 医療機関名 to find other
            /// receipts with the same number.
            /// </summary>
            readonly IEnumerable<C明細書患者Data> m_list;
            readonly C明細書患者Data m_data;

            internal C印刷Item(
                IEnumerable<C明細書患者Data> list, C明細書患者Data data)
            {
                m_list = list;
                m_data = data;
            }

            internal string 受給資格者番号
            {
                get
                {
                    return m_data.地域公費受給者番号;
                }
            }

            internal string 氏名
            {
                get
                {
                    return m_data.氏名;
                }
            }

            /// <summary>
            /// The choice number circled in the 種別 grid: 1 社保, 2 国保, 3 退職, 4 後期; 0 draws no circle.
            /// Within the 社保 code, the 保険者番号's 法別番号 moves the 国保 and retiree categories to 2.
            /// </summary>
            internal int 種別
            {
                get
                {
                    switch (m_data.レセプト種別.保険種別1)
                    {
                        case 保険種別1コード.社保_国保單一_被用者保険等:
                            switch (m_data.保険者番号.Get法別番号())
                            {
                                case 法別番号Types._国民健康保険:
                                case 法別番号Types._退職者医療制度:
                                case 法別番号Types._一般被保険者の退職被保険者等:
                                    return 2;
                                default:
                                    return 1;
                            }
                        case 保険種別1コード.高齢_後期高齢者医療制度:
                            return 4;
                        case 保険種別1コード.高齢_退職者医療制度:
                            return 3;
                        default:
                            return 0;
                    }
                }
            }

            private bool Is前期高齢者()
            {
                // True when Is高齢受給者 holds for the insurer, birth date and month, and the receipt
                // is not 後期高齢者.
                if (PersonModelBase<IPATMASRow, C受付, IRPPSTMHISTRow, I受付>.Is高齢受給者(
                        m_data.保険者番号, m_data.レセプト共通.生年月日, m_data.レセプト共通.調剤年月) &&
                    m_data.レセプト種別.保険種別1 != 保険種別1コード.高齢_後期高齢者医療制度)
                {
                    return true;
                }
                return false;
            }

            private bool Is特例前期高齢者()
            {
                if (!Is前期高齢者()) return false;
                // Only someone who is already 前期高齢者 and was born on or before the cutoff in this
                // line counts as 特例.
                return m_data.レセプト共通.生年月日 <= new DateTime(1944, 4, 1);
            }

            /// <summary>
            /// Returns "" for anyone who is not 前期高齢者, "1" when the rate is 7 or the person is 特例,
            /// and "2" otherwise; for example, a non-特例 前期高齢者 at rate 8 gets "2".
            /// </summary>
            internal string 前期高齢者
            {
                get
                {
                    if (!Is前期高齢者()) return "";
                    if (給付割合 == 7)
                    {
                        return "1";
                    }
                    if (Is特例前期高齢者())
                    {
                        return "1";
                    }
                    return "2";
                }
            }

            /// <summary>
            /// Maps the category of the first public payer to a code; no payer, or an unlisted
            /// category, gives "".
            /// </summary>
            internal string 長期
            {
                get
                {
                    if (String.IsNullOrEmpty(m_data.公費負担者1))
                    {
                        return "";
                    }
                    switch (m_data.公費負担者1.Get法別番号())
                    {
                        case 法別番号Types._障害者総合支援法:
                        case 法別番号Types._難病医療法:
                        case 法別番号Types._児童福祉法:
                            return "4";
                        case 法別番号Types._中国残留邦人等支援法:
                            return "5";
                        case 法別番号Types._身体障害者福祉法:
                            return "2";
                        case 法別番号Types._知的障害者福祉法35条18条:
                            return "3";
                    }
                    return "";
                }
            }

            /// <summary>
            /// A 特例 person reported at rate 8 is treated as 9, so their points go to the 9割 column.
            /// Convert.ToInt32 rounds the decimal to the nearest integer.
            /// </summary>
            private int 給付割合
            {
                get
                {
                    decimal rate = m_data.Get保険給付割合();
                    if (Is特例前期高齢者() && rate == new decimal(8))
                    {
                        return 9;
                    }
                    return Convert.ToInt32(rate);
                }
            }

            /// <summary>
            /// 給付割合 is a single value, so at most one of the three point properties is non-zero for
            /// any row; C合計 counts a row only in that column.
            /// </summary>
            internal int 総点数7割
            {
                get
                {
                    if (給付割合 == 7)
                    {
                        return m_data.Get合計点数();
                    }
                    return 0;
                }
            }

            internal int 総点数8割
            {
                get
                {
                    if (給付割合 == 8)
                    {
                        return m_data.Get合計点数();
                    }
                    return 0;
                }
            }

            internal int 総点数9割
            {
                get
                {
                    if (給付割合 == 9)
                    {
                        return m_data.Get合計点数();
                    }
                    return 0;
                }
            }

            internal int 公費対象点数
            {
                get
                {
                    return m_data.Get公費対象点数();
                }
            }

            /// <summary>
            /// Null leaves the cell blank. 結核 categories always show the target points. The other
            /// listed categories show them only when they differ from the total: a total of 500
            /// with a target of 500 is blank, while a target of 300 shows 300.
            /// </summary>
            internal int? 公費対象点数_表示
            {
                get
                {
                    if (string.IsNullOrEmpty(m_data.公費負担者1))
                    {
                        return null;
                    }
                    var 合計点数 = m_data.Get合計点数();
                    var 対象点数 = 公費対象点数;
                    switch (m_data.公費負担者1.Get法別番号())
                    {
                        case 法別番号Types._感染症法_結核適正医療:
                        case 法別番号Types._感染症法_結核入院:
                            return 対象点数;
                        case 法別番号Types._障害者総合支援法:
                        case 法別番号Types._難病医療法:
                        case 法別番号Types._児童福祉法:
                        case 法別番号Types._知的障害者福祉法35条18条:
                        case 法別番号Types._身体障害者福祉法:
                        case 法別番号Types._中国残留邦人等支援法:
                            if (合計点数 == 対象点数)
                            {
                                return null;
                            }
                            return 対象点数;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Raw amount summed into page totals whatever 患者負担額_表示 shows.
            /// </summary>
            internal int 患者負担額
            {
                get
                {
                    return m_data.Get公費一部負担金額();
                }
            }

            /// <summary>
            /// With no public payer, the insurance partial payment is shown, and that can itself be
            /// null, giving a blank cell. For listed categories, the public partial payment is
            /// shown; for any other category, the cell is blank.
            /// </summary>
            internal int? 患者負担額_表示
            {
                get
                {
                    if (String.IsNullOrEmpty(m_data.公費負担者1))
                    {
                        return m_data.Get保険一部負担金額();
                    }
                    switch (m_data.公費負担者1.Get法別番号())
                    {
                        case 法別番号Types._障害者総合支援法:
                        case 法別番号Types._難病医療法:
                        case 法別番号Types._児童福祉法:
                        case 法別番号Types._知的障害者福祉法35条18条:
                        case 法別番号Types._身体障害者福祉法:
                        case 法別番号Types._中国残留邦人等支援法:
                            return 患者負担額;
                    }
                    return null;
                }
            }

            internal string 備考
            {
                get
                {
                    // Each non-empty part goes on its own line through AppendLine, so the text
                    // ends with a line break. The order is institution name, income class, then
                    // public payers 2 to 4 in the listed categories.
                    var sb = new StringBuilder();

                    string str;
                    str = 医療機関名;
                    if (!String.IsNullOrEmpty(str))
                    {
                        sb.AppendLine(str);
                    }
                    str = 所得区分;
                    if (!String.IsNullOrEmpty(str))
                    {
                        sb.AppendLine(str);
                    }
                    for (var counter = 2; counter <= 4; counter++)
                    {
                        str = Get主たるもの以外の公費(m_data.Get公費負担者(counter));
                        if (!String.IsNullOrEmpty(str))
                        {
                            sb.AppendLine(str);
                        }
                    }
                    return sb.ToString();
                }
            }

            private string 医療機関名
            {
                get
                {
                    // Counts other receipts in the shared query with the same 受給者番号. Each call
                    // enumerates the whole query, so the cost grows with the number of receipts
                    // for every row drawn.
                    var count = m_list.Where(other =>
                            m_data != other && m_data.地域公費受給者番号 == other.地域公費受給者番号).Count();
                    if (count > 0)
                    {
                        return m_data.レセプト共通.医療機関名称_所在地_名称;
                    }
                    return "";
                }
            }

            private string 所得区分
            {
                get
                {
                    // Checked again because FirstOrDefault returns the enum's default value when
                    // no note matches.
                    if (!Is所得区分(所得区分コード)) return "";

                    // Shown as the code's numeric value in two digits, followed by its name; a
                    // code whose value is 7 prints as "07" plus its name. This happens when an
                    // insurance partial payment exists or, below, when any of public payers 1 to 4
                    // is set.
                    if (m_data.Get保険一部負担金額().HasValue)
                    {
                        return String.Format("{0:00}{1}", (int)所得区分コード, 所得区分コード);
                    }

                    for (var counter = 1; counter <= 4; counter++)
                    {
                        if (!String.IsNullOrEmpty(m_data.Get公費負担者(counter)))
                        {
                            return String.Format("{0:00}{1}", (int)所得区分コード, 所得区分コード);
                        }
                    }
                    return "";
                }
            }

            /// <summary>
            /// Returns the payer number itself for the listed categories, and "" for empty input or
            /// any other category.
            /// </summary>
            private string Get主たるもの以外の公費(string 公費負担者番号)
            {
                if (String.IsNullOrEmpty(公費負担者番号))
                {
                    return "";
                }
                switch (公費負担者番号.Get法別番号())
                {
                    case 法別番号Types._難病医療法:
                    case 法別番号Types._障害者総合支援法:
                    case 法別番号Types._児童福祉法:
                    case 法別番号Types._知的障害者福祉法35条18条:
                    case 法別番号Types._身体障害者福祉法:
                    case 法別番号Types._中国残留邦人等支援法:
                        return 公費負担者番号;
                }
                return "";
            }

            private レセプト特記事項コード 所得区分コード
            {
                get
                {
                    // The first special-note code on the receipt that Is所得区分 accepts.
                    return m_data.レセプト共通.レセプト特記事項
                        .Cast<レセプト特記事項コード>()
                        .FirstOrDefault(x => Is所得区分(x));
                }
            }

            private static bool Is所得区分(レセプト特記事項コード x)
            {
                switch (x)
                {
                    case レセプト特記事項コード.区ア:
                    case レセプト特記事項コード.区イ:
                    case レセプト特記事項コード.区ウ:
                    case レセプト特記事項コード.区エ:
                    case レセプト特記事項コード.区オ:
                    case レセプト特記事項コード.多ア:
                    case レセプト特記事項コード.多イ:
                    case レセプト特記事項コード.多ウ:
                    case レセプト特記事項コード.多エ:
                    case レセプト特記事項コード.多オ:
                        return true;
                }
                return false;
            }

            internal DateTime 調剤年月
            {
                get
                {
                    return m_data.レセプト共通.調剤年月;
                }
            }

            internal void Print項目(PrintPageEventArgs e, 項目Types type, RectangleF rect)
            {
                // 氏名 and 備考 are drawn left aligned (Near); the numeric cells use sfFar and are
                // right aligned. Both are vertically centered.
                var sfRight = new StringFormat();
                sfRight.Alignment = StringAlignment.Near;
                sfRight.LineAlignment = StringAlignment.Center;

                var sfFar = new StringFormat();
                sfFar.Alignment = StringAlignment.Far;
                sfFar.LineAlignment = StringAlignment.Center;

                using (var font = new Font("ＭＳ 明朝", 10))
                {
                    using (var fontSmall = new Font("ＭＳ 明朝", 6))
                    {
                        switch (type)
                        {
                            case 項目Types.受給資格者番号:
                                // PadRight(15) makes DrawJustifyString always use 15 slots,
                                // matching the 15-slot grid; each '-' becomes a blank so only the
                                // digits print.
                                DrawJustifyString(e, (受給資格者番号.PadRight(15)).Replace('-', ' '), 12, rect);
                                break;
                            case 項目Types.氏名:
                                e.Graphics.DrawString(氏名, font, Brushes.Black, rect, sfRight);
                                break;
                            case 項目Types.入院外来:
                                // Drawn on every row: in the 35-wide cell, the inner width is 31
                                // and "１・２" has slots about 10.33 wide, the last starting near
                                // Right − 12.33, so the circle surrounds "２".
                                e.Graphics.DrawEllipse(Pens.Black, rect.Right - 12.4f, rect.Top + 3, 10, 10);
                                break;
                            case 項目Types.種別:
                                if (種別 > 0)
                                {
                                    // Steps 20 units per choice, matching the digit positions of
                                    // the 種別 grid; 種別 3 puts the circle at Left + 42.
                                    e.Graphics.DrawEllipse(Pens.Black, rect.Left + (種別 - 1) * 件数_WIDTH + 2, rect.Top + 3, 10, 10);
                                }
                                break;
                            case 項目Types.前期高齢者:
                                e.Graphics.DrawString(前期高齢者, font, Brushes.Black, rect, sfFar);
                                break;
                            case 項目Types.長期:
                                e.Graphics.DrawString(長期, font, Brushes.Black, rect, sfFar);
                                break;
                            case 項目Types.総点数7割:
                                if (総点数7割 > 0)
                                {
                                    // "###,###" groups thousands, so 12345 prints as "12,345".
                                    e.Graphics.DrawString(String.Format("{0:###,###}", 総点数7割), font, Brushes.Black, rect, sfFar);
                                }
                                break;
                            case 項目Types.総点数8割:
                                if (総点数8割 > 0)
                                {
                                    e.Graphics.DrawString(String.Format("{0:###,###}", 総点数8割), font, Brushes.Black, rect, sfFar);
                                }
                                break;
                            case 項目Types.総点数9割:
                                if (総点数9割 > 0)
                                {
                                    e.Graphics.DrawString(String.Format("{0:###,###}", 総点数9割), font, Brushes.Black, rect, sfFar);
                                }
                                break;
                            case 項目Types.公費対象点数:
                                if (公費対象点数_表示 != null)
                                {
                                    e.Graphics.DrawString(String.Format("{0:###,###}", 公費対象点数_表示.Value), font, Brushes.Black, rect, sfFar);
                                }
                                break;
                            case 項目Types.患者負担額:
                                if (患者負担額_表示 != null)
                                {
                                    // "###,##0" prints a zero amount as "0", whereas the point
                                    // formats would print nothing.
                                    e.Graphics.DrawString(String.Format("{0:###,##0}", 患者負担額_表示.Value), font, Brushes.Black, rect, sfFar);
                                }
                                break;
                            case 項目Types.備考:
                                e.Graphics.DrawString(備考, fontSmall, Brushes.Black, rect, sfRight);
                                break;
                        }
                    }
                }
            }

            int IComparable<C印刷Item>.CompareTo(C印刷Item other)
            {
                // Compares フリガナ with string.CompareTo, which is culture-sensitive.
                return m_data.フリガナ.CompareTo(other.m_data.フリガナ);
            }
        }

        /// <summary>
        /// Per-page totals: OnPrintPage resets them, PrintItem feeds each drawn row, and Print
        /// writes them into the footer.
        /// </summary>
        class C合計
        {
            internal int 件数7割
            {
                get; private set;
            }

            internal int 総点数7割
            {
                get; private set;
            }

            internal int 件数8割
            {
                get; private set;
            }

            internal int 総点数8割
            {
                get; private set;
            }

            internal int 件数9割
            {
                get; private set;
            }

            internal int 総点数9割
            {
                get; private set;
            }

            internal int 公費対象点数
            {
                get; private set;
            }

            internal int 患者負担額
            {
                get; private set;
            }

            internal C合計()
            {
                Reset();
            }

            internal void Reset()
            {
                件数7割 = 0;
                総点数7割 = 0;
                件数8割 = 0;
                総点数8割 = 0;
                件数9割 = 0;
                総点数9割 = 0;
                公費対象点数 = 0;
                患者負担額 = 0;
            }

            internal void Add(C印刷Item item)
            {
                // Each 件数 counts rows with points in that column. Rows of 7割 100 and 8割 200 give
                // 件数7割 1, 総点数7割 100 and 件数8割 1.
                総点数7割 += item.総点数7割;
                if (item.総点数7割 > 0) 件数7割++;
                総点数8割 += item.総点数8割;
                if (item.総点数8割 > 0) 件数8割++;
                総点数9割 += item.総点数9割;
                if (item.総点数9割 > 0) 件数9割++;
                // Sums the raw values, not the _表示 values, so rows whose cells are blank still add
                // to these totals.
                公費対象点数 += item.公費対象点数;
                患者負担額 += item.患者負担額;
            }

            internal void Print(PrintPageEventArgs e)
            {
                var sf = new StringFormat();
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;

                using (var font = new Font("ＭＳ 明朝", 10))
                {
                    var rect1 = GetFooterRect(項目Types.総点数7割);
                    // The count goes right-aligned in the 20-wide slot at the cell's left, and the
                    // points right-aligned across the whole cell. With "###,###", a zero point
                    // total prints nothing, while a zero count prints "0".
                    e.Graphics.DrawString(件数7割.ToString(), font, Brushes.Black, new RectangleF(rect1.Left, rect1.Top, 件数_WIDTH, rect1.Height), sf);
                    e.Graphics.DrawString(String.Format("{0:###,###}", 総点数7割), font, Brushes.Black, rect1, sf);

                    var rect2 = GetFooterRect(項目Types.総点数8割);
                    e.Graphics.DrawString(件数8割.ToString(), font, Brushes.Black, new RectangleF(rect2.Left, rect2.Top, 件数_WIDTH, rect2.Height), sf);
                    e.Graphics.DrawString(String.Format("{0:###,###}", 総点数8割), font, Brushes.Black, rect2, sf);

                    var rect3 = GetFooterRect(項目Types.総点数9割);
                    e.Graphics.DrawString(件数9割.ToString(), font, Brushes.Black, new RectangleF(rect3.Left, rect3.Top, 件数_WIDTH, rect3.Height), sf);
                    e.Graphics.DrawString(String.Format("{0:###,###}", 総点数9割), font, Brushes.Black, rect3, sf);

                    // The 公費対象点数 and 患者負担額 totals have no count slot and fill their whole footer
                    // cells.
                    e.Graphics.DrawString(String.Format("{0:###,###}", 公費対象点数), font, Brushes.Black, GetFooterRect(項目Types.公費対象点数), sf);
                    e.Graphics.DrawString(String.Format("{0:###,###}", 患者負担額), font, Brushes.Black, GetFooterRect(項目Types.患者負担額), sf);
                }
            }
        }

        internal static void ShowDebugDialog()
        {
            // Opens a preview of a document built from null, which shows a single blank template
            // page at 100% zoom.
            new PrintPreviewDialog
            {
                Document = new 岐阜県地域公費Document(null),
                Width = 1200,
                Height = 950,
                StartPosition = FormStartPosition.Manual,
                Left = 53,
                Top = 40,
                PrintPreviewControl = { Zoom = 1.0 }
            }.ShowDialog();
        }
    }
}
