using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 保存单张白边事件
    /// </summary>
    public class SaveOneWhiteBorderEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 索引
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 保存的路径
        /// </summary>
        public string SavePath { get; set; }
        #endregion
    }
}
