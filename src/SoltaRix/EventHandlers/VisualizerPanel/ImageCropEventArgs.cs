using System;
using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 图片裁剪事件
    /// </summary>
   public class ImageCropEventArgs:EventArgs
    {
       /// <summary>
       /// 目标UI元素
       /// </summary>
       public UIElement TargetElement { get; set; }

    }
}
