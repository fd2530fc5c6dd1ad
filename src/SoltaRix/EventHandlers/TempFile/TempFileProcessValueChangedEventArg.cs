using System;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件加载流程值改变事件参数
    /// </summary>
    public class TempFileProcessValueChangedEventArg : EventArgs
    {
        /// <summary>
        /// 流程总数
        /// </summary>
        public int Total { get; set; }
        /// <summary>
        /// 流程值
        /// </summary>
        public int ProcessValue { get; set; }
    }
}
