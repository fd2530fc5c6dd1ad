using System;

using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹添加文件时触发的事件参数
    /// </summary>
    public class FolderAddItemEventArg : EventArgs
    {
        /// <summary>
        /// new一个 文件夹添加文件时触发的事件参数
        /// </summary>
        public FolderAddItemEventArg() { }

        /// <summary>
        /// new一个 文件夹添加文件时触发的事件参数
        /// </summary>
        /// <param name="itemKey">文件的key</param>
        public FolderAddItemEventArg(string itemKey)
        {
            // This overload sets only the key. IsImage, IsProcess, ItemPath and ModelType keep
            // their defaults until the raiser assigns them.
            this.ItemKey = itemKey;
        }

        /// <summary>
        /// 文件的key
        /// </summary>
        public string ItemKey { get; set; }

        /// <summary>
        /// 是否图片
        /// </summary>
        public bool IsImage { get; set; }

        /// <summary>
        /// 是否进度
        /// </summary>
        public bool IsProcess { get; set; }
        /// <summary>
        /// 文件本地路径
        /// </summary>
        public string ItemPath { get; set; }

        /// <summary>
        /// 表示存在漏掉的文件，是否需要添加文件数量或更新
        /// </summary>
        public bool IsAddAndUpdateNumber { get; private set; }

        /// <summary>
        /// 对ID编码，用于解析数据库中的模式（书、小书、图片）
        /// </summary>
        public int ModelType { get; set; }

        /// <summary>
        /// 当存在无显示的文件时，载入数据
        /// </summary>
        public void InitalizationWhenExistFile(string path, bool isImage)
        {
            this.ItemPath = path;
            this.IsImage = isImage;
            // IsAddAndUpdateNumber has a private setter, so this method is the only way it becomes
            // true. Otherwise it stays false.
            this.IsAddAndUpdateNumber = true;
        }
    }
}
