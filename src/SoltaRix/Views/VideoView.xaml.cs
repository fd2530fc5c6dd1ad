/*
 * Code-behind for a video view in which a mosaic box can be dragged. A thumb's DragDelta handler
 * shifts all four corner points of the MosaicModel bound to that thumb by the same offset, so the
 * box moves without changing size or shape. The handler's summary states the points are preview
 * coordinates.
 */
using System.Drawing;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SoltaRix.Controls;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Helpers;
using SoltaRix.Properties;
using MToolKit.MVVM.Framework;
using Image = System.Windows.Controls.Image;


namespace SoltaRix.Views
{
    /// <summary>
    /// VideoView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoView : UserControl
    {
        public VideoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 拖动打码框:四个角点一起移动(预览坐标)
        /// </summary>
        private void MosaicThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The model is taken from the dragged element's DataContext, so each thumb moves
            // whichever mosaic it is bound to.
            var mosaic = (sender as FrameworkElement).DataContext as Models.MosaicModel;
            // If the context is not a MosaicModel, the drag changes nothing.
            if (mosaic == null)
                return;
            // Each corner gets the same X and Y change. For example, corners (10,10), (60,10),
            // (60,40), (10,40) dragged by (5,-2) become (15,8), (65,8), (65,38), (15,38).
            mosaic.MosaioLeftTopPointX += e.HorizontalChange;
            mosaic.MosaioLeftTopPointY += e.VerticalChange;
            mosaic.MosaioRightTopPointX += e.HorizontalChange;
            mosaic.MosaioRightTopPointY += e.VerticalChange;
            mosaic.MosaioRightBottomPointX += e.HorizontalChange;
            mosaic.MosaioRightBottomPointY += e.VerticalChange;
            mosaic.MosaioLeftBottomPointX += e.HorizontalChange;
            mosaic.MosaioLeftBottomPointY += e.VerticalChange;
        }
    }
}
