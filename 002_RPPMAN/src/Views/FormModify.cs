/*
 * Provides two WinForms helpers: an extension that sets a SplitContainer's splitter position, and
 * UIStyle, which restyles a whole control tree. The extension checks the splittable extent, clamps
 * negative input to zero and swallows the setter's range errors, so callers never see an
 * exception. UIStyle walks the control passed to its constructor and every descendant present at
 * that moment, attaching handlers by control type. These handlers tint focused leaf controls and
 * grid headers, swap grid selection colors by focus, write grid data errors into cell error text,
 * keep the current row away from the viewport edges, and draw GroupBox frames. Dispose walks the
 * tree again from the stored root to detach handlers.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace RPPMAN.Views
{
    public static class SplitContainerExtension
    {
        /// <summary>
        /// SplitContainer の分割位置をフォームのサイズに応じて安全に設定する拡張メソッド
        /// </summary>
        public static void SetSplitterDistance(this SplitContainer self, int distance)
        {
            // 分割可能な幅・高さを取得
            var availableSize = 0;
            // A Horizontal splitter stacks the panels top and bottom, so height is the splittable
            // extent; for Vertical it is width.
            switch (self.Orientation)
            {
                case System.Windows.Forms.Orientation.Horizontal:
                    availableSize = self.Height;
                    break;
                case System.Windows.Forms.Orientation.Vertical:
                    availableSize = self.Width;
                    break;
            }

            // 分割可能なサイズが最小サイズに満たなかったらスルー
            if (availableSize < (self.Panel1MinSize + self.SplitterWidth))
            {
                // Example: with Height 20, Panel1MinSize 25 and SplitterWidth 4, 20 is less than
                // 29, so nothing is set and the current distance stays.
                return;
            }

            // 負の数が渡された時は 0 に補正
            if (distance < 0)
            {
                // Only the lower bound is corrected here; a value too large is left for the setter
                // to reject.
                distance = 0;
            }

            // An out-of-range value makes the setter throw, and both exception types are ignored,
            // so a rejected distance leaves the splitter where it was.
            try
            {
                // 設定を反映
                self.SplitterDistance = distance;
            }
            catch (System.ArgumentOutOfRangeException) { /* 無視 */ }
            catch (System.InvalidOperationException) { /* 無視 */ }
        }
    }

    /// <summary>
    /// コントロールの見た目と操作性を拡張する
    /// </summary>
    class UIStyle : System.IDisposable
    {
        /// <summary>
        /// Kept so Dispose can start the detaching walk from the same root the constructor
        /// extended.
        /// </summary>
        private readonly Control m_control; // for remove
        /// <summary>
        /// Shared by the enter handler for leaf controls and for grid header cells; the static
        /// field lets other code reuse the same color.
        /// </summary>
        internal static readonly System.Drawing.Color FocusColor = System.Drawing.Color.FromArgb(255, 230, 192);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="control">拡張するコントロール</param>
        internal UIStyle(Control control)
        {
            m_control = control;
            // Runs once, so controls added to the tree after construction get no styling or
            // handlers.
            Extend(control);
        }

        /// <summary>
        /// control を拡張する。
        /// </summary>
        /// <param name="control">コントロール</param>
        private void Extend(Control control)
        {
            if (control is DataGridView g)
            {
                g.GridColor = System.Drawing.SystemColors.Control;
                // StandardTab makes Tab leave the grid instead of moving between cells.
                g.StandardTab = true;
                // Header visual styles are turned off so the header BackColor set on enter and
                // leave actually shows.
                g.EnableHeadersVisualStyles = false;
                g.RowPrePaint += DataGridView_RowPrePaint;
                g.KeyDown += DataGridView_KeyDown;
                g.DataError += DataGridView_DataError;
                g.CurrentCellChanged += DataGridView_CurrentCellChanged;
                // The getter is read only for its effect; the value is discarded.
                var _ = g.TopLeftHeaderCell; // Call get property
            }

            // Containers and ElementHost are skipped because Enter also fires on them when a child
            // gets focus, and they would be painted as well. ElementHost is told by name, so the WPF
            // interop type need not load where there is no WPF (Mono).
            if (!(control is ScrollableControl) && control.GetType().FullName != "System.Windows.Forms.Integration.ElementHost")
            {
                control.Enter += Control_Enter;
                control.Leave += Control_Leave;
            }

            if (control is TextBoxBase t)
            {
                // Keeps TabStop in step with ReadOnly, so read-only text boxes drop out of tab
                // order.
                t.ReadOnlyChanged += TextBoxBase_ReadOnlyChanged;
            }

            if (control is GroupBox b)
            {
                b.Paint += Groupbox_Paint;
            }

            foreach (Control c in control.Controls)
            {
                // Depth-first recursion reaches nested children at any level.
                Extend(c);
            }
        }

        /// <summary>
        /// control を拡張したイベントを削除する。
        /// </summary>
        /// <param name="control">コントロール</param>
        private void RemoveExtend(Control control)
        {
            if (control is DataGridView g)
            {
                g.RowPrePaint -= DataGridView_RowPrePaint;
                g.KeyDown -= DataGridView_KeyDown;
                g.DataError -= DataGridView_DataError;
            }

            if (!(control is ScrollableControl))
            {
                control.Enter -= Control_Enter;
                control.Leave -= Control_Leave;
            }

            if (control is GroupBox b)
            {
                b.Paint -= Groupbox_Paint;
            }

            foreach (Control c in control.Controls)
            {
                RemoveExtend(c);
            }
        }

        /// <summary>
        /// Example: setting ReadOnly to true makes TabStop false.
        /// </summary>
        private void TextBoxBase_ReadOnlyChanged(object sender, System.EventArgs e)
        {
            (sender as TextBoxBase).TabStop = !(sender as TextBoxBase).ReadOnly;
        }

        /// <summary>
        /// コントロールのリーブ時のスタイルを設定する。
        /// </summary>
        private void Control_Leave(object sender, System.EventArgs e)
        {
            Control c = sender as Control;
            // Only controls without children are tinted, so a control holding children keeps its
            // color while one of them has focus.
            if (c.Controls.Count == 0)
            {
                // Color.Empty drops the explicit color so the control falls back to its inherited
                // background.
                c.BackColor = System.Drawing.Color.Empty;
                // A standard button needs UseVisualStyleBackColor back on to regain its themed
                // look after BackColor was assigned.
                if (c is ButtonBase b && b.FlatStyle == FlatStyle.Standard)
                {
                    b.BackColor = System.Drawing.SystemColors.Control;
                    b.UseVisualStyleBackColor = true;
                }
            }
            if (c is DataGridView d)
            {
                // Undoes the header tint from Control_Enter for every column.
                foreach (DataGridViewColumn i in d.Columns)
                {
                    i.HeaderCell.Style.BackColor = System.Drawing.SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// コントロールのエンター時のスタイルを設定する。
        /// </summary>
        private void Control_Enter(object sender, System.EventArgs e)
        {
            Control c = sender as Control;
            if (c.Controls.Count == 0)
            {
                c.BackColor = FocusColor;
            }
            if (c is DataGridView d)
            {
                foreach (DataGridViewColumn i in d.Columns)
                {
                    i.HeaderCell.Style.BackColor = FocusColor;
                }
            }
        }

        /// <summary>
        /// DataGridView のエラーイベント時
        /// </summary>
        private void DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            // A negative index, such as RowIndex -1, or one past the end names no cell that could
            // carry the message, so the exception is rethrown.
            if (e.ColumnIndex < 0 || e.ColumnIndex >= d.Columns.Count || e.RowIndex < 0 || e.RowIndex >= d.Rows.Count)
            {
                throw e.Exception; // エラー特定不可
            }
            // The message goes into the cell's error text instead of the default error dialog.
            d[e.ColumnIndex, e.RowIndex].ErrorText = e.Exception.Message; // エラーアイコンのツールチップ表示
        }

        /// <summary>
        /// 行の描画前にフォーカス枠を消し、選択色を設定する
        /// </summary>
        private void DataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            // Clears the focus-rectangle bit from every row's paint parts, so no dotted cell frame
            // is drawn.
            e.PaintParts &= ~DataGridViewPaintParts.Focus;

            // Runs before each row paints, so the selection colors follow focus: highlight colors
            // while focused, plain control colors otherwise.
            if (d.Focused == true)
            {
                d.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
                d.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;

            }
            else
            {
                d.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
                d.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// DataGridView のキー押下時
        /// </summary>
        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {

            // Only full-row-select grids remap keys, since there Left and Right have no cell to
            // move to.
            if ((sender as DataGridView).SelectionMode != DataGridViewSelectionMode.FullRowSelect)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Left:
                    // SendKeys delivers Page Up to the focused control, so Left pages up and Right
                    // pages down.
                    SendKeys.Send("{PGUP}");
                    break;
                case Keys.Right:
                    SendKeys.Send("{PGDN}");
                    break;
            }
        }

        /// <summary>
        /// Keeps at least five rows above and seven below the current row by moving the first
        /// displayed row.
        /// </summary>
        private void DataGridView_CurrentCellChanged(object sender, System.EventArgs e)
        {
            var grid = sender as DataGridView;
            if (grid == null || grid.CurrentRow == null || grid.RowCount == 0)
            {
                return;
            }

            // With fewer than 15 fully shown rows no margin is kept and the grid scrolls as usual.
            if (grid.DisplayedRowCount(true) < 15) { return; } // 選択行丸見えなら移動不要

            var firstRowIndex = grid.FirstDisplayedScrollingRowIndex;
            // Example: 20 rows shown from row 10 with current row 25; 25 is past 10 + 20 - 7 = 23,
            // so the first row becomes 25 - 20 + 7 = 12.
            if (grid.CurrentRow.Index > (grid.FirstDisplayedScrollingRowIndex + grid.DisplayedRowCount(true) - 7))
            {
                firstRowIndex = grid.CurrentRow.Index - grid.DisplayedRowCount(true) + 7;
            }
            // Example: first row 10 and current row 12; 12 is below 15, so the first row becomes
            // 7.
            if (grid.CurrentRow.Index < (grid.FirstDisplayedScrollingRowIndex + 5))
            {
                firstRowIndex = grid.CurrentRow.Index - 5;
            }

            // Both clamps keep the index inside 0 to RowCount - 1 before it is assigned.
            if (firstRowIndex < 0)
            {
                firstRowIndex = 0;
            }
            if (firstRowIndex >= grid.RowCount)
            {
                firstRowIndex = grid.RowCount - 1;
            }
            // Skips the assignment when no scroll is needed.
            if (firstRowIndex == grid.FirstDisplayedScrollingRowIndex) { return; }

            grid.FirstDisplayedScrollingRowIndex = firstRowIndex;
        }

        /// <summary>
        /// <see cref="GroupBox.Paint"/> イベントを処理します
        /// </summary>
        private void Groupbox_Paint(object sender, PaintEventArgs e)
        {
            GroupBox gb = (GroupBox)sender;
            var g = e.Graphics;
            // The whole box is cleared with the system control color, so the background does not
            // follow the GroupBox's BackColor.
            g.Clear(System.Drawing.SystemColors.Control);
            var layoutRectangle = new System.Drawing.Rectangle(0, 0, gb.Width, gb.Height);
            var textRectangle = layoutRectangle;


            // The caption is inset 8 pixels from the near edge.
            const int NotAccessTextBoundsOffsetX = 8;

            var flags = TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak
                | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform;
            if (gb.RightToLeft == RightToLeft.Yes)
            {
                flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }

            // Text is measured within the box width minus the inset, and the rectangle then
            // shrinks to the measured size.
            textRectangle.Width -= NotAccessTextBoundsOffsetX;
            var textSize = TextRenderer.MeasureText(g, gb.Text, gb.Font, new System.Drawing.Size(textRectangle.Width, textRectangle.Height), flags);
            textRectangle.Width = textSize.Width;
            textRectangle.Height = textSize.Height;

            if ((flags & TextFormatFlags.Right) == TextFormatFlags.Right)
            {
                // In right-to-left layout the caption sits 8 pixels in from the right edge
                // instead.
                textRectangle.X = layoutRectangle.Right - textRectangle.Width - NotAccessTextBoundsOffsetX;
            }
            else
            {
                textRectangle.X += NotAccessTextBoundsOffsetX;
            }

            // A disabled box draws its caption in a darkened shade of its BackColor.
            var textColor = gb.Enabled ? gb.ForeColor : ControlPaint.Dark(gb.BackColor);

            TextRenderer.DrawText(g, gb.Text, gb.Font, textRectangle, textColor, flags);

            if (textRectangle.Width > 0)
            {
                // Widens the caption gap by 2 pixels on each side (X moves left by 2, width grows
                // by 4), and only when there is caption text.
                textRectangle.Inflate(2, 0);
            }

            using (var borderPen = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDark))
            {
                // The top edge runs at half the font height, so it passes through the middle of
                // the caption.
                var topAdjust = layoutRectangle.Top + (gb.Font.Height / 2);

                // Each edge is drawn as two 1-pixel lines offset by one pixel, giving a two-line
                // border.
                g.DrawLine(borderPen, layoutRectangle.Left + 1, topAdjust, layoutRectangle.Left + 1, layoutRectangle.Height - 1);
                g.DrawLine(borderPen, layoutRectangle.Left, topAdjust - 1, layoutRectangle.Left, layoutRectangle.Height - 2);
                g.DrawLine(borderPen, layoutRectangle.Left, layoutRectangle.Height - 1, layoutRectangle.Width, layoutRectangle.Height - 1);
                g.DrawLine(borderPen, layoutRectangle.Left, layoutRectangle.Height - 2, layoutRectangle.Width - 1, layoutRectangle.Height - 2);

                // The top edge is split into two pieces that stop short of the caption rectangle
                // on either side.
                g.DrawLine(borderPen, layoutRectangle.Left + 1, topAdjust, textRectangle.X - 2, topAdjust);
                g.DrawLine(borderPen, layoutRectangle.Left, topAdjust - 1, textRectangle.X - 3, topAdjust - 1);
                g.DrawLine(borderPen, textRectangle.X + textRectangle.Width + 1, topAdjust, layoutRectangle.Width - 1, topAdjust);
                g.DrawLine(borderPen, textRectangle.X + textRectangle.Width + 2, topAdjust - 1, layoutRectangle.Width - 2, topAdjust - 1);

                g.DrawLine(borderPen, layoutRectangle.Width - 1, topAdjust, layoutRectangle.Width - 1, layoutRectangle.Height - 1);
                g.DrawLine(borderPen, layoutRectangle.Width - 2, topAdjust - 1, layoutRectangle.Width - 2, layoutRectangle.Height - 2);
            }
        }

        /// <summary>
        /// リソースの破棄イベント
        /// </summary>
        public void Dispose()
        {
            // Starts the detaching walk from the root stored by the constructor.
            RemoveExtend(m_control); // 破棄時に登録したイベントを削除する。
        }
    }
}
