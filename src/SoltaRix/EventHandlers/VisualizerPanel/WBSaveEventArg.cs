using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 保存白边通知
    /// </summary>
    public class WBSaveEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 保存路径
        /// </summary>
        public string SavePath { get; set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        public FileTypeEnum FileType { get; set; }
        #endregion
    }
}
