using System;

using SoltaRix.Models.TempFile;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹的 SelectedItem 改变时 触发的事件参数
    /// </summary>
    public class FolderSelectedChangedEventArg : EventArgs
    {
        /// <summary>
        /// 当期选中的文件实体
        /// </summary>
        public FileModel CurrentFile { get; set; }
    }
}
