/*
 * Event data naming the window to close.
 */
using System;
using System.Windows;

using SoltaRix.Enums.SubWindows;

namespace SoltaRix.EventHandlers.SubWindows
{
    public class CloseWindowEventArg : EventArgs
    {
        /// <summary>
        /// 窗口对象
        /// </summary>
        public Window CloseWindow { get; set; }

        /// <summary>
        /// This public field defaults to true, and a sender sets it to false to say that temporary
        /// data needs no cleanup.
        /// </summary>
        public bool IsNeedCleaUpTempData = true;
    }
}
