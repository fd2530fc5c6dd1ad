using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 设备为空哦时候，界面的显示状态
    /// </summary>
    public class ResetUIByDevChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否显示设备类型处理UI
        /// </summary>
        public bool IsShowDevice { get; set; }
        #endregion
    }
}
