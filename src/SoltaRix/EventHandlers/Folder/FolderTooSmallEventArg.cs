/*
 * Event data for the folder-too-small event, carrying an item key and a path.
 */
using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹太小触发小事件参数
    /// </summary>
    public class FolderTooSmallEventArg : EventArgs
    {
        public string ItemKey { get; set; }
        public string Path { get; set; }
    }
}
