using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// TTS读取播放器的状态，和切换图片路径类型的事件通知
    /// </summary>
    public class IsOpenTTSChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否播放
        /// </summary>
        public bool IsOpen { get; set; }

        #endregion
    }
}
