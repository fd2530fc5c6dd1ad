using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 输出格式改变事件参数
    /// </summary>
    public class OutputFormatChangedEventArg : EventArgs
    {
        /// <summary>
        /// 输出格式枚举
        /// </summary>
        public OutputFormatEnum OutputFormat { get; set; }
    }
}
