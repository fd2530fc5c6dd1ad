using System;
using System.Collections.Generic;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 图片复印导出结果 事件参数
    /// </summary>
    public class PhotocopyExportEventArgs : EventArgs
    {
        /// <summary>
        /// 是否导出成功 标示
        /// </summary>
        public bool IsExportSuccess { get; set; }

        /// <summary>
        /// 导出文件的目的路径
        /// </summary>
        public string DestPath { get; set; }

        /// <summary>
        /// 导出 源文件列表
        /// </summary>
        public List<string> SrcPathList { get; set; }
    }
}
