/*
 * A content control that can be dragged inside its parent Canvas. Pressing the left button records
 * the pointer in parent coordinates and captures the mouse. Each move adds the pointer delta to
 * Canvas.Left and Canvas.Top, clamped so the control stays within the parent. Releasing the button
 * ends the drag and frees the capture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 画中画窗口：显示副摄像头画面，在父 Canvas 内可拖动(位置写回 Canvas.Left/Top 的绑定)
    /// </summary>
    public class SubCameraContentControl : ContentControl
    {
        private Point prePoint;
        private bool isMoving;

        public SubCameraContentControl()
        {
            Cursor = Cursors.SizeAll;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var parent = Parent as IInputElement;
            // Without a logical parent there are no coordinates to track, so the drag never
            // starts.
            if (parent == null) return;
            prePoint = e.GetPosition(parent);
            isMoving = true;
            // Capture keeps move events arriving even when the pointer leaves the control.
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var parent = Parent as FrameworkElement;
            if (!isMoving || parent == null) return;
            Point p = e.GetPosition(parent);
            double left = Canvas.GetLeft(this);
            double top = Canvas.GetTop(this);
            // An unset Canvas position reads as NaN and is treated as 0.
            if (double.IsNaN(left)) left = 0;
            if (double.IsNaN(top)) top = 0;
            // Example: in an 800-wide parent, a 200-wide control at left 550 that moves +100 gets
            // Min(600, 650) = 600. If the control is wider than the parent, Max(0, ...) pins it at
            // 0.
            left = Math.Max(0, Math.Min(parent.ActualWidth - ActualWidth, left + p.X - prePoint.X));
            top = Math.Max(0, Math.Min(parent.ActualHeight - ActualHeight, top + p.Y - prePoint.Y));
            // SetCurrentValue changes the value without replacing an existing binding, so the
            // position still flows back through it.
            SetCurrentValue(Canvas.LeftProperty, left);
            SetCurrentValue(Canvas.TopProperty, top);
            // Storing the new point makes the next delta relative to this move.
            prePoint = p;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            isMoving = false;
            ReleaseMouseCapture();
        }
    }
}
