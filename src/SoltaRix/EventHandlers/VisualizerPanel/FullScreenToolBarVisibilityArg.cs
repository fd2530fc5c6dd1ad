using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 全屏的时候是否显示全屏的工具
    /// </summary>
    public class FullScreenToolBarVisibilityArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 全屏工具条是否显示
        /// </summary>
        public bool IsShow { get; set; }

        #endregion
    }
}
