using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 定时改变事件参数
    /// </summary>
    public class TimingChangedEventArg : EventArgs
    {
        /// <summary>
        /// 定时枚举
        /// </summary>
        public TimingEnum Timing { get; set; }
    }
}
