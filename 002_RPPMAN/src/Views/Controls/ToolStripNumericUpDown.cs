using System;
using System.Windows.Forms;

namespace RPPMAN.Views.Controls
{
    /// <summary>
    /// StatusStrip等に配置できる数値選択コントロール。
    /// 方法は、以下が参考になった。
    /// http://social.msdn.microsoft.com/forums/vstudio/ja-JP/abb07310-eac5-40a7-8deb-3929eeed1180/statusstrip
    /// </summary>
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown()
            : base(new NumericUpDown())
        {
        }

        public NumericUpDown NumericUpDown
        {
            get
            {
                return this.Control as NumericUpDown;
            }
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException when the value is outside Minimum to
        /// Maximum.
        /// </summary>
        public decimal Value
        {
            get { return this.NumericUpDown.Value; }
            set { this.NumericUpDown.Value = value; }
        }

        /// <summary>
        /// Subscribe and unsubscribe must stay paired, or the handler stays attached after the
        /// control is replaced.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            // Call the base so the base events are connected.
            base.OnSubscribeControlEvents(control);

            // Cast the control to a NumericUpDown control.
            NumericUpDown valueBox = (NumericUpDown)control;

            // Add the event.
            valueBox.ValueChanged += Control_ValueChanged;
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            // Call the base method so the basic events are unsubscribed.
            base.OnUnsubscribeControlEvents(control);

            // Cast the control to a NumericUpDown control.
            NumericUpDown valueBox = (NumericUpDown)control;

            // Remove the event.
            valueBox.ValueChanged -= Control_ValueChanged;
        }

        public event EventHandler ValueChanged;
        /// <summary>
        /// Raises the event again with this host as sender, so listeners on the ToolStrip item do
        /// not need the inner control.
        /// </summary>
        private void Control_ValueChanged(object sender, EventArgs e)
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }
    }
}
