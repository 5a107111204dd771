using System.Drawing;
using System.Drawing.Drawing2D;

namespace RPPMAN.Print
{
    /// <summary>
    /// 描画先の拡張メソッドです
    /// </summary>
    public static class IGraphicsExtension
    {
        /// <summary>
        /// Draws the string at (x, y), narrowed horizontally to width when it is wider; its height
        /// is kept.
        /// </summary>
        public static void DrawStringInWidth(this IGraphics g, string s, Font font, Brush brush, float x, float y, float width)
        {
            if (string.IsNullOrEmpty(s))
            {
                return;
            }
            var size = g.MeasureString(s, font);
            if (size.Width <= width || width <= 0)
            {
                g.DrawString(s, font, brush, x, y);
                return;
            }
            using (Matrix m = g.Transform)
            {
                g.TranslateTransform(x, y);
                g.ScaleTransform(width / size.Width, 1);
                g.DrawString(s, font, brush, 0, 0);
                g.Transform = m;
            }
        }
    }
}
