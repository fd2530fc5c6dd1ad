using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 当前 Windows 的显示 DPI
    /// </summary>
    public static class DpiHelper
    {
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// 当前 Windows 的 DPI(X 为水平,Y 为垂直;96 为 100%)
        /// </summary>
        /// <returns></returns>
        public static Point GetCurrentWindowsDPI()
        {
            IntPtr hdc = GetDC(IntPtr.Zero);
            try
            {
                return new Point(GetDeviceCaps(hdc, LOGPIXELSX), GetDeviceCaps(hdc, LOGPIXELSY));
            }
            finally
            {
                ReleaseDC(IntPtr.Zero, hdc);
            }
        }
    }
}
