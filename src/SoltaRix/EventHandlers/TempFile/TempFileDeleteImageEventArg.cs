using System;
using System.Collections.Generic;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 删除文件夹中某一页事件参数
    /// </summary>
    public class TempFileDeleteImageEventArg : EventArgs
    {
        /// <summary>
        /// 删除的文件夹里图片的路径
        /// </summary>
        public List<string> DeletePath { get; set; }
    }
}
