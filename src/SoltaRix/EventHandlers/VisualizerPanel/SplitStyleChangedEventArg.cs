/*
 * Event payload carrying one VisualPreviewEnum value, Style, which its comment calls the
 * split-screen style.
 */
using System;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class SplitStyleChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 画面分割样式
        /// </summary>
        public VisualPreviewEnum Style { get; set; }

        #endregion
    }
}
