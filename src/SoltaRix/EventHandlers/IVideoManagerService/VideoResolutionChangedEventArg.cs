using System;

namespace SoltaRix.EventHandlers.IVideoManagerService
{
    /// <summary>
    /// 视频分辨率变化
    /// </summary>
    public class VideoResolutionChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 期望的宽度
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 期望的高度
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// 上一次的宽度
        /// </summary>
        public double PreWidth { get; set; }

        /// <summary>
        /// 上一次的高度
        /// </summary>
        public double PreHeight { get; set; }
        #endregion
    }
}
