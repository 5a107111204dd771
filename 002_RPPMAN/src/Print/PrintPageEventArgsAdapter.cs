/*
 * Wraps a PrintPageEventArgs as IPrintPageEventArgs, exposing its page geometry, settings and
 * HasMorePages flag, and drawing through a GraphicsAdapter over the same Graphics.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace RPPMAN.Print
{
    internal class PrintPageEventArgsAdapter : IPrintPageEventArgs
    {
        private readonly PrintPageEventArgs e;
        private readonly IGraphics g;

        internal PrintPageEventArgsAdapter(PrintPageEventArgs e)
        {
            this.e = e;
            // Built once here, so every read of Graphics returns the same adapter.
            g = new GraphicsAdapter(e.Graphics);
        }

        public IGraphics Graphics => g;
        public Rectangle MarginBounds => e.MarginBounds;

        public bool HasMorePages { get => e.HasMorePages; set => e.HasMorePages = value; }

        public PageSettings PageSettings => e.PageSettings;

        public Rectangle PageBounds => e.PageBounds;

        /// <summary>
        /// Builds fresh event args that share this Graphics and PageSettings but use the given
        /// bounds; HasMorePages set on the result is not copied back to this instance.
        /// </summary>
        public IPrintPageEventArgs ModifyBounds(Rectangle marginBounds, Rectangle pageBounds) => new PrintPageEventArgsAdapter(new PrintPageEventArgs(e.Graphics, marginBounds, pageBounds, e.PageSettings));
    }
}
