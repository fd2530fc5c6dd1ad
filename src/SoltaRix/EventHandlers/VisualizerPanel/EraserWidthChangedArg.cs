/*
 * Event payload carrying one double, EraserWidth, which its comment calls the eraser's width.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class EraserWidthChangedArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 橡皮的宽
        /// </summary>
        public double EraserWidth { get; set; }

        #endregion
    }
}
