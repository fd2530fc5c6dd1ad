using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 分割状态切换事件参数
    /// </summary>
    public class SplitStatusChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 分割状态
        /// </summary>
        public bool IsOpen { get; set; }
        #endregion
    }
}
