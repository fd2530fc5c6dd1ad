using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 设备和分辨率是否禁止改变
    /// </summary>
    public class DevsAndResolutionsEnableEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 禁止改变设备
        /// </summary>
        public bool IsDisableDevChange { get; set; }

        /// <summary>
        /// 禁止改变分辨率
        /// </summary>
        public bool IsDisableResolutionChange { get; set; }
        #endregion
    }
}
