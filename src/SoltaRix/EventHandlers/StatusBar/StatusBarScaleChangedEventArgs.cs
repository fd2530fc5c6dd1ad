/*
 * Event data carrying a scale value. With no access modifier, the class is internal to its
 * assembly.
 */
using System;

namespace SoltaRix.EventHandlers.StatusBar
{
    class StatusBarScaleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 缩放值
        /// </summary>
        public double Scale { get; set; }
    }
}
