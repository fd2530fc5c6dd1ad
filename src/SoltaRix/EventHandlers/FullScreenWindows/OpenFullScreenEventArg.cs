using System;
using SoltaRix.Models.FullScreenWindows;

namespace SoltaRix.EventHandlers.FullScreenWindows
{
    /// <summary>
    /// 打开全屏窗口事件参数
    /// </summary>
    public class OpenFullScreenEventArg : EventArgs
    {
        /// <summary>
        /// 全屏窗口需要的参数
        /// </summary>
       public FullScreenParameter FullScreen { get; set; }
    }
}
