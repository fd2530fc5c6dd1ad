using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 遮罩位置更改通知
    /// </summary>
    public class OffsetChangedEventArg : RoutedEventArgs
    {
        #region 属性
        /// <summary>
        /// X偏移
        /// </summary>
        public double OffsetX { get; set; }

        /// <summary>
        /// Y偏移
        /// </summary>
        public double OffsetY { get; set; }

        #endregion
    }
}
