/*
 * Hosts the main window: it may show a splash window for three seconds and then fade itself in, it
 * fills the screen's work area, and it lets the user resize it by dragging edges drawn by an
 * application-level control template. The constructor chooses the splash path and wires Loaded,
 * SourceInitialized and Activated. Loaded looks up the template parts and hooks the mouse
 * handlers, and SourceInitialized captures the native handle that resize requests need. Moving the
 * mouse over the template's border picks a resize cursor, a press there sends a Win32 system
 * sizing command, and a full-screen event from the aggregator shows or hides the resize marker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using SoltaRix.EventHandlers;
using MToolKit.MVVM.Framework;
using MToolkit.Controls.Common;
namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// CustomResizeWindow 的交互逻辑
    /// </summary>
    public class CustomResizeWindow : Window
    {
        /// <summary>
        /// Created only when a splash image is configured and null otherwise, which is why each use
        /// sits behind the same SplashSrceenImage check or the timer that only that path starts.
        /// </summary>
        SplashSrceenWindow splashSrceen;
        Border borderClip;
        /// <summary>
        /// Both template parts are looked up in Loaded and are null before it, so any handler that
        /// uses them, such as the full-screen event handler, relies on Loaded having already run.
        /// </summary>
        StackPanel resizeSp;
        public CustomResizeWindow()
        {
            // With a splash image, the main window is kept off the taskbar and a three-second
            // timer is started, and its tick closes the splash and reveals this window. Without
            // one, Loaded sizes the window at once instead.
            if (!string.IsNullOrEmpty(App.SoftwareModel.SplashSrceenImage))  // 如果启动画面未设置，则不显示设置窗口
            {
                splashSrceen = new SplashSrceenWindow();
                this.ShowInTaskbar = false;
                splashSrceen.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                splashSrceen.Show();
                MToolkit.Log.LogHelper.LogError("datetime:" + DateTime.Now);
                dispatcherTimer.Interval = new TimeSpan(0, 0, 3);
                dispatcherTimer.Tick += dispatcherTimer_Tick;
                dispatcherTimer.Start();
            }
            Loaded += ResizeWindow_Loaded;
            SourceInitialized += CustomResizeWindow_SourceInitialized;
            Activated += CustomResizeWindow_Activated;
            // Subscribed for the window's lifetime; the handler sets resizeSp.Visibility, and
            // resizeSp exists only once Loaded has run.
            EventAggregator<WindowIsFullScreenEventArg>.Instance.Event += WindowIsFullScreenEvent;
           
        }
       
        /// <summary>
        /// Gives keyboard focus to the window each time it is activated.
        /// </summary>
        private void CustomResizeWindow_Activated(object sender, EventArgs e)
        {
            this.Focus();
        }

        #region define
        /// <summary>
        /// Win32 SendMessage, which ResizeWindow uses to post a WM_SYSCOMMAND sizing request to
        /// this window's own handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(
            IntPtr hWnd,
            uint Msg,
            IntPtr wParam,
            IntPtr lParam
            );
        private const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// Shared by all instances and true from the start; while it is true, DisplayResizeCursor
        /// and Resize return at once, so edge-drag resizing is off.
        /// </summary>
        static public bool IsMaximized = true;
        /// <summary>
        /// Width in device-independent pixels of the band along each edge that acts as a resize
        /// handle; some edge tests use relativeClip - 4, a 4-pixel band.
        /// </summary>
        double relativeClip = 8;
        /// <summary>
        /// Set in SourceInitialized; ResizeWindow reads its Handle, so a resize request made before
        /// that point would find it null.
        /// </summary>
        HwndSource hs;
        #endregion
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// Runs once, because it stops the timer on its first tick. It closes the splash, sizes the
        /// window to the work area, puts it back on the taskbar, shows it, and fades Opacity from
        /// 0.3 to 1 over one second.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            splashSrceen.Close();
            dispatcherTimer.Stop();
            SetWindowSize();
            ShowInTaskbar = true;
            this.Visibility = Visibility.Visible;
            // The fade's starting value; the animation has no From, so it starts from the current
            // value.
            this.Opacity = 0.3;
            Storyboard storyboard = new Storyboard();
            DoubleAnimation doubleAnimation = new DoubleAnimation() { Duration = storyboard.Duration = new Duration(new TimeSpan(0, 0, 1)) };
            doubleAnimation.To = 1;
            Storyboard.SetTarget(doubleAnimation, this);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("Opacity"));
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin();
        }
        /// <summary>
        /// Places the window at the screen's top-left corner and sizes it to the work area, which
        /// is the screen minus the taskbar. It then applies the minimum size derived from MinScale.
        /// </summary>
        private void SetWindowSize()
        {
            Left = 0;
            Top = 0;
            Height = System.Windows.SystemParameters.WorkArea.Height;
            Width = System.Windows.SystemParameters.WorkArea.Width;
            SetMinSize();
        }
        /// <summary>
        /// Runs after the template has been applied, so named parts can be found with this window
        /// as the templated parent.
        /// </summary>
        private void ResizeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(App.SoftwareModel.SplashSrceenImage))  // 如果启动画面未设置，则不显示设置窗口
            {
                // Brings the splash back to the front and hides this window until the timer tick
                // shows it again.
                if (!splashSrceen.IsActive)
                    splashSrceen.Activate();
                Visibility = Visibility.Hidden;
            }
            // The template is taken from application resources by key, not from this window's
            // Template property, so FindName only succeeds if that same template is the one
            // applied to this window.
            ControlTemplate resizeTempla = Application.Current.Resources["ResizeWindowTemplate"] as ControlTemplate;
            borderClip = resizeTempla.FindName("ResizeBorder", this) as Border;
            resizeSp = resizeTempla.FindName("ResizeFlag", this) as StackPanel;
            if (borderClip != null)
                borderClip.BorderThickness = new Thickness(0);
            if (resizeSp != null)
                resizeSp.Visibility = Visibility.Hidden;
            // Hovering over the border updates the cursor. A press with any mouse button starts a
            // resize when the pointer is on an edge.
            borderClip.MouseMove += borderClip_MouseMove;
            borderClip.PreviewMouseDown += (a, b) =>
            {
                Resize(null, null);
            };
            // The window's tunnelling PreviewMouseMove fires before the border's bubbling
            // MouseMove. The cursor is therefore first reset to Arrow, and then replaced by a
            // resize cursor when the pointer is over an edge.
            PreviewMouseMove += (a, b) =>
            {
                ResetCursor(null, null);
            };
            if (string.IsNullOrEmpty(App.SoftwareModel.SplashSrceenImage))
            {
                SetWindowSize();
            }
        }
        /// <summary>
        /// MinScale is read in tenths. For example, MinScale 5 gives 0.5, and with a 1920 x 1040
        /// work area the minimum size becomes 960 x 520.
        /// </summary>
        public void SetMinSize()
        {
            double i = Convert.ToDouble(App.SoftwareModel.MinScale) / 10;
            System.Drawing.PointF temp = GetSize((float)i);
            MinHeight = temp.Y;
            MinWidth = temp.X;
        }
        /// <summary>
        /// Sets a fixed 600 x 400 size and leaves the position and the minimum size unchanged.
        /// </summary>
        public void SetNoramlSize()
        {
            Height = 400;
            Width = 600;
        }
        /// <summary>
        /// Scales the work area: X is the width times scaleRate, and Y is the height times
        /// scaleRate.
        /// </summary>
        public static System.Drawing.PointF GetSize(float scaleRate)
        {
            return new System.Drawing.PointF()
            {
                X = (float)SystemParameters.WorkArea.Width * scaleRate,
                Y = (float)SystemParameters.WorkArea.Height * scaleRate
            };
        }
        private void borderClip_MouseMove(object sender, MouseEventArgs e)
        {
            DisplayResizeCursor(sender, e);
        }
        private void CustomResizeWindow_SourceInitialized(object sender, EventArgs e)
        {
            // Caches the native window source so that ResizeWindow can send messages to this
            // window's handle.
            hs = PresentationSource.FromVisual(sender as Visual) as HwndSource;
        }
        /// <summary>
        /// 当鼠标移动到最外面的时候 显示不同的鼠标形状
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayResizeCursor(object sender, MouseEventArgs e)
        {
            if (IsMaximized)
                return;
            Point p = Mouse.GetPosition(this);
            double x = p.X;
            double y = p.Y;
            double actualWidth = this.ActualWidth;
            double actualHeight = this.ActualHeight;
            //当鼠标经过边缘的时候 切换鼠标类型 为了不与Image里面的BarCode的绘制冲突，需要把OriginalSource为Image时的情况排除
            if (e.OriginalSource.GetType() == typeof(Image))
            {
            }
            else
            {
                // The tests are not exclusive and run in order, so a later match overwrites an
                // earlier cursor. With width 600 and height 400, at (5, 2) the top-left test sets
                // SizeNWSE and then the top-edge test (x >= 4, y <= 4) replaces it with SizeNS. At
                // (598, 200) only the right-edge test matches (x >= 596) and gives SizeWE, while
                // (595, 200) matches nothing and keeps the Arrow set by ResetCursor.
                if (x <= relativeClip && y <= relativeClip)
                {
                    Cursor = Cursors.SizeNWSE;
                }
                if (x >= (actualWidth - relativeClip) && y <= relativeClip)
                {
                    Cursor = Cursors.SizeNESW;
                }
                if (x >= (actualWidth - relativeClip) && y >= (actualHeight - relativeClip))
                {
                    Cursor = Cursors.SizeNWSE;
                }
                if (x <= relativeClip && y >= (actualHeight - relativeClip))
                {
                    Cursor = Cursors.SizeNESW;
                }
                if (x >= (relativeClip - 4) && x <= ((actualWidth) - (relativeClip - 4)) && y <= (relativeClip - 4))
                {
                    Cursor = Cursors.SizeNS;
                }
                if (x >= ((actualWidth) - (relativeClip - 4)) && (y >= relativeClip && y <= (actualHeight - relativeClip)))
                {
                    Cursor = Cursors.SizeWE;
                }
                if (x >= relativeClip && x <= actualWidth - relativeClip && y > (actualHeight - relativeClip))
                {
                    Cursor = Cursors.SizeNS;
                }
                if (x <= relativeClip && (y <= (actualHeight - relativeClip) && y >= relativeClip))
                {
                    Cursor = Cursors.SizeWE;
                }
            }
            
        }
        /// <summary>
        /// These flags gate the edge branches in Resize: enableXResize guards Top and Bottom,
        /// enableYResize guards Right and Left, and the corners need both. Both flags stay true in
        /// this class.
        /// </summary>
        bool enableXResize = true;
        bool enableYResize = true;
        /// <summary>
        /// 拉伸窗口的触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Resize(object sender, MouseButtonEventArgs e)
        {
            if(IsMaximized)
                return;
            // Uses the same zones as DisplayResizeCursor, and each matching branch also sends a
            // sizing request. The position is read from Mouse because the PreviewMouseDown lambda
            // passes null arguments.
            Point p = Mouse.GetPosition(this);
            double x = p.X;
            double y = p.Y;
            double actualWidth = this.ActualWidth;
            double actualHeight = this.ActualHeight;
            if (enableXResize && enableYResize)
            {
                if (x <= relativeClip && y <= relativeClip)
                {
                    Cursor = Cursors.SizeNWSE;
                    ResizeWindow(ResizeDirection.TopLeft);
                }
                if (x >= (actualWidth - relativeClip) && y <= relativeClip)
                {
                    Cursor = Cursors.SizeNESW;
                    ResizeWindow(ResizeDirection.TopRight);
                }
                if (x >= (actualWidth - relativeClip) && y >= (actualHeight - relativeClip))
                {
                    Cursor = Cursors.SizeNWSE;
                    ResizeWindow(ResizeDirection.BottomRight);
                }
                if (x <= relativeClip && y >= (actualHeight - relativeClip))
                {
                    Cursor = Cursors.SizeNESW;
                    ResizeWindow(ResizeDirection.BottomLeft);
                }
            }
            if (enableXResize)
            {
                if (x >= (relativeClip - 4) && x <= ((actualWidth) - (relativeClip - 4)) && y <= (relativeClip - 4))
                {
                    Cursor = Cursors.SizeNS;
                    ResizeWindow(ResizeDirection.Top);
                }
                if (x >= relativeClip && x <= actualWidth - relativeClip && y > (actualHeight - relativeClip))
                {
                    Cursor = Cursors.SizeNS;
                    ResizeWindow(ResizeDirection.Bottom);
                }
            }
            if (enableYResize)
            {
                if (x >= ((actualWidth) - (relativeClip - 4)) && (y >= relativeClip && y <= (actualHeight - relativeClip)))
                {
                    Cursor = Cursors.SizeWE;
                    ResizeWindow(ResizeDirection.Right);
                }
                if (x <= relativeClip && (y <= (actualHeight - relativeClip) && y >= relativeClip))
                {
                    Cursor = Cursors.SizeWE;
                    ResizeWindow(ResizeDirection.Left);
                }
            }
        }
        private void WindowIsFullScreenEvent(object sender, WindowIsFullScreenEventArg args)
        {
            // Shows the resize marker only when the window is not full screen.
            if (!args.IsFullScreen)
            {
                resizeSp.Visibility = Visibility.Visible;
            }
            else
            {
                resizeSp.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 恢复为原来的鼠标状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetCursor(object sender, MouseEventArgs e)
        {
            // While the left button is held, as during a drag, the current cursor is kept.
            if (!(Mouse.LeftButton == MouseButtonState.Pressed))
                this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// 拉伸窗口
        /// </summary>
        /// <param name="direction">方向</param>
        private void ResizeWindow(ResizeDirection direction)
        {
            // 61440 (0xF000) is the Win32 SC_SIZE system command. The ResizeDirection value is
            // added to it and the sum is sent as WM_SYSCOMMAND to this window's handle, so Windows
            // itself carries out the sizing; lParam is unused.
            SendMessage(hs.Handle, WM_SYSCOMMAND, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
            
        }
    }
}
