/*
 * Event data pairing a folder item key with a native pointer, both set through the constructor.
 */
using System;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹更新时使用指针更新的事件参数
    /// </summary>
    public class FolderUpdateItemByIntPtrEventArg : EventArgs
    {
        /// <summary>
        /// The pointer is stored exactly as passed, and this class never frees it.
        /// </summary>
        public IntPtr SrcIntPtr { get; set; }
        public string ItemKey { get; set; }

        public FolderUpdateItemByIntPtrEventArg(IntPtr src, string key)
        {
            SrcIntPtr = src;
            ItemKey = key;
        }
    }
}
