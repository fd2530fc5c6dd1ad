/*
 * Shows the sub-camera frame from the DataContext's PIPCamera object as a uniformly stretched
 * image, with width, InkCanvas position and visibility bound to the same object. Hit testing is
 * off, so pointer and pen input pass through to the canvas beneath.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SoltaRix.Controls.CustomControls
{
    /// <summary>
    /// 白板页画布上的画中画：显示副摄像头画面(DataContext 为画视面板的视图模型)，清空画板时保留
    /// </summary>
    public class PIPContorl : ContentControl
    {
        public PIPContorl()
        {
            var image = new Image() { Stretch = Stretch.Uniform };
            image.SetBinding(Image.SourceProperty, "PIPCamera.SubCameraFrame");
            Content = image;
            SetBinding(WidthProperty, "PIPCamera.SubCameraWidth");
            // InkCanvas.Left and Top position the control only when its parent is an InkCanvas.
            SetBinding(InkCanvas.LeftProperty, "PIPCamera.SubCameraTopX");
            SetBinding(InkCanvas.TopProperty, "PIPCamera.SubCameraTopY");
            SetBinding(VisibilityProperty, new Binding("PIPCamera.IsSubCameraVisible") { Converter = new BooleanToVisibilityConverter() });
            IsHitTestVisible = false;
        }
    }
}
