using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 保存图片画笔
    /// </summary>
    public class SaveImageStrokesEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 路径
        /// </summary>
        public string Path { get; set; }

        #endregion
    }
}
