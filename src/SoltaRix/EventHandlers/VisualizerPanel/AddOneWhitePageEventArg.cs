using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 添加白边后的通知
    /// </summary>
    public class AddOneWhitePageEventArg : System.EventArgs
    {
        #region 属性

        /// <summary>
        /// 页面
        /// </summary>
        public int CurPage { get; set; }

        /// <summary>
        /// 添加的颜色
        /// </summary>
        public object WhiteBackColor { get; set; }

        #endregion
    }
}
