using System;
using System.Windows;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 遮罩的开关状态通知
    /// </summary>
    public class MaskStatusChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 打开
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// 遮罩模式
        /// </summary>
        public MaskEnum MaskType{get;set;}
        #endregion
    }
}
