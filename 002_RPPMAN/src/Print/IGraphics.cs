/*
 * Abstracts the drawing surface used by printing code. It exposes transform, clipping, measuring,
 * filling and drawing members with the same signatures as System.Drawing.Graphics, so a
 * Graphics-backed implementation can forward each call directly.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RPPMAN.Print
{
    /// <summary>
    /// 描画先を表すインターフェイスです
    /// </summary>
    public interface IGraphics
    {
        void TranslateTransform(float dx, float dy);

        void ScaleTransform(float sx, float sy);

        void RotateTransform(float a);

        /// <summary>
        /// Mirrors Graphics.TransformPoints, which rewrites the pts array in place, converting it
        /// from srcSpace to destSpace coordinates.
        /// </summary>
        void TransformPoints(CoordinateSpace destSpace, CoordinateSpace srcSpace, PointF[] pts);

        void SetClip(RectangleF rect);

        void ResetTransform();

        SizeF MeasureString(string str, Font font);

        void FillRegion(Brush brush, Region region);

        void FillRectangle(Brush brush, float x, float y, float width, float height);

        void DrawString(string str, Font font, Brush brush, float x, float y);

        void DrawString(string str, Font font, Brush brush, float x, float y, StringFormat format);

        void DrawString(string str, Font font, Brush brush, RectangleF rect, StringFormat format);

        void DrawRectangle(Pen pen, Rectangle rect);

        void DrawRectangle(Pen pen, float left, float top, float width, float height);

        void DrawLine(Pen pen, float x1, float y1, float x2, float y2);

        void DrawLine(Pen pen, PointF p1, PointF p2);

        /// <summary>
        /// Mirrors Graphics.DrawImage: the srcRect portion of image, measured in srcUnit, is drawn
        /// scaled to fill destRect.
        /// </summary>
        void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit);

        /// <summary>
        /// 座標変換行列を取得および設定します
        /// </summary>
        Matrix Transform { get; set; }
    }
}
