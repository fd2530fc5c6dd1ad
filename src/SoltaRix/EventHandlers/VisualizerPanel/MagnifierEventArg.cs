using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 放大镜状态开关通知
    /// </summary>
    public class MagnifierEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否打开
        /// </summary>
        public bool IsOpen { get; set; }
        #endregion

    }
}
