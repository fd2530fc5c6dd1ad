using System;

namespace SoltaRix.EventHandlers.VideoManager
{/// <summary>
    /// 自动捕捉计时状态改变
    /// </summary>
    public class VideoAutoCaptureTimingStateChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 计时状态
        /// </summary>
        public bool TimingState { get; set; }
        #endregion
    }
}
