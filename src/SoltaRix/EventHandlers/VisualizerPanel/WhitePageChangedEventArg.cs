using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 白边改变事件
    /// </summary>
    public class WhitePageChangedEventArg : EventArgs
    {
        /// <summary>
        /// 页面索引
        /// </summary>
        public int Index { get; set; }
    }
}
