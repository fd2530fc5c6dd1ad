using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 视频播放窗口变化
    /// </summary>
    class VideoViewScaleChangedEventArgs:EventArgs
    {
        #region 属性

        /// <summary>
        /// 分辨率
        /// </summary>
        public double Scale { get; set; }

        #endregion

    }
}
