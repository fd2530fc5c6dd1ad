/*
 * An adorner for a borderless window that overlays eight invisible Thumbs, four edge strips and
 * four corner squares, each tagged with a direction and showing the matching resize cursor.
 * ArrangeOverride places them 6 units thick along the adorned element's border. Pressing one sends
 * WM_SYSCOMMAND with SC_SIZE plus that direction to the window handle, so the system performs the
 * actual resizing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using MToolkit.Controls.Common;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 无边框窗口四边与四角的拉伸区域
    /// </summary>
    public class WindowResizeAdorner : Adorner
    {
        #region 字段

        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_SIZE = 61440;
        /// <summary>
        /// Thickness of each edge strip and side of each corner square, in device-independent
        /// units.
        /// </summary>
        private const double EdgeSize = 6;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private readonly VisualCollection visuals;
        private readonly Thumb[] thumbs = new Thumb[8];

        #endregion

        public WindowResizeAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // The thumbs live in this VisualCollection. VisualChildrenCount and GetVisualChild
            // expose it, and without them the thumbs would neither render nor receive input.
            visuals = new VisualCollection(this);
            for (int i = 0; i < thumbs.Length; i++)
            {
                // The loop casts the values 1 through 8 into ResizeDirection. The same value later
                // selects the edge sent with SC_SIZE.
                var direction = (ResizeDirection)(i + 1);
                // At zero opacity a thumb is invisible but still hit-testable. Tag keeps its
                // direction for layout and for the mouse handler.
                var thumb = new Thumb { Opacity = 0, Cursor = GetCursor(direction), Tag = direction };
                thumb.PreviewMouseLeftButtonDown += Thumb_PreviewMouseLeftButtonDown;
                thumbs[i] = thumb;
                visuals.Add(thumb);
            }
        }

        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double w = finalSize.Width;
            double h = finalSize.Height;
            foreach (var thumb in thumbs)
            {
                switch ((ResizeDirection)thumb.Tag)
                {
                    // Edge strips are inset by EdgeSize at both ends to leave room for the
                    // corners, and Max(0, ...) avoids negative sizes in tiny windows. Example: in
                    // a 400 × 300 area the left strip is at (0, 6) and measures 6 × 288.
                    case ResizeDirection.Left: thumb.Arrange(new Rect(0, EdgeSize, EdgeSize, Math.Max(0, h - 2 * EdgeSize))); break;
                    case ResizeDirection.Right: thumb.Arrange(new Rect(w - EdgeSize, EdgeSize, EdgeSize, Math.Max(0, h - 2 * EdgeSize))); break;
                    case ResizeDirection.Top: thumb.Arrange(new Rect(EdgeSize, 0, Math.Max(0, w - 2 * EdgeSize), EdgeSize)); break;
                    case ResizeDirection.Bottom: thumb.Arrange(new Rect(EdgeSize, h - EdgeSize, Math.Max(0, w - 2 * EdgeSize), EdgeSize)); break;
                    case ResizeDirection.TopLeft: thumb.Arrange(new Rect(0, 0, EdgeSize, EdgeSize)); break;
                    case ResizeDirection.TopRight: thumb.Arrange(new Rect(w - EdgeSize, 0, EdgeSize, EdgeSize)); break;
                    case ResizeDirection.BottomLeft: thumb.Arrange(new Rect(0, h - EdgeSize, EdgeSize, EdgeSize)); break;
                    case ResizeDirection.BottomRight: thumb.Arrange(new Rect(w - EdgeSize, h - EdgeSize, EdgeSize, EdgeSize)); break;
                }
            }
            // The adorner claims the whole adorned area, and the thumbs cover only its border.
            return finalSize;
        }

        private void Thumb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // GetWindow yields null when the adorned element is not hosted in a window, and then
            // nothing happens.
            var window = Window.GetWindow(AdornedElement);
            if (window == null)
                return;
            var direction = (ResizeDirection)((Thumb)sender).Tag;
            // SendMessage is synchronous, so this returns only after the window procedure has
            // handled the sizing command.
            SendMessage(new WindowInteropHelper(window).Handle, WM_SYSCOMMAND, (IntPtr)(SC_SIZE + (int)direction), IntPtr.Zero);
            // Marking the preview event handled keeps the press from reaching the thumb's own drag
            // handling.
            e.Handled = true;
        }

        private static Cursor GetCursor(ResizeDirection direction)
        {
            switch (direction)
            {
                case ResizeDirection.Left:
                case ResizeDirection.Right:
                    return Cursors.SizeWE;
                case ResizeDirection.Top:
                case ResizeDirection.Bottom:
                    return Cursors.SizeNS;
                case ResizeDirection.TopLeft:
                case ResizeDirection.BottomRight:
                    return Cursors.SizeNWSE;
                // The default branch covers TopRight and BottomLeft, and any other value.
                default:
                    return Cursors.SizeNESW;
            }
        }
    }
}
