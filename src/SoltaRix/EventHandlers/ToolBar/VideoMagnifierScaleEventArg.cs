using System;

namespace SoltaRix.EventHandlers.ToolBar
{
    /// <summary>
    /// 视频放大镜倍数事件参数
    /// </summary>
    public class VideoMagnifierScaleEventArg : EventArgs
    {
        /// <summary>
        /// 放大镜倍数
        /// </summary>
        public int MagnifierScale { get; set; }
    }
}
