using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 删除后是否设备清空的通知
    /// </summary>
    public class DeleteOnePreviewEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 设备唯一码
        /// </summary>
        public int DeviceKey { get; set; }

        /// <summary>
        /// 预览窗口序号
        /// </summary>
        public int PreviewIndex { get; set; }

        #endregion
    }
}
