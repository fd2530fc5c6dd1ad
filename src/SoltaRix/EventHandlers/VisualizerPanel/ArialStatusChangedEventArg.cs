using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 鸟瞰图开关通知
    /// </summary>
    public class ArialStatusChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 鸟瞰图是否显示
        /// </summary>
        public bool IsOpen { get; set; }
        #endregion
    }
}
