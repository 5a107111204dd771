using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Reflection;
using System.Text;

namespace RPPMAN.Print
{
    /// <summary>
    /// 印刷文書の基底クラスです。
    /// Printing runs in two passes. OnBeginPrint walks the PRINT template rows through CalcCommand;
    /// a row's text is printed with its %NAME variables replaced by the actions of
    /// m_variable_table, and every Draw, Set and NewLine call of that pass only records a command.
    /// Each page then runs the recorded commands from where the previous page stopped until one
    /// sets HasMorePages: NewPage, a line feed past the bottom margin, ReserveLines, or a command a
    /// document adds itself.
    /// </summary>
    public abstract class RPPPrintDocument : PrintDocument
    {
        /// <summary>
        /// Unit of the indents (SPACE_SIZE of a template row, SetIndent): DOTNET_FRAMEWORK counts page
        /// units (1/100 inch), DOS_PCPR_PRINTER the 1/180 inch of the PC-PR printers the DOS
        /// templates were written for, so 180 is one inch in both.
        /// </summary>
        public enum IndentUnits
        {
            DOTNET_FRAMEWORK,
            DOS_PCPR_PRINTER,
        }

        /// <summary>
        /// SPACE_SIZE values that make a template row a command: 8888 starts a new page, 9999 feeds
        /// the paper by FONT_SIZE indent units. Such rows print nothing.
        /// </summary>
        internal const int NEW_PAGE_ROW = 8888;
        internal const int FEED_ROW = 9999;

        /// <summary>
        /// Text widths are counted as on the Japanese printers: a character takes as many pitches as
        /// it has bytes in Shift_JIS, so a full-width character takes two.
        /// </summary>
        private static readonly Encoding s_sjis = Encoding.GetEncoding(932);

        protected readonly ReceptDataSet.PRINTRow[] m_template;

        /// <summary>
        /// Variable name (the four letters after %) to the action that draws its value.
        /// </summary>
        protected readonly Dictionary<string, Action> m_variable_table = new Dictionary<string, Action>();

        private readonly List<Action<IPrintPageEventArgs>> m_commands = new List<Action<IPrintPageEventArgs>>();
        private readonly List<IDisposable> m_images = new List<IDisposable>();
        private int m_command_index;
        private bool m_is_calculating;
        private PrintAction m_print_action;

        /// <summary>
        /// Position of the next drawing, measured from the top-left of the margin bounds. Commands
        /// read and move it while the page is printed; X = 0 is the start of the line.
        /// </summary>
        protected PointF m_current_pos;

        /// <summary>
        /// Font and scale in effect: set at once while the commands are made, and again by the
        /// recorded commands while the pages are printed.
        /// </summary>
        protected Font m_current_font;
        protected SizeF m_font_倍率 = new SizeF(1f, 1f);

        /// <summary>
        /// Indent of the template row (its SPACE_SIZE) and the indent SetIndent adds to it, in
        /// IndentUnit units.
        /// </summary>
        protected int m_base_indent;
        protected int m_indent;

        /// <summary>
        /// Font and scale set before printing (in a constructor), with which every print starts.
        /// </summary>
        private Font m_initial_font;
        private SizeF m_initial_倍率 = new SizeF(1f, 1f);

        /// <summary>
        /// Set by BackSpace so that the next text starts left of the indent.
        /// </summary>
        private bool m_is_backspaced;

        /// <summary>
        /// A null template prints the FILE variable alone.
        /// </summary>
        protected RPPPrintDocument(ReceptDataSet.PRINTRow[] template)
        {
            m_template = template;
            BaseFont = new Font("ＭＳ ゴシック", 11f);
            m_current_font = BaseFont;
            m_initial_font = BaseFont;
        }

        #region プロパティ
        /// <summary>
        /// Width of the drawn area in page units; a narrower margin area shrinks the page to fit.
        /// </summary>
        protected abstract float PAGE_WIDTH { get; }

        protected abstract IndentUnits IndentUnit { get; }

        /// <summary>
        /// The template font; a template FONT_SIZE is a size relative to it (22 is twice as large).
        /// </summary>
        protected Font BaseFont { get; }

        /// <summary>
        /// Width of a half-width character of BaseFont, in page units.
        /// </summary>
        internal virtual float CHAR_PITCH
        {
            get { return BaseFont.SizeInPoints * 100f / 72f / 2f; }
        }

