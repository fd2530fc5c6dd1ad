using System;
using System.Collections.Generic;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 打开预览窗口
    /// </summary>
    public class OpenPreViewEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 画面分割类型
        /// </summary>
        public VisualPreviewEnum SplitType { get; set; }

        /// <summary>
        /// 设备唯一码列表
        /// </summary>
        public Dictionary<int, int> DeviceKeys{get;set;}

        #endregion
    }
}
