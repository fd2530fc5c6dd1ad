using System.Windows;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 局部缩小变化
    /// </summary>
    public class InnerScaleChangedEventArg:RoutedEventArgs
    {
        #region 属性
        /// <summary>
        /// 缩放比例
        /// </summary>
        public double DeltaScale { get; set; }

        #endregion
    }
}
