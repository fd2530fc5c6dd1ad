using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 更新预览窗口
    /// </summary>
    public class UpdatePreviewToVideoEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 预览窗口唯一标识
        /// </summary>
        public int VisualizerIndex { get; set; }
        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public int DeviceKey { get; set; }
        #endregion

    }
}
