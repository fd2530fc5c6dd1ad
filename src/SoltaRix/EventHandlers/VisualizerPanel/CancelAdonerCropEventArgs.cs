using System;
using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 取消选择框的事件
    /// </summary>
   public class CancelAdonerCropEventArgs:EventArgs
    {
       /// <summary>
       /// 目标UI元素
       /// </summary>
       public UIElement TargetElement;
    }
}
