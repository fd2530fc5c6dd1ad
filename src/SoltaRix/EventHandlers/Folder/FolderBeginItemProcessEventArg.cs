using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹内文件开始执行处理时触发的事件参数
    /// </summary>
    public class FolderBeginItemProcessEventArg : EventArgs
    {
        /// <summary>
        /// new一个 文件夹内文件开始执行处理时触发事件的参数
        /// </summary>
        /// <param name="itemKey">文件的key</param>
        public FolderBeginItemProcessEventArg(string itemKey)
        {
            // The key is stored as given, null included, and the public setter can still replace
            // it later.
            this.ItemKey = itemKey;
        }

        /// <summary>
        /// 文件的key
        /// </summary>
        public string ItemKey { get; set; }
    }
}
