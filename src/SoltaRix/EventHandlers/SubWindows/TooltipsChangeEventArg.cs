/*
 * Event data carrying one flag that turns guide tips on or off.
 */
using System;

namespace SoltaRix.EventHandlers.SubWindows
{
    public class ToolTipsChangeEventArg : EventArgs
    {
        /// <summary>
        /// 表示 图片匹配窗口的部分引导提示是否显示
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
