using System;
using System.Collections.Generic;

namespace SoltaRix.EventHandlers.Folder
{
    /// <summary>
    /// 文件夹里的图片路径更新 事件参数  
    /// </summary>
    public class FolderUpdateImageSrcEventArg : EventArgs
    {
        /// <summary>
        /// 要更新的图片Key 
        /// </summary>
        public List<string> ItemKeys =new List<string>();
    }
}
