using System;
using System.Windows.Media;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 白边颜色通知
    /// </summary>
    public class WhiteBorderColorChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 白边颜色
        /// </summary>
        public SolidColorBrush WhiteBackColor { get; set; }

        #endregion
    }
}
