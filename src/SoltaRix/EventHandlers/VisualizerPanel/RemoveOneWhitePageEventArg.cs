using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 去掉白边通知
    /// </summary>
    public class RemoveOneWhitePageEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 页面
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 显示数据源的索引
        /// </summary>
        public int ShowIndex { get; set; }

        #endregion

    }
}
