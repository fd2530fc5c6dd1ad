/*
 * Event payload carrying one double, Resolution, which its comment calls the canvas resolution.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class CanvasResolutionChangedArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 画布的分辨率
        /// </summary>
        public double Resolution { get; set; }
        #endregion

    }
}
