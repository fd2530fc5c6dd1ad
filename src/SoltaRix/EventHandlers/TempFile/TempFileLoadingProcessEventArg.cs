using System;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件加载流程中事件参数
    /// </summary>
    public class TempFileLoadingProcessEventArg : EventArgs
    {
        /// <summary>
        /// 流程文本
        /// </summary>
        public string ProcessText { get; set; }
    }
}
