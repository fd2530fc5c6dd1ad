using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 视频放大或者缩小完毕事件参数
    /// </summary>
    public class VideoSizeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// true --> 放大
        /// false --> 缩小
        /// </summary>
        public bool IsEnlarge { get; set; }

        /// <summary>
        /// 变化倍率
        /// </summary>
        public double ChangSize { get; set; }
    }
}
