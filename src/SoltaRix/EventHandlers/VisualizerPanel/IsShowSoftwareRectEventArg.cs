using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 设置软件窗口区域事件参数
    /// </summary>
    public class IsShowSoftwareRectEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 是否为最大化
        /// </summary>
        public bool IsShow { get; set; }
        #endregion
    }
}
