using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 苹果竖曲开关通知
    /// </summary>
    public class ArialStatusChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 竖曲是否显示
        /// </summary>
        public bool IsOpen { get; set; }
        #endregion
    }
}
