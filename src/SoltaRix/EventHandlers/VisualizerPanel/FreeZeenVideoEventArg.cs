using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// Names the target by preview key and device key together. Keys left unset read as 0, like a
    /// real key.
    /// </summary>
    public class FreeZeenVideoEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 预览窗口标识
        /// </summary>
        public int PreviewKey { get; set; }
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public int DevKey { get; set; }
        /// <summary>
        /// 视频是否定格
        /// </summary>
        public bool IsFreeZeen { get; set; }
        #endregion

    }
}
