using System;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{/// <summary>
    /// 竖曲的开关状态通知
    /// </summary>
    public class CurTainStatusChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 状态
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// 竖曲显示类型
        /// </summary>
        public CurTainType CurTainType { get; set; }
        #endregion
    }
}
