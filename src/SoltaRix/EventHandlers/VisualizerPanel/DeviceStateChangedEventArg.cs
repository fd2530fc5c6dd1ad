using System;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{/// <summary>
    /// 设备状态清空设定
    /// </summary>
    public class DeviceStateChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 设备状态
        /// </summary>
        public DevieStateEnum DevieState { get; set; }

        /// <summary>
        /// 是否有视频信号
        /// </summary>
        public bool IsVideoShow { get; set; }
        #endregion
    }
}
