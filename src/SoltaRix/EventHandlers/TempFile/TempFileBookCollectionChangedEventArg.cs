using System;

using SoltaRix.Enums.FolderView;
using SoltaRix.Models.TempFile;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件—书模式集合改变事件参数
    /// </summary>
    public class TempFileBookCollectionChangedEventArg : EventArgs
    {
        /// <summary>
        /// 操作命令
        /// </summary>
        public OperationType OpType { get; set; }
        /// <summary>
        /// 书对象
        /// </summary>
        public BookPageModel BookPage { get; set; }
    }
}
