using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 自动取词翻译 处理状态改变事件参数
    /// true ==》 处理状态 框
    /// false ==》 没处理状态 框
    /// </summary>
    public class AutoFigTranslatingStateEventArg : EventArgs
    {
        /// <summary>
        /// 表示 翻译是否处在进行中状态
        /// </summary>
        public bool IsOpen { get; set; }
    }
}
