using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 是否显示设备列表
    /// </summary>
    public class VDeviceShowChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否显示设备列表
        /// </summary>
        public bool IsShow { get; set; }
        #endregion
    }
}
