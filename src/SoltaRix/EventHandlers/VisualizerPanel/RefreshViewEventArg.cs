using System;
using System.Windows.Media;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// Sends one frame for device Key with an integer view size. ImageSource is a WPF object;
    /// unless it is frozen, handlers on other threads cannot use it.
    /// </summary>
    public class RefreshViewEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 设备
        /// </summary>
        public int Key { get; set; }
        /// <summary>
        /// 图像
        /// </summary>
        public ImageSource ImageFrame { get; set; }
        /// <summary>
        /// 宽度
        /// </summary>
        public int ViewWidth { get; set; }
        /// <summary>
        /// 高度
        /// </summary>
        public int ViewHeight { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        public SoltaRix.Models.VideoManager.DeviceTypeEnum DeviceType { get; set; }
        #endregion
    }
}
