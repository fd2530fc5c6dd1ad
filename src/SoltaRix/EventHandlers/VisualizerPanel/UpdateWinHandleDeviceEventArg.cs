using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 更新视频预览窗口
    /// </summary>
    public class UpdateWinHandleDeviceEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 预览窗口序号
        /// </summary>
        public int PreViewIndex { get; set; }
        /// <summary>
        /// 设备标识
        /// </summary>
        public int DeviceKey { get; set; }
        /// <summary>
        /// 是否关闭
        /// </summary>
        public bool IsClose { get; set; }
        #endregion
    }
}
