namespace SoltaRix.ViewModels.Services.Visualizer
{
    #region using
    using SoltaRix.Views.Visualizer;
    using System.Windows;
    /// <summary>
    /// Defines the <see cref="ImageRenderTitleSvc" />
    /// </summary>
    public class ImageRenderTitleSvc : ITitleBarSvc
    {
        /// <summary>
        /// The Normal
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        public void Normal(Window win)
        {
            win.WindowState = WindowState.Normal;
            // Only VisualPreviewWin has a resize adorner to refresh; any other window just changes
            // state.
            if(win is VisualPreviewWin)
            {
                ((VisualPreviewWin)win).SetResizeAdorner();
            }
                
            // Flags that the window size changed. Normal and MaxSize set it, while MinWin leaves
            // it untouched.
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.AerialModel.IsOriginalSizeChanged = true;
        }

        /// <summary>
        /// The MaxSize
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        public void MaxSize(Window win)
        {
            win.WindowState = WindowState.Maximized;
            if (win is VisualPreviewWin)
            {
                ((VisualPreviewWin)win).SetResizeAdorner();
            }
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.AerialModel.IsOriginalSizeChanged = true;
        }

        /// <summary>
        /// The MouseLeftButtonDown
        /// </summary>
        /// <param name="window">The window<see cref="Window"/></param>
        public void MouseLeftButtonDown(Window window)
        {
            // A null window is skipped. WPF's DragMove throws unless the left mouse button is
            // down.
            window?.DragMove();
        }

        /// <summary>
        /// The MinWin
        /// </summary>
        /// <param name="win">The win<see cref="Window"/></param>
        public void MinWin(Window win)
        {
            win.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// The LocationChanged
        /// </summary>
        public void LocationChanged()
        {
        }

        /// <summary>
        /// The MouseLeftButtonUp
        /// </summary>
        public void MouseLeftButtonUp()
        {
        }

        /// <summary>
        /// The MainWinLoad
        /// </summary>
        /// <param name="window">The window<see cref="Window"/></param>
        public void MainWinLoad(Window window)
        {
            window.WindowState = WindowState.Maximized;

            // SDLWidth and SDLHeight are taken from this window's actual size, whereas
            // SDLRenderTitleBarSvc takes them from GetResolving.
            App.SoftwareModel.SDLWidth = window.ActualWidth;
            App.SoftwareModel.SDLHeight = window.ActualHeight;
            ViewModelLocator.GetInstance().CommonMainViewModel.mainWin = window;
        }

        /// <summary>
        /// The SetWiteBorderState
        /// </summary>
        /// <param name="stateStr">The stateStr<see cref="string"/></param>
        public void SetWiteBorderState(string stateStr)
        {
            // Only "WhiteBorder" gives a black background. "Annotation" and any other value, null
            // included, give a transparent one.
            if (stateStr == "WhiteBorder")
            {
                Application.Current.MainWindow.Background = System.Windows.Media.Brushes.Black;
            }
            else if (stateStr == "Annotation")
            {
                Application.Current.MainWindow.Background = System.Windows.Media.Brushes.Transparent;
            }
            else
            {
                Application.Current.MainWindow.Background = System.Windows.Media.Brushes.Transparent;
            }
        }
    }
    #endregion
}
