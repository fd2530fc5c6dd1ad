/*
 * Covers the canvas with a 70% opaque black mask that has a rectangular hole cut into it through
 * an even-odd clip. An invisible thumb over the hole moves it, a 12 px thumb on its bottom-right
 * corner resizes it, and an X button above its top-right corner runs CloseCommand. The rectangle
 * lives in spot: MoveSpot applies a change with clamping, and UpdateSpot then repositions every
 * element from it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 矩形聚光灯：遮住画面，只露出一个可拖动、可缩放的矩形区域；右上角关闭
    /// </summary>
    public class FigureSpotLight : Canvas
    {
        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(FigureSpotLight));

        /// <summary>
        /// 关闭聚光灯的命令
        /// </summary>
        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        private readonly Border mask = new Border() { Background = Brushes.Black, Opacity = 0.7 };
        /// <summary>
        /// Children are added mask, hole, moveThumb, sizeThumb, closeBtn, and later children sit on
        /// top, so drags over the hole reach moveThumb.
        /// </summary>
        private readonly Rectangle hole = new Rectangle() { Stroke = Brushes.White, StrokeThickness = 1, Fill = Brushes.Transparent, Cursor = Cursors.SizeAll };
        /// <summary>
        /// Opacity 0 makes the thumb invisible while it still receives mouse input.
        /// </summary>
        private readonly Thumb moveThumb = new Thumb() { Opacity = 0, Cursor = Cursors.SizeAll };
        private readonly Thumb sizeThumb = new Thumb() { Width = 12, Height = 12, Cursor = Cursors.SizeNWSE };
        private readonly Button closeBtn = new Button() { Content = "X", Width = 24, Height = 24 };
        /// <summary>
        /// Starting spot in canvas coordinates. It is not clamped until the first MoveSpot, so on a
        /// canvas smaller than 500×400 it can extend past the edge.
        /// </summary>
        private Rect spot = new Rect(100, 100, 400, 300);

        public FigureSpotLight()
        {
            Children.Add(mask);
            Children.Add(hole);
            Children.Add(moveThumb);
            Children.Add(sizeThumb);
            Children.Add(closeBtn);
            moveThumb.DragDelta += (s, e) => MoveSpot(e.HorizontalChange, e.VerticalChange, 0, 0);
            sizeThumb.DragDelta += (s, e) => MoveSpot(0, 0, e.HorizontalChange, e.VerticalChange);
            closeBtn.Click += (s, e) =>
            {
                // Without a command, or when CanExecute returns false, the click does nothing.
                if (CloseCommand != null && CloseCommand.CanExecute(null)) CloseCommand.Execute(null);
            };
            // A size change rebuilds the mask for the new size but does not reclamp spot.
            SizeChanged += (s, e) => UpdateSpot();
        }

        private void MoveSpot(double dx, double dy, double dw, double dh)
        {
            // Width and height are floored at 40. The position is then clamped against the new
            // size; for example, on an 800 px wide canvas a 400 px spot at X 500 moved 50 right
            // lands at 400. When width exceeds the canvas, the upper limit goes negative and X
            // pins to 0.
            double width = Math.Max(40, spot.Width + dw);
            double height = Math.Max(40, spot.Height + dh);
            double x = Math.Max(0, Math.Min(ActualWidth - width, spot.X + dx));
            double y = Math.Max(0, Math.Min(ActualHeight - height, spot.Y + dy));
            spot = new Rect(x, y, width, height);
            UpdateSpot();
        }

        /// <summary>
        /// 遮罩挖去矩形区域，并摆放拖动块与关闭按钮
        /// </summary>
        private void UpdateSpot()
        {
            mask.Width = ActualWidth;
            mask.Height = ActualHeight;
            // Under EvenOdd, the area covered by both rectangles counts as outside the clip, so
            // the mask is cut away over the spot.
            var group = new GeometryGroup() { FillRule = FillRule.EvenOdd };
            group.Children.Add(new RectangleGeometry(new Rect(0, 0, ActualWidth, ActualHeight)));
            group.Children.Add(new RectangleGeometry(spot));
            mask.Clip = group;
            foreach (FrameworkElement element in new FrameworkElement[] { hole, moveThumb })
            {
                element.Width = spot.Width;
                element.Height = spot.Height;
                SetLeft(element, spot.X);
                SetTop(element, spot.Y);
            }
            // Centres the resize thumb on the spot's bottom-right corner.
            SetLeft(sizeThumb, spot.Right - sizeThumb.Width / 2);
            SetTop(sizeThumb, spot.Bottom - sizeThumb.Height / 2);
            SetLeft(closeBtn, spot.Right - closeBtn.Width);
            // The close button sits right-aligned just above the spot. When spot.Y is under 24 its
            // top is negative, and it extends above the canvas.
            SetTop(closeBtn, spot.Y - closeBtn.Height);
        }
    }
}
