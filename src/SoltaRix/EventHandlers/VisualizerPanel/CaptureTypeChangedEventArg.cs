using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{/// <summary>
    /// 捕捉类型更改通知
    /// </summary>
    public class CaptureTypeChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 捕捉类型
        /// </summary>
        public SoltaRix.Enums.VP.CaptureType CaptureType { get; set; }

        #endregion
    }
}
