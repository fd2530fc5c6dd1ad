using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 画中画开关通知
    /// </summary>
    public class PIPChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 打开画中画
        /// </summary>
        public bool IsOpen { get; set; }
        #endregion
    }
}
