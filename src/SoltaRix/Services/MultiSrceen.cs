/*
 * Fits windows to the screen they are on. The working area of the screen under the window's handle
 * is converted from device pixels to WPF units and used to fill that area. When a maximized window
 * is dragged, it is placed on the screen under the mouse.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace SoltaRix.Services
{
    /// <summary>
    /// 多个屏幕时:窗口按其所在的屏幕最大化与拖动
    /// </summary>
    public class MultiSrceen : IScreen
    {
        public Rect GetWindowInScreen(Window window)
        {
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(window).Handle);
            var area = screen.WorkingArea;
            var rect = new Rect(area.X, area.Y, area.Width, area.Height);
            var source = PresentationSource.FromVisual(window);
            if (source != null && source.CompositionTarget != null)
            {
                // Without a presentation source (window not yet shown), the rect stays in device
                // pixels.
                rect.Transform(source.CompositionTarget.TransformFromDevice);
            }
            return rect;
        }

        public void SetWindowToFullScreen(Window window)
        {
            Rect bounds = GetWindowInScreen(window);
            window.Left = bounds.Left;
            window.Top = bounds.Top;
            window.Width = bounds.Width;
            window.Height = bounds.Height;
        }

        public void MultiDragMoveWhenMaximized(Window window, Point mousePoint)
        {
            // If no screen contains the point, the primary screen is used.
            var screen = System.Windows.Forms.Screen.AllScreens.FirstOrDefault(s => s.Bounds.Contains((int)mousePoint.X, (int)mousePoint.Y))
                ?? System.Windows.Forms.Screen.PrimaryScreen;
            var area = screen.WorkingArea;
            // Splits the screen at 30% and 60% of its width. With width 1920, a mouse 700 px from
            // the left falls in the middle band, so the window is centred.
            double part = area.Width * 0.3;
            window.Top = area.Top;
            if (mousePoint.X - area.Left < part)
            {
                window.Left = area.Left;
            }
            else if (mousePoint.X - area.Left < part * 2)
            {
                window.Left = area.Left + (area.Width - window.Width) / 2;
            }
            else
            {
                window.Left = area.Right - window.Width;
            }
        }
    }
}
