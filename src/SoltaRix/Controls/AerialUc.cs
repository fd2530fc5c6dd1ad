/*
 * Shows a shrunken copy of the whole frame with a red rectangle marking the part visible in the
 * zoomed main view. Its size, visibility and image come from the AerialModel in DataContext
 * through bindings. The model signals changes by setting one-shot flags (scale, reset, original
 * size, offset); this control handles each flag, writes it back to false, and then recentres or
 * shifts the rectangle. Dragging the rectangle keeps it inside the view and raises
 * RectMouseMoveSize with the movement converted back into main-frame pixels, passing this control
 * as the second argument.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using SoltaRix.Models.Visualizer;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 鸟瞰图：缩小显示整幅画面，框出当前放大后可见的区域；拖动框时通知画面平移
    /// DataContext 为 AerialModel
    /// </summary>
    public class AerialUc : UserControl
    {
        #region 字段

        /// <summary>
        /// Stretch.Fill makes the thumbnail fill the control exactly. The x and y ratios between
        /// aerial and frame pixels are therefore independent, which the offset conversions below
        /// rely on.
        /// </summary>
        private readonly Image image = new Image() { Stretch = Stretch.Fill };
        /// <summary>
        /// ClipToBounds hides any part of the rectangle drawn outside the canvas, for example when
        /// a Scale above 1 makes the rectangle larger than the control.
        /// </summary>
        private readonly Canvas canvas = new Canvas() { ClipToBounds = true };
        private readonly Rectangle rect = new Rectangle() { Stroke = Brushes.Red, StrokeThickness = 2, Fill = Brushes.Transparent, Cursor = Cursors.SizeAll };
        /// <summary>
        /// Last mouse position in canvas coordinates during a drag. Each move uses the distance
        /// since the previous event, not since the press.
        /// </summary>
        private Point prePoint;
        private bool isMoving;

        #endregion

        /// <summary>
        /// 拖动可见区域框时发生(偏移为画面上的像素)
        /// </summary>
        public event Action<AerialViewActionModel, object> RectMouseMoveSize;

        public AerialUc()
        {
            var grid = new Grid();
            grid.Children.Add(image);
            grid.Children.Add(canvas);
            canvas.Children.Add(rect);
            Content = grid;
            // These bindings are property paths on the DataContext, so they take effect only once
            // an AerialModel is assigned.
            image.SetBinding(Image.SourceProperty, "FrameSource");
            SetBinding(WidthProperty, "AerialBorderWidth");
            SetBinding(HeightProperty, "AerialBorderHeight");
            SetBinding(VisibilityProperty, "AerialVisible");
            DataContextChanged += AerialUc_DataContextChanged;
            // Any resize recentres the rectangle, which discards an earlier drag or offset
            // position.
            SizeChanged += (s, e) => UpdateRect();
            rect.MouseLeftButtonDown += Rect_MouseLeftButtonDown;
            rect.MouseMove += Rect_MouseMove;
            rect.MouseLeftButtonUp += Rect_MouseLeftButtonUp;
        }

        private AerialModel Model
        {
            get { return DataContext as AerialModel; }
        }

        private void AerialUc_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooking the old model stops a replaced model from continuing to move this
            // control's rectangle.
            if (e.OldValue is AerialModel oldModel) oldModel.PropertyChanged -= Model_PropertyChanged;
            if (e.NewValue is AerialModel newModel) newModel.PropertyChanged += Model_PropertyChanged;
            UpdateRect();
        }

        /// <summary>
        /// 缩放、平移或复位后更新可见区域框
        /// </summary>
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = Model;
            if (model == null) return;
            switch (e.PropertyName)
            {
                case "IsScaleChanged":
                case "IsResetLoaltion":
                case "IsOriginalSizeChanged":
                    // GetFlag both tests the flag and resets it. The notification raised by that
                    // reset arrives with the flag false and returns here, so handling does not
                    // recurse.
                    if (!GetFlag(e.PropertyName)) return;
                    UpdateRect();
                    break;
                case "IsOffsetChanged":
                    if (!model.IsOffsetChanged) return;
                    // The ratios convert frame pixels to aerial pixels; a zero size on either side
                    // gives 0 and so no movement. For example, a 200 px wide view of a 1920 px
                    // frame gives 0.104, so DeltaOffsetX 96 at Scale 0.5 moves the box 96 × 0.104
                    // × 0.5 = 5 px.
                    double ratio = ActualWidth > 0 && model.MainOriginalWidth > 0 ? ActualWidth / model.MainOriginalWidth : 0;
                    double ratioY = ActualHeight > 0 && model.MainOriginalHeight > 0 ? ActualHeight / model.MainOriginalHeight : 0;
                    MoveRect(model.DeltaOffsetX * ratio * model.Scale, model.DeltaOffsetY * ratioY * model.Scale);
                    // Clearing the flag raises another IsOffsetChanged notification, which the
                    // check above ignores.
                    model.IsOffsetChanged = false;
                    break;
            }
        }

        /// <summary>
        /// Called only after Model_PropertyChanged has checked that the model is non-null. Any name
        /// other than the first two cases falls into the default branch and acts on
        /// IsOriginalSizeChanged.
        /// </summary>
        private bool GetFlag(string name)
        {
            var model = Model;
            switch (name)
            {
                case "IsScaleChanged":
                    if (!model.IsScaleChanged) return false;
                    model.IsScaleChanged = false;
                    return true;
                case "IsResetLoaltion":
                    if (!model.IsResetLoaltion) return false;
                    model.IsResetLoaltion = false;
                    return true;
                default:
                    if (!model.IsOriginalSizeChanged) return false;
                    model.IsOriginalSizeChanged = false;
                    return true;
            }
        }

        /// <summary>
        /// 框的大小为鸟瞰图乘以 AerialModel.Scale(画面缩放比例的倒数)，居中
        /// </summary>
        private void UpdateRect()
        {
            var model = Model;
            // A missing model or a Scale of 0 or less falls back to 1, a box covering the whole
            // view. For example, a 200×150 view with Scale 0.25 gives a 50×37.5 box at (75,
            // 56.25).
            double scale = model == null || model.Scale <= 0 ? 1 : model.Scale;
            rect.Width = ActualWidth * scale;
            rect.Height = ActualHeight * scale;
            Canvas.SetLeft(rect, (ActualWidth - rect.Width) / 2);
            Canvas.SetTop(rect, (ActualHeight - rect.Height) / 2);
        }

        private void MoveRect(double dx, double dy)
        {
            // Min against the far edge is applied first, then Max against 0. When the box is
            // larger than the view, the far-edge limit is negative, so the box pins to 0.
            double left = Math.Max(0, Math.Min(ActualWidth - rect.Width, Canvas.GetLeft(rect) + dx));
            double top = Math.Max(0, Math.Min(ActualHeight - rect.Height, Canvas.GetTop(rect) + dy));
            Canvas.SetLeft(rect, left);
            Canvas.SetTop(rect, top);
        }

        private void Rect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            prePoint = e.GetPosition(canvas);
            isMoving = true;
            rect.CaptureMouse();
        }

        private void Rect_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse moves are ignored unless a drag began on the rectangle and the left button is
            // still held.
            if (!isMoving || e.LeftButton != MouseButtonState.Pressed) return;
            var model = Model;
            Point p = e.GetPosition(canvas);
            // Movement is measured after MoveRect clamps the box. At an edge, only the distance
            // actually moved is reported, and nothing is raised when the box did not move.
            double oldLeft = Canvas.GetLeft(rect), oldTop = Canvas.GetTop(rect);
            MoveRect(p.X - prePoint.X, p.Y - prePoint.Y);
            prePoint = p;
            double dx = Canvas.GetLeft(rect) - oldLeft;
            double dy = Canvas.GetTop(rect) - oldTop;
            if (model == null || ActualWidth <= 0 || ActualHeight <= 0 || (dx == 0 && dy == 0)) return;
            // Converts aerial pixels back to frame pixels. For example, dx 5 on a 200 px wide view
            // of a 1920 px frame gives OffsetX 48.
            RectMouseMoveSize?.Invoke(new AerialViewActionModel()
            {
                OffsetX = dx * model.MainOriginalWidth / ActualWidth,
                OffsetY = dy * model.MainOriginalHeight / ActualHeight
            }, this);
        }

        private void Rect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends the drag and releases the mouse capture taken in Rect_MouseLeftButtonDown.
            isMoving = false;
            rect.ReleaseMouseCapture();
        }
    }
}
