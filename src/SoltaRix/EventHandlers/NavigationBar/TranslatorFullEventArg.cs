using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 弹出取词翻译窗口
    /// </summary>
    public class TranslatorFullEventArg:EventArgs
    {
        /// <summary>
        /// 展示的类型
        /// </summary>
        public SoltarixDisplayType DisplayType { get; set; }
    }
}
