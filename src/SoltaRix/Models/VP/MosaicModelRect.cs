/*
 * Plain, non-notifying holder for one mosaic region's visibility and its two corner points.
 * RectVisible starts as Visible, the enum's zero value.
 */
using System.Windows;

namespace SoltaRix.Models.VP
{
    /// <summary>
    /// 打码区域:是否显示和左上/右下两点(图片坐标)
    /// </summary>
    public class MosaicModelRect
    {
        public Visibility RectVisible { get; set; }

        public double TopLeftX { get; set; }

        public double TopLeftY { get; set; }

        public double BottomRightX { get; set; }

        public double BottomRightY { get; set; }
    }
}
