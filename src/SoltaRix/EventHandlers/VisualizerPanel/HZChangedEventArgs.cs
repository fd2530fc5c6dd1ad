using System.Windows;
using SoltaRix.Enums.VideoManager;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 摄像头频率更改事件
    /// </summary>
    public class HZChangedEventArgs:RoutedEventArgs
    {
        #region 属性

        /// <summary>
        /// 摄像头频率
        /// </summary>
        public DeviceFrequency Frequency { get; set; }

        #endregion
    }
}