        /// <summary>
        /// Line feed at scale 1: one sixth of an inch, as on the line printers.
        /// </summary>
        internal virtual float LINE_PITCH
        {
            get { return 100f / 6f; }
        }

        /// <summary>
        /// Pages printed by the last print or preview.
        /// </summary>
        public int PageCount { get; private set; }
        #endregion

        #region 印刷処理
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            OnBeginPrint(new PrintEventArgsAdapter(e));
        }

        /// <summary>
        /// Makes the commands of the whole document; a document that cancels still gets them.
        /// </summary>
        public virtual void OnBeginPrint(IPrintEventArgs e)
        {
            m_print_action = e.PrintAction;
            PageCount = 0;
            CalcCommands();
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            IPrintPageEventArgs args = new PrintPageEventArgsAdapter(e);
            if (MonoPrinterGraphics.IsNeeded(m_print_action))
            {
                args = new MonoPrinterPageEventArgs(args);
            }
            OnPrintPage(args);
        }

        /// <summary>
        /// Fits the page to the paper, then gives PrintPageBody the margin and page bounds in the
        /// coordinates the fitted page is drawn in, so that its bottom is the paper's.
        /// </summary>
        internal void OnPrintPage(IPrintPageEventArgs e)
        {
            BeforePrintPageBody(m_print_action, e);
            using (var before = e.Graphics.Transform)
            {
                FitPageToPaper(e);
                var args = ToDrawingBounds(e, before);
                PrintPageBody(args);
                e.HasMorePages = args.HasMorePages;
            }
            PageCount++;
        }

        /// <summary>
        /// Printer graphics of Windows start at the printable area, preview graphics at the
        /// paper's corner; this moves a printer's origin back to the corner, so that the page
        /// bounds mean the same in both. Mono's printer graphics (CUPS) already start at the
        /// corner, but Mono leaves PrintableArea empty: the whole paper is taken as printable then
        /// (given, as Windows gives it, for the paper upright).
        /// </summary>
        internal static void BeforePrintPageBody(PrintAction action, IPrintPageEventArgs e)
        {
            var settings = e.PageSettings;
            if (settings != null && settings.PrintableArea.IsEmpty)
            {
                var printable_area = typeof(PageSettings).GetField("printableArea", BindingFlags.Instance | BindingFlags.NonPublic);
                printable_area?.SetValue(settings, new RectangleF(0, 0, settings.PaperSize.Width, settings.PaperSize.Height));
            }
            if (action == PrintAction.PrintToPrinter && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
            }
        }

        /// <summary>
        /// Shrinks a page wider than the margin bounds about their top-left corner; it never
        /// enlarges.
        /// </summary>
        protected virtual void FitPageToPaper(IPrintPageEventArgs e)
        {
            var bounds = e.MarginBounds;
            if (PAGE_WIDTH <= bounds.Width)
            {
                return;
            }
            float scale = bounds.Width / PAGE_WIDTH;
            // Translate before scale: the margin corner stays where it is.
            e.Graphics.TranslateTransform(bounds.Left * (1 - scale), bounds.Top * (1 - scale));
            e.Graphics.ScaleTransform(scale, scale);
        }

