using System;

namespace SoltaRix.EventHandlers.SubWindows
{
    /// <summary>
    /// 一键分享图片到云端处理进度状态事件
    /// </summary>
    public class ShareImageProStatusEventArg : EventArgs
    {
        /// <summary>
        /// 总数
        /// </summary>
        public double Count { get; set; }
        /// <summary>
        /// 已处理总数
        /// </summary>
        public double ProcessedCount { get; set; }
    }
}
