/*
 * Title-bar actions for the SDL rendering mode, which keeps two windows in step:
 * Application.Current.MainWindow and the window passed to each action, such as the FucWindow that
 * MainWinLoad creates and has owned by the loaded window. Minimize, restore and maximize change
 * the main window's state, copy its size onto the other window and ask SDL to resize. The drag-end
 * and location callbacks copy ViewModelLocator.MainViewInstance's position onto the main window.
 * SetWiteBorderState shows or hides the main window.
 */
namespace SoltaRix.ViewModels.Services.Visualizer
{
    #region using
    using SoltaRix.Helpers.ImageManager;
    using SoltaRix.ViewModels.Services.Visualizer;
    using SoltaRix.Views;
    using SoltaRix.Views.Visualizer;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Defines the <see cref="SDLRenderTitleBarSvc" />
    /// </summary>
    public class SDLRenderTitleBarSvc : ITitleBarSvc
    {
        /// <summary>
        /// The SetCurentPosition
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        private void SetCurentPosition(Window win)
        {
            int width = 0;
            int height = 0;
            // Width and height are filled from ImageProcessHelper.GetResolving, and the mouse
            // position is tested against them.
            ImageProcessHelper.GetResolving(ref width, ref height);
            // The mouse position matters only with exactly two screens; otherwise the window goes
            // to 0,0.
            if (System.Windows.Forms.Screen.AllScreens.Length == 2)
            {
                System.Windows.Point point = new System.Windows.Point();
                point = win.PointToScreen(System.Windows.Input.Mouse.GetPosition(win));

                // A mouse point outside 0..width by 0..height moves the window to the top-left of
                // the non-primary screen; a point inside puts it at 0,0.
                if (point.X > width || point.X < 0 || point.Y > height || point.Y < 0)
                {
                    double x = 0;
                    double y = 0;
                    foreach (System.Windows.Forms.Screen item in System.Windows.Forms.Screen.AllScreens)
                    {
                        if (!item.Primary)
                        {
                            uint sx = 96;
                            uint sy = 96;
                            ImageProcessHelper.GetDpi(item, out sx, out sy);
                            // Screen bounds are in device pixels while Window.Left and Top use
                            // 96-DPI units, so each bound is divided by dpi/96. A screen at 1920
                            // px with 144 dpi lands at 1920 / 1.5 = 1280.
                            x = item.Bounds.Left / (sx / 96.0);
                            y = item.Bounds.Top / (sy / 96.0);
                        }
                    }
                    win.Left = x;
                    win.Top = y;
                }
                else
                {
                    win.Top = 0;
                    win.Left = 0;
                }
            }
            else
            {
                win.Top = 0;
                win.Left = 0;
            }
        }

        /// <summary>
        /// The Normal
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        public void Normal(Window win)
        {
            // The main window is restored first, then the other window takes its actual size and
            // SDL resizes. FucWindow also refreshes its resize adorner, and every restore sets
            // IsOriginalSizeChanged.
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            win.WindowState = WindowState.Normal;
            win.Height = Application.Current.MainWindow.ActualHeight;
            win.Width = Application.Current.MainWindow.ActualWidth;
            PreViewControl.SDLRenderSvc.SDL2_WindowResize();
            if(win is FucWindow)
            {
                ((FucWindow)win).SetResizeAdorner();
            }
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.AerialModel.IsOriginalSizeChanged = true;
        }

        /// <summary>
        /// The MaxSize
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        public void MaxSize(Window win)
        {
            // The window is set to Normal and positioned before the main window is maximized, then
            // takes the main window's actual size. It stays Normal and matches the maximized size
            // only through Width and Height.
            win.WindowState = WindowState.Normal;
            SetCurentPosition(win);
            Application.Current.MainWindow.WindowState = WindowState.Maximized;
            win.Height = Application.Current.MainWindow.ActualHeight;
            win.Width = Application.Current.MainWindow.ActualWidth;
            PreViewControl.SDLRenderSvc.SDL2_WindowResize();
            if (win is FucWindow)
            {
                ((FucWindow)win).SetResizeAdorner();
            }
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.AerialModel.IsOriginalSizeChanged = true;
        }

        /// <summary>
        /// The MouseLeftButtonDown
        /// </summary>
        /// <param name="window">The window<see cref="Window"/></param>
        public void MouseLeftButtonDown(Window window)
        {
            // Dragging is allowed only while the main window is Normal, and a minimized window is
            // restored first.
            if (Application.Current.MainWindow.WindowState == WindowState.Normal)
            {
                if (window.WindowState == WindowState.Minimized)
                    window.WindowState = WindowState.Normal;

                window?.DragMove();//首先要保证左键按下
            }
        }

        /// <summary>
        /// The MinWin
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        public void MinWin(Window win)
        {
            // Both windows minimize together.
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
            win.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// The LocationChanged
        /// </summary>
        public void LocationChanged()
        {
            // Keeps the main window at MainViewInstance's position after it moves;
            // MouseLeftButtonUp repeats the copy at the end of a drag.
            Application.Current.MainWindow.Left = ViewModelLocator.MainViewInstance.Left;
            Application.Current.MainWindow.Top = ViewModelLocator.MainViewInstance.Top;
        }

        /// <summary>
        /// The MouseLeftButtonUp
        /// </summary>
        public void MouseLeftButtonUp()
        {
            Application.Current.MainWindow.Left = ViewModelLocator.MainViewInstance.Left;
            Application.Current.MainWindow.Top = ViewModelLocator.MainViewInstance.Top;
        }

        /// <summary>
        /// The MainWinLoad
        /// </summary>
        /// <param name="window">The window<see cref="Window"/></param>
        public void MainWinLoad(Window window)
        {
            window.WindowState = WindowState.Maximized;

            // The FucWindow is owned by the loaded window, hidden from the taskbar and started at
            // the loaded window's actual size. It, not the loaded window, becomes
            // CommonMainViewModel.mainWin.
            FucWindow fw = new FucWindow();
            fw.ShowInTaskbar = false;
            fw.Owner = window;
            fw.DataContext = ViewModelLocator.GetInstance().CommonMainViewModel; //FucWindow公用这个ViewModel
            fw.Width = window.ActualWidth;
            fw.Height = window.ActualHeight;
            fw.Show();

            int width = 0;
            int height = 0;
            ImageProcessHelper.GetResolving(ref width, ref height);
            // SDLWidth and SDLHeight take the GetResolving values, not the window size, and only
            // when the loaded window already has a nonzero ActualWidth; otherwise they keep their
            // earlier values.
            if (window.ActualWidth != 0)
            {
                App.SoftwareModel.SDLWidth = width;
                App.SoftwareModel.SDLHeight = height;
            }

            ViewModelLocator.GetInstance().CommonMainViewModel.mainWin = fw;
        }

        /// <summary>
        /// The SetWiteBorderState
        /// </summary>
        /// <param name="stateStr">The stateStr<see cref="string"/></param>
        public void SetWiteBorderState(string stateStr)
        {
            // Only "WhiteBorder" shows the main window; "Annotation" and any other string,
            // including null, collapse it.
            if (stateStr == "WhiteBorder")
            {
                Application.Current.MainWindow.Visibility = Visibility.Visible;
            }
            else if (stateStr == "Annotation")
            {
                Application.Current.MainWindow.Visibility = Visibility.Collapsed;
            }
            else
            {
                Application.Current.MainWindow.Visibility = Visibility.Collapsed;
            }
        }
    }
    #endregion
}