        private static IPrintPageEventArgs ToDrawingBounds(IPrintPageEventArgs e, Matrix before)
        {
            using (var after = e.Graphics.Transform)
            {
                after.Invert();
                var m = e.MarginBounds;
                var p = e.PageBounds;
                var pts = new[] { new PointF(m.Left, m.Top), new PointF(m.Right, m.Bottom), new PointF(p.Left, p.Top), new PointF(p.Right, p.Bottom) };
                before.TransformPoints(pts);
                after.TransformPoints(pts);
                return e.ModifyBounds(
                    Rectangle.Round(RectangleF.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y)),
                    Rectangle.Round(RectangleF.FromLTRB(pts[2].X, pts[2].Y, pts[3].X, pts[3].Y)));
            }
        }

        /// <summary>
        /// Runs the commands of one page. A page break asked for by the last command is dropped,
        /// since it would only add an empty page.
        /// </summary>
        protected virtual void PrintPageBody(IPrintPageEventArgs e)
        {
            m_current_pos = PointF.Empty;
            e.HasMorePages = false;
            while (m_command_index < m_commands.Count)
            {
                m_commands[m_command_index++](e);
                if (e.HasMorePages)
                {
                    break;
                }
            }
            if (m_command_index >= m_commands.Count)
            {
                e.HasMorePages = false;
            }
        }

        private void CalcCommands()
        {
            m_commands.Clear();
            m_command_index = 0;
            m_current_font = m_initial_font;
            m_font_倍率 = m_initial_倍率;
            m_base_indent = 0;
            m_indent = 0;
            var font = m_initial_font;
            var 倍率 = m_initial_倍率;
            m_is_calculating = true;
            try
            {
                AddCommand(e =>
                {
                    m_current_font = font;
                    m_font_倍率 = 倍率;
                    m_is_backspaced = false;
                });
                if (m_template == null)
                {
                    Action file;
                    if (m_variable_table.TryGetValue("FILE", out file))
                    {
                        file();
                    }
                    return;
                }
                foreach (var row in m_template)
                {
                    CalcCommand(row);
                }
            }
            finally
            {
                m_is_calculating = false;
            }
        }

        /// <summary>
        /// One template row: its text at its indent and font size, followed by a line feed.
        /// </summary>
        protected virtual void CalcCommand(ReceptDataSet.PRINTRow row)
        {
            switch (row.SPACE_SIZE)
            {
            case NEW_PAGE_ROW:
                NewPage();
                return;
            case FEED_ROW:
                float feed = GetRealIndentSize(row.FONT_SIZE);
                AddCommand(e =>
                {
                    m_current_pos.X = 0;
                    m_current_pos.Y += feed;
                });
                return;
            }
            m_base_indent = row.SPACE_SIZE;
            m_indent = 0;
            SetFont倍率(row.FONT_SIZE);
            DrawSetting(row.PRINT_SETTING);
            NewLine();
        }

        /// <summary>
        /// A % followed by the four letters of a variable in m_variable_table is replaced by what
        /// the variable draws; any other text, an unknown %NAME included, is printed as it is.
        /// </summary>
        private void DrawSetting(string text)
        {
            int start = 0;
            for (int i = 0; i + 4 < text.Length; i++)
            {
                Action action;
                if (text[i] != '%' || !m_variable_table.TryGetValue(text.Substring(i + 1, 4), out action))
                {
                    continue;
                }
                if (i > start)
                {
                    DrawText("{0}", text.Substring(start, i - start));
                }
                action();
                start = i + 5;
                i += 4;
            }
            if (start < text.Length)
            {
                DrawText("{0}", text.Substring(start));
            }
        }

        protected void AddCommand(Action<IPrintPageEventArgs> command)
        {
            m_commands.Add(command);
        }
        #endregion

        #region 描画コマンド
        protected float GetRealIndentSize(int indent)
        {
            switch (IndentUnit)
            {
            case IndentUnits.DOS_PCPR_PRINTER:
                return indent * 100f / 180f;
            default:
                return indent;
            }
        }

        protected void SetIndent(int indent)
        {
            m_indent = indent;
        }

        protected void SetFont(Font font)
        {
            m_current_font = font;
            if (m_is_calculating)
            {
                AddCommand(e => m_current_font = font);
            }
            else
            {
                m_initial_font = font;
            }
        }

        protected Font GetFont()
        {
            return m_current_font;
        }

        /// <summary>
        /// A font size relative to BaseFont: 22 prints twice as wide and high as 11.
        /// </summary>
        protected void SetFont倍率(float size)
        {
            SetFont倍率(size / BaseFont.SizeInPoints, size / BaseFont.SizeInPoints);
        }

        protected void SetFont倍率(float width, float height)
        {
            var 倍率 = new SizeF(width, height);
            m_font_倍率 = 倍率;
            if (m_is_calculating)
            {
                AddCommand(e => m_font_倍率 = 倍率);
            }
            else
            {
                m_initial_倍率 = 倍率;
            }
        }

        /// <summary>
        /// Formats with Util.DisplayWidthFormatter ("{0:-20}" pads to 20 half-width columns); with
        /// no arguments the text is printed as it is. Text at the start of a line starts at the
        /// indent, and each text follows the previous one.
        /// </summary>
        protected void DrawText(string format, params object[] args)
        {
            AddText(Brushes.Black, null, Format(format, args));
        }

        protected void DrawText(Brush brush, string format, params object[] args)
        {
            AddText(brush, null, Format(format, args));
        }

        /// <summary>
        /// Fits the text into width half-width characters, narrowing it when it is wider, and
        /// moves on by that width.
        /// </summary>
        protected void DrawText(float width, string format, params object[] args)
        {
            AddText(Brushes.Black, width * CHAR_PITCH, Format(format, args));
        }

        /// <summary>
        /// As DrawText(float, …), with the width in indent units, as the indents are given.
        /// </summary>
        protected void DrawText(int width, string format, params object[] args)
        {
            AddText(Brushes.Black, GetRealIndentSize(width), Format(format, args));
        }

        protected void DrawTextLine(string format, params object[] args)
        {
            DrawText(format, args);
            NewLine();
        }

        private static string Format(string format, object[] args)
        {
            if (format == null)
            {
                return "";
            }
            if (args == null || args.Length == 0)
            {
                return format;
            }
            return string.Format(Util.DisplayWidthFormatter, format, args);
        }

        private void AddText(Brush brush, float? width, string text)
        {
            float indent = GetRealIndentSize(m_base_indent + m_indent);
            float advance = width ?? s_sjis.GetByteCount(text) * CHAR_PITCH;
            AddCommand(e =>
            {
                MoveToIndent(indent);
                DrawScaled(e, text, brush, m_current_pos.X, width);
                m_current_pos.X += advance * m_font_倍率.Width;
            });
        }

        /// <summary>
        /// Text left of the indent starts at the indent, unless a BackSpace put it there.
        /// </summary>
        private void MoveToIndent(float indent)
        {
            if (!m_is_backspaced && m_current_pos.X < indent)
            {
                m_current_pos.X = indent;
            }
            m_is_backspaced = false;
        }

        private void DrawScaled(IPrintPageEventArgs e, string text, Brush brush, float x, float? width)
        {
            var g = e.Graphics;
            using (Matrix m = g.Transform)
            {
                g.TranslateTransform(e.MarginBounds.Left + x, e.MarginBounds.Top + m_current_pos.Y);
                g.ScaleTransform(m_font_倍率.Width, m_font_倍率.Height);
                if (width.HasValue)
                {
                    g.DrawStringInWidth(text, m_current_font, brush, 0, 0, width.Value);
                }
                else
                {
                    g.DrawString(text, m_current_font, brush, 0, 0);
                }
                g.Transform = m;
            }
        }

        protected void NewLine()
        {
            LineFeed();
        }

        /// <summary>
        /// Moves to the start of the next line, one LINE_PITCH times the height scale down, and ends
        /// the page when a line of that height would pass the bottom margin.
        /// </summary>
        protected virtual void LineFeed()
        {
            AddCommand(e =>
            {
                float pitch = LINE_PITCH * m_font_倍率.Height;
                m_current_pos.X = 0;
                m_current_pos.Y += pitch;
                if (e.MarginBounds.Top + m_current_pos.Y + pitch > e.MarginBounds.Bottom)
                {
                    e.HasMorePages = true;
                }
            });
        }

        /// <summary>
        /// Back to the start of the line, without a line feed.
        /// </summary>
        protected void CarriageReturn()
        {
            AddCommand(e => m_current_pos.X = 0);
        }

        /// <summary>
        /// Moves one half-width character to the left; from the start of a line, to the left of
        /// the indent.
        /// </summary>
        protected void BackSpace()
        {
            float indent = GetRealIndentSize(m_base_indent + m_indent);
            float pitch = CHAR_PITCH;
            AddCommand(e =>
            {
                if (!m_is_backspaced && m_current_pos.X < indent)
                {
                    m_current_pos.X = indent;
                }
                m_current_pos.X -= pitch;
                m_is_backspaced = true;
            });
        }

        protected void NewPage()
        {
            AddCommand(e => e.HasMorePages = true);
        }

        /// <summary>
        /// Starts a new page first when the next lines would not fit on this one (unless this one
        /// is still empty).
        /// </summary>
        protected void ReserveLines(int lines)
        {
            AddCommand(e =>
            {
                if (m_current_pos.Y > 0 &&
                    e.MarginBounds.Top + m_current_pos.Y + LINE_PITCH * m_font_倍率.Height * lines > e.MarginBounds.Bottom)
                {
                    e.HasMorePages = true;
                }
            });
        }

        /// <summary>
        /// A line from the indent to the right of the page, across the middle of a line of its own.
        /// </summary>
        protected void DrawHorizontalRule()
        {
            float indent = GetRealIndentSize(m_base_indent + m_indent);
            AddCommand(e =>
            {
                float y = e.MarginBounds.Top + m_current_pos.Y + LINE_PITCH * m_font_倍率.Height / 2;
                e.Graphics.DrawLine(Pens.Black, e.MarginBounds.Left + indent, y, GetRight(e), y);
            });
            NewLine();
        }

        /// <summary>
        /// Rows of cells, a line each, the cells of a row sharing the width from the indent to the
        /// right of the page, each framed.
        /// </summary>
        protected void DrawTable(string[][] rows)
        {
            float indent = GetRealIndentSize(m_base_indent + m_indent);
            foreach (var row in rows)
            {
                var cells = row;
                AddCommand(e =>
                {
                    float left = e.MarginBounds.Left + indent;
                    float cell_width = (GetRight(e) - left) / cells.Length;
                    float height = LINE_PITCH * m_font_倍率.Height;
                    for (int i = 0; i < cells.Length; i++)
                    {
                        float x = indent + cell_width * i;
                        e.Graphics.DrawRectangle(Pens.Black, e.MarginBounds.Left + x, e.MarginBounds.Top + m_current_pos.Y, cell_width, height);
                        DrawScaled(e, cells[i], Brushes.Black, x + CHAR_PITCH, (cell_width - CHAR_PITCH * 2) / m_font_倍率.Width);
                    }
                });
                NewLine();
            }
        }

        /// <summary>
        /// Draws the image in the margin left of the indent, as wide as that space, centred
        /// yOffset below the current line. The document disposes the image.
        /// </summary>
        protected void DrawImageLeftSide(Image image, float yOffset)
        {
            m_images.Add(image);
            float indent = GetRealIndentSize(m_base_indent + m_indent);
            AddCommand(e =>
            {
                float height = indent * image.Height / image.Width;
                float centre = e.MarginBounds.Top + m_current_pos.Y + yOffset;
                e.Graphics.DrawImage(image,
                    new RectangleF(e.MarginBounds.Left, centre - height / 2, indent, height),
                    new RectangleF(0, 0, image.Width, image.Height),
                    GraphicsUnit.Pixel);
            });
        }

        private float GetRight(IPrintPageEventArgs e)
        {
            return Math.Min(e.MarginBounds.Left + PAGE_WIDTH, e.MarginBounds.Right);
        }
        #endregion

        #region UpdateTemplate
        /// <summary>
        /// Writes a template as the PRINT rows of reportType, under the format name reportType + "1",
        /// when that type has no rows yet; rows the user has edited are kept. Each line of template
        /// is "indent|font size|text", as the print settings screen shows them.
        /// </summary>
        internal static void UpdateTemplate(OleDbConnection conn, string reportType, string template)
        {
            using (var count = new OleDbCommand("SELECT COUNT(*) FROM PRINT WHERE REPORT_TYPE = @REPORT_TYPE", conn))
            {
                count.Parameters.AddWithValue("@REPORT_TYPE", reportType);
                if (Convert.ToInt32(count.ExecuteScalar()) > 0)
                {
                    return;
                }
            }
            int print_id = 1;
            foreach (var line in template.Split('\n'))
            {
                var splits = line.Trim().Split(new[] { '|' }, 3);
                if (splits.Length != 3)
                {
                    continue;
                }
                using (var insert = new OleDbCommand("INSERT INTO PRINT(REPORT_TYPE,PRINT_ID,SPACE_SIZE,FONT_SIZE,PRINT_SETTING,PRINT_DATA) VALUES(@REPORT_TYPE,@PRINT_ID,@SPACE_SIZE,@FONT_SIZE,@PRINT_SETTING,@PRINT_DATA)", conn))
                {
                    insert.Parameters.AddWithValue("@REPORT_TYPE", reportType);
                    insert.Parameters.AddWithValue("@PRINT_ID", (double)print_id);
                    insert.Parameters.AddWithValue("@SPACE_SIZE", int.Parse(splits[0]));
                    insert.Parameters.AddWithValue("@FONT_SIZE", int.Parse(splits[1]));
                    insert.Parameters.AddWithValue("@PRINT_SETTING", splits[2]);
                    insert.Parameters.AddWithValue("@PRINT_DATA", reportType + "1");
                    insert.ExecuteNonQuery();
                }
                print_id++;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var image in m_images)
                {
                    image.Dispose();
                }
                m_images.Clear();
                BaseFont.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
