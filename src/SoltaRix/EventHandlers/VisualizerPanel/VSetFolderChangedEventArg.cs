using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 设置文件夹变化事件参数
    /// </summary>
    public class VSetFolderChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 路径
        /// </summary>
        public string FolderPath { get; set; }

        #endregion
    }
}
