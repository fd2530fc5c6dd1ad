using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 文件栏状态通知事件
    /// </summary>
    public class FolderStateEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否显示文件栏
        /// </summary>
        public bool IsShow { get; set; }

        #endregion
    }
}
