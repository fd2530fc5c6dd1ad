/*
 * Code-behind for the visualizer screen. It binds to the VisualizerViewModel taken from the
 * ViewModelLocator and places the picture-in-picture camera at the top-right corner on load. On
 * every resize it copies the items grid's size into that camera's bounds. While recording with the
 * white border on, each resize also sends the main window's screen rectangle, trimmed to multiples
 * of 4, to the camera SDK. Other handlers show a folder panel on hover, add a scaled auto-focus
 * GIF while a focus grid is visible, and clamp crop-corner thumbs inside their canvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.Helpers.WindowsAPI;
using SoltaRix.Controls;
using System.Windows.Controls.Primitives;
using SoltaRix.Services;
using SoltaRix.Helpers;
using System.Windows.Interop;

namespace SoltaRix.Views
{
    /// <summary>
    /// VisualizerView.xaml 的交互逻辑
    /// </summary>
    public partial class VisualizerView : UserControl
    {
        public VisualizerView()
        {
            InitializeComponent();
            // The handlers below read the view model through the same locator chain instead of
            // keeping it in a field.
            VisualizerViewModel VisualizerViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel;
            this.DataContext = VisualizerViewModel;
            this.Loaded += VisualizerView_Loaded;
            this.MainGrid.SizeChanged += MainGrid_SizeChanged;


        }

        void VisualizerView_Loaded(object sender, RoutedEventArgs e)
        {
            SubCameraContentControl subCamera = this.SBD.Children[0] as SubCameraContentControl;
            VisualizerViewModel viewModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel;
            // This right-aligns the sub-camera: for example, a declared grid Width of 800 and a
            // SubCameraWidth of 200 give an X of 600.
            viewModel.PIPCamera.SubCameraTopX = this.ItemsGrid.Width - viewModel.PIPCamera.SubCameraWidth;
            viewModel.PIPCamera.SubCameraTopY = 0;

        }

        void MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            VisualizerNavigationViewModel viewModel = ViewModelLocator.GetInstance().VisualizerNavigationViewModel;

            // The SDK's recording area is adjusted only while a recording with the white border is
            // running. Otherwise only the picture-in-picture bounds below are updated.
            if (viewModel.IsRecording && viewModel.IsWhiteBorder)
            {
                int width;
                int height;
                IntPtr hwnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                WindowsHelper.RECT rect = new WindowsHelper.RECT();
                // Fills rect with the main window's bounds in screen coordinates, which are the
                // values passed to the SDK.
                WindowsHelper.GetWindowRect(hwnd, ref rect);

                Point ptDpi = DpiHelper.GetCurrentWindowsDPI();

                double dpiX = ptDpi.X / 96.0;
                double dpiY = ptDpi.Y / 96.0;

                width = rect.Right - rect.Left;
                height = rect.Bottom - rect.Top;
                // Rounds the size down to a multiple of 4: a width of 1023 has a remainder of 3
                // and becomes 1020, while 1024 is left unchanged.
                width -= width % 4 > 0 ? width % 4 : 0;
                height -= height % 4 > 0 ? height % 4 : 0;
                CamSDKHelper.camAdjustScreenRecordArea(rect.Left, rect.Top, width, height);
            }

            VisualizerViewModel VisualizerViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel;
            // ActualWidth and ActualHeight are used here because layout has already run by the
            // time SizeChanged fires.
            VisualizerViewModel.PIPCamera.BorderWidth = this.ItemsGrid.ActualWidth;
            VisualizerViewModel.PIPCamera.BorderHeight = this.ItemsGrid.ActualHeight;
        }

        private void SHFolderGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only shows the inner grid. No handler in this class hides it again.
            this.InnerSHFolderGrid.Visibility = Visibility.Visible;
        }

        private void FousGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Grid grid = sender as Grid;
            // Each switch to Visible adds a new GIF. Any other visibility clears all children, so
            // the GIFs do not pile up across toggles.
            if (grid.Visibility == Visibility.Visible)
            {
                Grid b = grid.Parent as Grid;
                GifImage gifImage = new GifImage();
                // The AutoFocusGif application resource must be a string, or this cast throws.
                gifImage.Source = (string)Application.Current.Resources["AutoFocusGif"];
                gifImage.Width = b.ActualWidth;
                gifImage.Height = b.ActualHeight;
                gifImage.Stretch = Stretch.Uniform;
                gifImage.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
                gifImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                gifImage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The GIF is sized to the parent grid and then scaled by 0.25 around its centre,
                // so a 400x300 parent shows a centred 100x75 animation.
                gifImage.RenderTransform = new ScaleTransform() { ScaleX = 0.25, ScaleY = 0.25 };
                grid.Children.Add(gifImage);
            }
            else
            {
                if (grid.Children.Count > 0)
                {
                    grid.Children.Clear();
                }
            }
        }

        /// <summary>
        /// 拖动手动裁切框的一角：位置双向绑定到格的 CroppingModel，不超出画面
        /// </summary>
        private void CropThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Thumb thumb = sender as Thumb;
            Canvas canvas = thumb.Parent as Canvas;
            // Clamps the corner to the range from 0 to the canvas Width. With a Width of 640, a
            // left of 630 and a change of +20, the result is min(640, 650) = 640, and a change of
            // -700 gives 0.
            Canvas.SetLeft(thumb, Math.Max(0, Math.Min(canvas.Width, Canvas.GetLeft(thumb) + e.HorizontalChange)));
            Canvas.SetTop(thumb, Math.Max(0, Math.Min(canvas.Height, Canvas.GetTop(thumb) + e.VerticalChange)));
        }

    }
}
