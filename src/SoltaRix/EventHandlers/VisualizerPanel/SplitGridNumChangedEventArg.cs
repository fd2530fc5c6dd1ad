using System;
using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 分割窗口的数量切换
    /// </summary>
    public class SplitGridNumChangedEventArg:RoutedEventArgs
    {
        #region 属性

        /// <summary>
        /// icon是否显示
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// 索引
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Num { get; set; }
        #endregion
    }
}
