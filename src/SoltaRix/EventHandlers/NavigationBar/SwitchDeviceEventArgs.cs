using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 切换视频设备
    /// </summary>
    public class SwitchDeviceEventArgs : EventArgs
    {
        /// <summary>
        /// 表示设备是否已经完成打开
        /// </summary>
        public bool DeviceOpened { get; set; }
    }
}
