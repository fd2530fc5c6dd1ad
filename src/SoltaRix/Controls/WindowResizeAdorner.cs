using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 窗口内容上的缩放装饰器：拖动四边和四角改变所在窗口的大小
    /// </summary>
    public class WindowResizeAdorner : Adorner
    {
        #region 字段

        private const double ThumbSize = 6;
        private readonly VisualCollection visuals;
        private readonly Thumb top, bottom, left, right, topLeft, topRight, bottomLeft, bottomRight;

        #endregion

        public WindowResizeAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            visuals = new VisualCollection(this);
            top = CreateThumb(Cursors.SizeNS, 0, -1);
            bottom = CreateThumb(Cursors.SizeNS, 0, 1);
            left = CreateThumb(Cursors.SizeWE, -1, 0);
            right = CreateThumb(Cursors.SizeWE, 1, 0);
            topLeft = CreateThumb(Cursors.SizeNWSE, -1, -1);
            bottomRight = CreateThumb(Cursors.SizeNWSE, 1, 1);
            topRight = CreateThumb(Cursors.SizeNESW, 1, -1);
            bottomLeft = CreateThumb(Cursors.SizeNESW, -1, 1);
        }

        /// <summary>
        /// 创建一个拖动块，dx/dy 为拖动的边(-1 左/上，1 右/下)
        /// </summary>
        private Thumb CreateThumb(Cursor cursor, int dx, int dy)
        {
            var thumb = new Thumb() { Cursor = cursor, Opacity = 0, Width = ThumbSize, Height = ThumbSize };
            thumb.DragDelta += (s, e) => ResizeWindow(dx, dy, e.HorizontalChange, e.VerticalChange);
            visuals.Add(thumb);
            return thumb;
        }

        private void ResizeWindow(int dx, int dy, double horizontalChange, double verticalChange)
        {
            Window win = Window.GetWindow(AdornedElement);
            if (win == null || !IsEnabled) return;
            if (dx != 0)
            {
                double width = Math.Max(win.MinWidth, win.ActualWidth + dx * horizontalChange);
                if (dx < 0) win.Left += win.ActualWidth - width;
                win.Width = width;
            }
            if (dy != 0)
            {
                double height = Math.Max(win.MinHeight, win.ActualHeight + dy * verticalChange);
                if (dy < 0) win.Top += win.ActualHeight - height;
                win.Height = height;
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
            double w = AdornedElement.RenderSize.Width;
            double h = AdornedElement.RenderSize.Height;
            top.Width = bottom.Width = Math.Max(0, w - 2 * ThumbSize);
            left.Height = right.Height = Math.Max(0, h - 2 * ThumbSize);
            top.Arrange(new Rect(ThumbSize, 0, top.Width, ThumbSize));
            bottom.Arrange(new Rect(ThumbSize, h - ThumbSize, bottom.Width, ThumbSize));
            left.Arrange(new Rect(0, ThumbSize, ThumbSize, left.Height));
            right.Arrange(new Rect(w - ThumbSize, ThumbSize, ThumbSize, right.Height));
            topLeft.Arrange(new Rect(0, 0, ThumbSize, ThumbSize));
            topRight.Arrange(new Rect(w - ThumbSize, 0, ThumbSize, ThumbSize));
            bottomLeft.Arrange(new Rect(0, h - ThumbSize, ThumbSize, ThumbSize));
            bottomRight.Arrange(new Rect(w - ThumbSize, h - ThumbSize, ThumbSize, ThumbSize));
            return finalSize;
        }
    }
}
