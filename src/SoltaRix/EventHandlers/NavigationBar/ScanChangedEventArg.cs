using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 扫描改变事件参数
    /// </summary>
    public class ScanChangedEventArg : EventArgs
    {
        /// <summary>
        /// 单双扫描枚举
        /// </summary>
        public ScanEnum Scan { get; set; }
    }
}
