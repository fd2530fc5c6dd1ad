using System;
using SoltaRix.Models.Visualizer;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 复制预览窗口数量
    /// </summary>
    public class UpdateSubDeviceFormHandleEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 连接状态
        /// </summary>
        public bool IsOpen { get; set; }

        /// <summary>
        /// 设备唯一码
        /// </summary>
        public int SubDeviceKey { get; set; }

        /// <summary>
        /// 当前模型
        /// </summary>
        public VisualizerModel CurModel { get; set; }
        #endregion
    }
}
