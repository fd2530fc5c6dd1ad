/*
 * Event payload with window width and height as public fields.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 窗口大小变化
    /// </summary>
    public class WindowSizeChangedEventArg : EventArgs
    {
        #region 属性       
        
        /// <summary>
        /// Both fields stay 0 unless the sender assigns them.
        /// </summary>
        public double WinWidth = 0;
       
        public double WinHeight = 0;

        #endregion
    }
}
