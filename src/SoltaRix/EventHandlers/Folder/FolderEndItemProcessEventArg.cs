using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹内文件结束执行处理时触发的事件参数
    /// </summary>
    public class FolderEndItemProcessEventArg : EventArgs
    {
        /// <summary>
        /// new一个 文件夹内文件结束执行处理时触发的事件参数
        /// </summary>
        /// <param name="itemKey">文件的key</param>
        /// <param name="isUpdateAndNumber">是否需要更新文件数量</param>
        public FolderEndItemProcessEventArg(string itemKey, bool isUpdateAndNumber)
        {
            this.ItemKey = itemKey;
            // IsUpdateAndNumber has a private setter, so this constructor argument alone decides
            // it. It cannot change once the argument is built.
            this.IsUpdateAndNumber = isUpdateAndNumber;
        }

        /// <summary>
        /// 文件的key
        /// </summary>
        public string ItemKey { get; set; }

        /// <summary>
        /// 表示存在漏掉的文件，是否需要添加文件数量或更新
        /// </summary>
        public bool IsUpdateAndNumber { get; private set; }


    }
}
