/*
 * Lets the user drag the gap between first-row controls of neighbouring columns to move width from
 * one column to the other, showing a split cursor over that gap. While no button is pressed, mouse
 * moves find the gap under the pointer and set an override cursor, which WndProc applies when
 * Windows asks for the cursor. A left press on a gap captures the mouse and computes the
 * pixel-to-percent factor, so it must come before the captured moves that call ResizeCells. Column
 * widths are treated as percentages of the panel's width.
 */
using System;
using System.Drawing;
using Win32Native;
using ScCursor = System.Windows.Forms.Cursor;

namespace DataLib
{
    public class TablePanel : System.Windows.Forms.TableLayoutPanel
    {
        private const int WM_SETCURSOR = 0x0020;
        private const int HTCLIENT = 1;

        protected Point PrevLocation;
        /// <summary>
        /// SplitterIndex is the left column of the gap under the pointer, or -1 for none.
        /// </summary>
        protected bool MouseInSplitter => (0 <= SplitterIndex);
        protected int SplitterIndex { get; set; }
        public Size MinimumCellSize { get; set; }
        /// <summary>
        /// Both fields are filled on mouse down, and only their Width is used.
        /// </summary>
        protected SizeF MinimumCellSizeF;
        protected SizeF PercentFactor;

        public TablePanel() {
            MinimumCellSize = new Size(25, 25);
        }

        private ScCursor _overrideCursor;

        protected ScCursor OverrideCursor {
            get => _overrideCursor;
            set {
                // An unchanged cursor sends nothing.
                if (_overrideCursor == value)
                    return;
                _overrideCursor = value;
                // Without a window handle, the new cursor only takes effect on the next
                // WM_SETCURSOR.
                if (!IsHandleCreated) return;
                POINT screenPoint = default(POINT);
                RECT rcWindow = default(RECT);
                NativeMethods.GetCursorPos(ref screenPoint);
                NativeMethods.GetWindowRect(Handle, ref rcWindow);
                // Resending WM_SETCURSOR shows the new cursor at once, without waiting for a mouse
                // move, but only while the pointer is inside the window rectangle or the window
                // holds capture. LParam 1 puts HTCLIENT in the low word, which WndProc checks for.
                if ((rcWindow.left <= screenPoint.x) && (screenPoint.x < rcWindow.right)
                    && (rcWindow.top <= screenPoint.y) && (screenPoint.y < rcWindow.bottom)
                    || NativeMethods.GetCapture() == Handle)
                    NativeMethods.SendMessage(Handle, WM_SETCURSOR, Handle, new IntPtr(1));
            }
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            if (e.Button != System.Windows.Forms.MouseButtons.Left || !MouseInSplitter)
                 return;
            Capture = true;
            PrevLocation = e.Location;
            // For example, a 400-pixel-wide panel gives 0.25 percent per pixel, and a 25-pixel
            // minimum becomes 6.25 percent.
            PercentFactor.Width = 100f / Width;
            MinimumCellSizeF.Width = MinimumCellSize.Width * PercentFactor.Width;
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && MouseInSplitter)
                Capture = false;
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            // While captured, every move resizes, even outside the panel.
            if (Capture)
                ResizeCells(e.Location); // im Client-Koordinaten
            else if (e.Button == System.Windows.Forms.MouseButtons.None) {
                SplitterIndex = GetSplitterIndex(PointToScreen(e.Location)); // Screen-Koordinaten
                OverrideCursor = MouseInSplitter ? System.Windows.Forms.Cursors.VSplit : null;
            }
        }

        protected override void OnMouseLeave(EventArgs e) {
            // With SplitterIndex at -1, a later press is ignored until a move finds a gap again.
            SplitterIndex = -1;
            OverrideCursor = null;
        }

        /// <summary>
        /// Only controls in row 0 are checked. A point counts as a gap when it lies strictly
        /// between one control's right edge and the next one's left edge. An empty cell stops the
        /// search with -1.
        /// </summary>
        protected int GetSplitterIndex(Point pt) {
            var ctrlPrev = GetControlFromPosition(0, 0);
            if (ctrlPrev == null)
                return -1;
            var rctPrev = ctrlPrev.RectangleToScreen(ctrlPrev.DisplayRectangle);
            if (!(2 <= ColumnCount && rctPrev.Top <= pt.Y && pt.Y <= rctPrev.Bottom && rctPrev.Left <= pt.X))
                return -1;
            for (var index = 1; index < ColumnCount; index++) {
                var ctrlNext = GetControlFromPosition(index, 0);
                if (ctrlNext == null)
                    return -1;
                var rctNext = ctrlNext.RectangleToScreen(ctrlNext.DisplayRectangle);
                if (rctPrev.Right < pt.X && pt.X < rctNext.Left) {
                    return index - 1;
                }
                rctPrev = rctNext;
            }
            return -1;
        }

        protected void ResizeCells(Point pt) {
            // For example, with a factor of 0.25, moving 8 pixels right adds 2 percent to the left
            // column and takes 2 from the right one.
            var delta = PercentFactor.Width * (pt.X - PrevLocation.X);
            var colWidth = ColumnStyles[SplitterIndex].Width + delta;
            var nxtWidth = ColumnStyles[SplitterIndex + 1].Width - delta;
            // If either column would fall below the minimum, the pointer is moved back to the last
            // accepted point. PrevLocation stays unchanged, so the next delta is measured from
            // that point.
            if (colWidth < MinimumCellSizeF.Width || nxtWidth <= MinimumCellSizeF.Width)
                ScCursor.Position = PointToScreen(PrevLocation);
            else {
                ColumnStyles[SplitterIndex].Width = colWidth;
                ColumnStyles[SplitterIndex + 1].Width = nxtWidth;
                PrevLocation = pt;
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message msg) {
            // Only for this window and the client-area hit code in LParam's low word. Without an
            // override the base sets the cursor.
            if (msg.Msg == WM_SETCURSOR && msg.WParam == Handle
                    && ((int)msg.LParam & 0xFFFF) == HTCLIENT && OverrideCursor != null) {
                NativeMethods.SetCursor(OverrideCursor.Handle);
            }
            else
                base.WndProc(ref msg);
        }
    }
}
