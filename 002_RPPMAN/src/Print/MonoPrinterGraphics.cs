using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace RPPMAN.Print
{
    /// <summary>
    /// Printer graphics under Mono: libgdiplus draws text on a printer's PostScript surface 4/3 as
    /// large as on the screen, its position included, while lines, shapes and MeasureString are
    /// right. This draws each string at the origin of a transform moved to its position and scaled
    /// by 3/4, which cancels it; everything else is passed on.
    /// </summary>
    internal class MonoPrinterGraphics : IGraphics
    {
        private const float TEXT_SCALE = 0.75f;

        private readonly IGraphics g;

        internal MonoPrinterGraphics(IGraphics g)
        {
            this.g = g;
        }

        /// <summary>
        /// True when a page of this print goes to a printer (or its file) under Mono.
        /// </summary>
        internal static bool IsNeeded(PrintAction action)
        {
            return action != PrintAction.PrintToPreview && System.Type.GetType("Mono.Runtime") != null;
        }

        public Matrix Transform {
            get => g.Transform;
            set => g.Transform = value;
        }

        public void DrawString(string str, Font font, Brush brush, float x, float y) => DrawString(str, font, brush, new RectangleF(x, y, 0, 0), null);

        public void DrawString(string str, Font font, Brush brush, float x, float y, StringFormat format) => DrawString(str, font, brush, new RectangleF(x, y, 0, 0), format);

        /// <summary>
        /// An empty rectangle draws from its corner without clipping, as the point overloads do.
        /// </summary>
        public void DrawString(string str, Font font, Brush brush, RectangleF rect, StringFormat format)
        {
            using (Matrix m = g.Transform)
            {
                g.TranslateTransform(rect.X, rect.Y);
                g.ScaleTransform(TEXT_SCALE, TEXT_SCALE);
                if (rect.Width == 0 && rect.Height == 0)
                {
                    g.DrawString(str, font, brush, 0, 0, format);
                }
                else
                {
                    g.DrawString(str, font, brush, new RectangleF(0, 0, rect.Width / TEXT_SCALE, rect.Height / TEXT_SCALE), format);
                }
                g.Transform = m;
            }
        }

        public void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit) => g.DrawImage(image, destRect, srcRect, srcUnit);

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => g.DrawLine(pen, x1, y1, x2, y2);

        public void DrawLine(Pen pen, PointF p1, PointF p2) => g.DrawLine(pen, p1, p2);

        public void DrawRectangle(Pen pen, Rectangle rect) => g.DrawRectangle(pen, rect);

        public void DrawRectangle(Pen pen, float left, float top, float width, float height) => g.DrawRectangle(pen, left, top, width, height);

        public void FillRectangle(Brush brush, float x, float y, float width, float height) => g.FillRectangle(brush, x, y, width, height);

        public void FillRegion(Brush brush, Region region) => g.FillRegion(brush, region);

        public SizeF MeasureString(string str, Font font) => g.MeasureString(str, font);

        public void ResetTransform() => g.ResetTransform();

        public void RotateTransform(float a) => g.RotateTransform(a);

        public void ScaleTransform(float sx, float sy) => g.ScaleTransform(sx, sy);

        public void SetClip(RectangleF rect) => g.SetClip(rect);

        public void TransformPoints(CoordinateSpace destSpace, CoordinateSpace srcSpace, PointF[] pts) => g.TransformPoints(destSpace, srcSpace, pts);

        public void TranslateTransform(float dx, float dy) => g.TranslateTransform(dx, dy);
    }

    /// <summary>
    /// Page arguments whose Graphics is MonoPrinterGraphics, kept by ModifyBounds; HasMorePages is
    /// the wrapped arguments'.
    /// </summary>
    internal class MonoPrinterPageEventArgs : IPrintPageEventArgs
    {
        private readonly IPrintPageEventArgs e;

        internal MonoPrinterPageEventArgs(IPrintPageEventArgs e)
        {
            this.e = e;
            Graphics = new MonoPrinterGraphics(e.Graphics);
        }

        public IGraphics Graphics { get; }

        public Rectangle MarginBounds => e.MarginBounds;

        public bool HasMorePages { get => e.HasMorePages; set => e.HasMorePages = value; }

        public PageSettings PageSettings => e.PageSettings;

        public Rectangle PageBounds => e.PageBounds;

        public IPrintPageEventArgs ModifyBounds(Rectangle marginBounds, Rectangle pageBounds) => new MonoPrinterPageEventArgs(e.ModifyBounds(marginBounds, pageBounds));
    }
}
