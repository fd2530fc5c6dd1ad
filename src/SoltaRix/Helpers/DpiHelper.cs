/*
 * Reads the screen DPI through a GDI+ Graphics made from the null window handle, returning the X
 * and Y values in a WPF Point.
 */
using System;
using System.Drawing;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 屏幕 DPI
    /// </summary>
    public class DpiHelper
    {
        /// <summary>
        /// 当前屏幕的 DPI(X、Y)，96 为 100%
        /// </summary>
        public static System.Windows.Point GetCurrentWindowsDPI()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return new System.Windows.Point(graphics.DpiX, graphics.DpiY);
            }
        }
    }
}
