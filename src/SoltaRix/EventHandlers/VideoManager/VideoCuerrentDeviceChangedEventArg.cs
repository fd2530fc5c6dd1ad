using System;
using SoltaRix.Models.VideoManager;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 当前设备切换
    /// </summary>
    public class VideoCuerrentDeviceChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 当前设备模型，被切换的目标设备
        /// </summary>
        public DeviceModel CurDeviceModel { get; set; }
        #endregion
    }
}
