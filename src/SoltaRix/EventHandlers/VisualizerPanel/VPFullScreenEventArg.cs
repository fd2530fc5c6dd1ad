using System;
using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// Visualizer播放界面是否需要全屏
    /// </summary>
    public class VPFullScreenEventArg:EventArgs
    {
        #region 属性

        /// <summary>
        /// 显示全屏状态
        /// </summary>
        public SoltarixDisplayType SoltarixDisplayType { get; set; }
        #endregion
    }
}
