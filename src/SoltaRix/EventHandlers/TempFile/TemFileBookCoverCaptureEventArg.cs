using System;

using SoltaRix.Enums.FolderView;
using SoltaRix.Models.TempFile;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 教材封面捕获事件参数
    /// </summary>
    public class TemFileBookCoverCaptureEventArg : EventArgs
    {
        /// <summary>
        /// 操作命令
        /// </summary>
        public OperationType OpType { get; set; }
        /// <summary>
        /// 每页对象
        /// </summary>
        public BasePageModel FileModel { get; set; }
    }
}
