using System;
using System.Collections.Generic;
using SoltaRix.Enums.FolderView;
using SoltaRix.Models.TempFile;
using MToolkit.Controls.Transforms;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件集合改变事件参数
    /// </summary>
    public class TempFileCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 操作命令
        /// </summary>
        public OperationType Operation { get; set; }
        /// <summary>
        /// 文件对象
        /// </summary>
        public BasePageModel FileModel { get; set; }
        /// <summary>
        /// 删除的文件夹里图片的路径
        /// </summary>
        public List<string> DeletePath { get; set; }

    }

}
