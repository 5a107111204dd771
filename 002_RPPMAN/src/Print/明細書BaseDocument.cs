/*
 * Base class for statement forms whose content sits on a COLS by ROWS grid spread over a fixed
 * paper size. Subclasses supply the grid size and the print range. The base derives character and
 * line pitch from them and converts grid coordinates to page coordinates in Transform. Drawing is
 * queued as commands through AddCommand, so positions are computed when each page prints.
 * FitPageToPaper shrinks and shifts the print range to fit the printer's printable area, and
 * m_is_ocr switches both the pitch and the text baseline offset between two layouts.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;

namespace RPPMAN.Print
{
    public abstract class 明細書BaseDocument : RPPPrintDocument
    {
        internal const float PAPER_WIDTH = 827.75f;
        internal const float PAPER_HEIGHT = 1170.28f;
        /// <summary>
        /// Read by the pitch properties at print time, and by Locate at the moment a call is
        /// queued.
        /// </summary>
        protected bool m_is_ocr = false;
        protected abstract int COLS { get; }
        protected abstract int ROWS { get; }
        protected abstract RectangleF PrintRange { get; }
        /// <summary>
        /// Passes a null template to the base; subclasses draw through the grid helpers below.
        /// </summary>
        public 明細書BaseDocument()
            : base(null)
        {
        }

        protected override IndentUnits IndentUnit { get { return IndentUnits.DOTNET_FRAMEWORK; } }

        protected override float PAGE_WIDTH
        {
            get { return PAPER_WIDTH; }
        }

        /// <summary>
        /// Outside OCR mode the pitch is half a grid column, because Transform multiplies by 2:
        /// with COLS 80 it is 827.75/160 ≈ 5.17, so one column spans ≈ 10.35. In OCR mode the pitch
        /// is a full column, so each grid column maps to twice that width.
        /// </summary>
        internal override float CHAR_PITCH
        {
            get
            {
                if (m_is_ocr)
                    return PAPER_WIDTH / COLS;
                else
                    return PAPER_WIDTH / (COLS * 2);
            }
        }

        internal override float LINE_PITCH
        {
            get
            {
                return PAPER_HEIGHT / ROWS;
            }
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            // Forces portrait and zero margins so page coordinates start at the paper edge;
            // fitting to the real printable area is left to FitPageToPaper.
            e.PageSettings.Landscape = false;
            e.PageSettings.Margins = new Margins(0, 0, 0, 0);
        }

        protected override void FitPageToPaper(IPrintPageEventArgs e)
        {
            // The print range is converted to page units, then scaled down, never up, to leave a
            // 2-unit border inside the printable area. The smaller of the two factors is used, so
            // the aspect ratio holds. For a range 827.75 wide on an area 800 wide, the scale is
            // 796/827.75 ≈ 0.96.
            var marginBounds = e.PageSettings.PrintableArea;
            var pt1 = Transform(PrintRange.Left, PrintRange.Top);
            var pt2 = Transform(PrintRange.Right, PrintRange.Bottom);
            var docBounds = RectangleF.FromLTRB(pt1.X, pt1.Y, pt2.X, pt2.Y);
            float scale1 = 1;
            if (docBounds.Width > marginBounds.Width - 4)
                scale1 = (marginBounds.Width - 4) / docBounds.Width;
            float scale2 = 1;
            if (docBounds.Height > marginBounds.Height - 4)
                scale2 = (marginBounds.Height - 4) / docBounds.Height;
            var scale = Math.Min(scale1, scale2);
            // The origin moves only when a scaled edge falls outside the border; if both sides
            // overflow, the left or top check wins.
            float originX = 0f;
            if (docBounds.Left * scale < marginBounds.Left + 2)
                originX = marginBounds.Left + 2 - docBounds.Left * scale;
            else if (docBounds.Right * scale > marginBounds.Right - 2)
                originX = marginBounds.Right - 2 - docBounds.Right * scale;
            float originY = 0f;
            if (docBounds.Top * scale < marginBounds.Top + 2)
                originY = marginBounds.Top + 2 - docBounds.Top * scale;
            else if (docBounds.Bottom * scale > marginBounds.Bottom - 2)
                originY = marginBounds.Bottom - 2 - docBounds.Bottom * scale;
            // With the default prepend order, the scale applies to points first and the
            // translation second, matching how the origins were computed from edge × scale.
            e.Graphics.TranslateTransform(originX, originY);
            e.Graphics.ScaleTransform(scale, scale);
        }

        #region "座標変換メソッド"

        protected void DrawLine(float x1, float y1, float x2, float y2)
        {
            DrawLine(Pens.Black, x1, y1, x2, y2);
        }

        protected void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            // Transform runs inside the queued command, so the pitch reflects m_is_ocr and the
            // grid size at print time.
            this.AddCommand(e => e.Graphics.DrawLine(pen, Transform(x1, y1), Transform(x2, y2)));
        }

        protected void DrawRectangle(float x1, float y1, float x2, float y2)
        {
            DrawRectangle(Pens.Black, x1, y1, x2, y2);
        }

        protected void DrawRectangle(Pen pen, float x1, float y1, float x2, float y2)
        {
            this.AddCommand(e =>
            {
                var p1 = Transform(x1, y1);
                var p2 = Transform(x2, y2);
                // Width and height come from the transformed corners, so x1,y1 must be the
                // top-left corner or the size turns negative.
                e.Graphics.DrawRectangle(pen, p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
            });
        }

        protected PointF Transform(float x, float y)
        {
            return new PointF(x * CHAR_PITCH * 2, y * LINE_PITCH);
        }

        protected void PutText(float x, float y, string format, params object[] args)
        {
            PutText(x, y, Brushes.Black, format, args);
        }

        protected void PutText(float x, float y, Brush brush, string format, params object[] args)
        {
            // A null format returns before Locate, so the current position is not moved.
            if (format == null)
                return;
            Locate(x, y);
            DrawText(brush, format, args);
        }

        protected void PutText(float x, float y, float width, string format, params object[] args)
        {
            if (format == null)
                return;
            Locate(x, y);
            DrawText(width, format, args);
        }

        protected void PutText全角(float x, float y, string format, params object[] args)
        {
            if (format == null)
                return;
            Locate(x, y);
            // The formatted text is converted to full-width characters with locale 1041, then
            // passed as the argument to {0}, so any braces it holds are not read as format items.
            string text = Strings.StrConv(string.Format(format, args), VbStrConv.Wide, 1041);
            DrawText("{0}", text);
        }

        protected void PutText縦(float x, float y, string text)
        {
            Locate(x, y);
            DrawText縦(text);
        }

        private void Locate(float x, float y)
        {
            // The offsets are fixed when the call is queued, while the pitch and margin bounds are
            // read when the command runs. The stored position is relative to the margin bounds,
            // which DrawChar縦 adds back.
            var xoffset = -0.5f;
            var yoffset = 4.7f;
            if (m_is_ocr)
                yoffset = 3;
            this.AddCommand(e =>
            {
                m_current_pos = new PointF(
                    x * CHAR_PITCH * 2 - e.MarginBounds.Left + xoffset,
                    y * LINE_PITCH - e.MarginBounds.Top + yoffset);
            });
        }

        private void DrawText縦(string text)
        {
            foreach (char c in text)
            {
                DrawChar縦(c);
            }
        }

        private void DrawChar縦(char c)
        {
            // The font is captured when the character is queued, but m_font_倍率 and the position
            // are read when the command runs, so each character moves the position down by one
            // scaled line pitch.
            var font = m_current_font;
            this.AddCommand(e =>
            {
                string text = new String(c, 1); //1文字だけ格納した新しい文字列
                Matrix m = e.Graphics.Transform; //Graphicsオブジェクトの初期状態を記録

                //描画する文字列の左上の座標を変更
                e.Graphics.TranslateTransform(
                    e.MarginBounds.Left + m_current_pos.X,
                    e.MarginBounds.Top + m_current_pos.Y);
                //文字列を倍率に応じて拡大
                e.Graphics.ScaleTransform(m_font_倍率.Width, m_font_倍率.Height);
                e.Graphics.DrawString(text, font, Brushes.Black, 0, 0);
                e.Graphics.Transform = m; //Graphicsオブジェクトの状態を戻す

                m_current_pos.Y += LINE_PITCH * m_font_倍率.Height; //Y位置を新しくする
            });
        }
        #endregion

        protected void DrawGrid()
        {
            // Draws ROWS+1 horizontal and COLS+1 vertical cyan lines that outline every grid cell,
            // giving a layout guide in grid units.
            for (int row = 0; row <= ROWS; row++)
            {
                DrawLine(
                    Pens.Cyan,
                    0,
                    row,
                    COLS,
                    row);
            }
            for (int col = 0; col <= COLS; col++)
            {
                DrawLine(
                    Pens.Cyan,
                    col,
                    0,
                    col,
                    ROWS);
            }
        }
    }
}
