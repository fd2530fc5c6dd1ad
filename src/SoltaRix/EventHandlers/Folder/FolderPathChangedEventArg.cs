using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹目录改变事件参数
    /// </summary>
    public class FolderPathChangedEventArg : EventArgs
    {
        /// <summary>
        /// 新路径
        /// </summary>
        public string NewPath { get; set; }
    }
}
