using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 列表视频期望分辨率更改触发事件
    /// </summary>
    public class ListVideoResolutionChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 设备key
        /// </summary>
        public int Key { get; set; }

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
