using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{/// <summary>
    /// 区域捕捉通知
    /// </summary>
    public class AreaCaptureRoutEventArg:RoutedEventArgs
    {
        #region 属性

        /// <summary>
        /// 捕捉通道
        /// </summary>
        public Int32Rect Rect { get; set; }

        #endregion
    }
}
