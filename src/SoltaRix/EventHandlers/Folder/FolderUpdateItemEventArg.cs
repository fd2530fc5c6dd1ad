/*
 * Event data for updating a folder item. IsUpdateName can be set only through a constructor.
 */
using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹更新文件触发时的事件参数
    /// </summary>
    public class FolderUpdateItemEventArg : EventArgs
    {
        /// <summary>
        /// new一个 文件夹更新文件触发时的事件参数
        /// </summary>
        /// <param name="itemKey">文件的Key</param>
        public FolderUpdateItemEventArg(string itemKey)
        {
            this.ItemKey = itemKey;
            // Building the event from a key always asks for the name to be updated.
            this.IsUpdateName = true;
        }

        /// <summary>
        /// Builds the event without a key or path, so ItemKey and ItemPath stay null unless they
        /// are assigned afterwards.
        /// </summary>
        public FolderUpdateItemEventArg(bool isUpdateName)
        {
            this.IsUpdateName = isUpdateName;
        }

        /// <summary>
        /// 文件的Key
        /// </summary>
        public string ItemKey { get; set; }

        public string ItemPath { get; set; }

        /// <summary>
        /// 是否更新名称
        /// </summary>
        public bool IsUpdateName { get; private set; }
    }
}
