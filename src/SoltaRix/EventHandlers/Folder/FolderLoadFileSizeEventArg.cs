/*
 * Event data carrying the key of the folder item whose file size is loaded.
 */
using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹加载文件大小的事件参数
    /// </summary>

    public class FolderLoadFileSizeEventArg : EventArgs
    {
        public string ItemKey { get; set; }
    }
}
