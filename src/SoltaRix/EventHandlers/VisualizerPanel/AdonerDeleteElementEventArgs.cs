using System;
using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// Adorner中删除画布选择中元素事件参数
    /// </summary>
    public class AdonerDeleteElementEventArgs:EventArgs
    {
        /// <summary>
        /// 要压入到栈中的目的元素
        /// </summary>
      public UIElement element{get;set;}
    }
}
