using System;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 白边状态切换事件参数
    /// </summary>
    public class WBPanelStateChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 按钮
        /// </summary>
        public WhiteBorderStateEnum State { get; set; }
        #endregion

    }
}
