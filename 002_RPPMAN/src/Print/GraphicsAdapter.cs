/*
 * Wraps a System.Drawing Graphics behind the IGraphics interface so printing code can draw through
 * the interface instead of the concrete GDI+ object. Every member passes its arguments unchanged
 * to the same-named Graphics member and returns its result, with no state or logic of its own.
 * Calls to RotateTransform, ScaleTransform, TranslateTransform or the Transform setter persist on
 * the wrapped Graphics and affect every later draw call until ResetTransform is called.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RPPMAN.Print
{
    internal class GraphicsAdapter : IGraphics
    {
        /// <summary>
        /// The wrapped drawing surface; the adapter never disposes it, so its lifetime stays with
        /// whoever supplied it.
        /// </summary>
        private readonly Graphics g;

        internal GraphicsAdapter(Graphics g)
        {
            this.g = g;
        }

        public Matrix Transform {
            get => g.Transform;
            set => g.Transform = value;
        }

        /// <summary>
        /// srcRect is read in srcUnit, while destRect is placed in page units through the active
        /// transform.
        /// </summary>
        public void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit) => g.DrawImage(image, destRect, srcRect, srcUnit);

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => g.DrawLine(pen, x1, y1, x2, y2);

        public void DrawLine(Pen pen, PointF p1, PointF p2) => g.DrawLine(pen, p1, p2);

        public void DrawRectangle(Pen pen, Rectangle rect) => g.DrawRectangle(pen, rect);

        public void DrawRectangle(Pen pen, float left, float top, float width, float height) => g.DrawRectangle(pen, left, top, width, height);

        public void DrawString(string str, Font font, Brush brush, float x, float y) => g.DrawString(str, font, brush, x, y);

        public void DrawString(string str, Font font, Brush brush, float x, float y, StringFormat format) => g.DrawString(str, font, brush, x, y, format);

        public void DrawString(string str, Font font, Brush brush, RectangleF rect, StringFormat format) => g.DrawString(str, font, brush, rect, format);

        public void FillRectangle(Brush brush, float x, float y, float width, float height) => g.FillRectangle(brush, x, y, width, height);

        public void FillRegion(Brush brush, Region region) => g.FillRegion(brush, region);

        public SizeF MeasureString(string str, Font font) => g.MeasureString(str, font);

        public void ResetTransform() => g.ResetTransform();

        public void RotateTransform(float a) => g.RotateTransform(a);

        public void ScaleTransform(float sx, float sy) => g.ScaleTransform(sx, sy);

        public void SetClip(RectangleF rect) => g.SetClip(rect);

        /// <summary>
        /// Converts the points in place using the current transform, so the caller's array is
        /// overwritten rather than a new array returned.
        /// </summary>
        public void TransformPoints(CoordinateSpace destSpace, CoordinateSpace srcSpace, PointF[] pts) => g.TransformPoints(destSpace, srcSpace, pts);

        public void TranslateTransform(float dx, float dy) => g.TranslateTransform(dx, dy);
    }
}
