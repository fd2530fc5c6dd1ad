using System;
using SoltaRix.Models.TempFile;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹删除文件时触发的事件参数
    /// </summary>
    public class FolderDeleteItemEventArg : EventArgs
    {
        /// <summary>
        /// new一个 文件夹删除文件时触发的事件参数
        /// </summary>
        /// <param name="itemKey">文件的key</param>
        public FolderDeleteItemEventArg(string itemKey)
        {
            // Only the key is set here. ItemPath stays null unless the raiser assigns it after
            // construction.
            this.ItemKey = itemKey;
        }

        /// <summary>
        /// 文件的key
        /// </summary>
        public string ItemKey { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string ItemPath { get; set; }
    }
}
