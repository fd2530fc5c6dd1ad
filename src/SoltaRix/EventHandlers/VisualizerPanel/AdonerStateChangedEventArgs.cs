using System;
using SoltaRix.Enums.VP;
using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 选择框当前状态事件参数
    /// </summary>
    public class AdonerStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 要压入到栈中的目的元素
        /// </summary>
        public UIElement TargetElement { get; set; }
        /// <summary>
        /// Adorner状态
        /// </summary>
        public LassoAdornerState AdornerState { get; set; }
        /// <summary>
        /// 回调
        /// </summary>
        public Action callback { get; set; }
    }
}
