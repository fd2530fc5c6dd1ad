using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 主界面是否为全屏状态
    /// </summary>
    public class WindowIsFullScreenEventArg : System.EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否为全屏
        /// </summary>
        public bool IsFullScreen { get; set; }

        #endregion
    }
}
