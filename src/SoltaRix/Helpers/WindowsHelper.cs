/*
 * Exposes the Win32 GetWindowRect call with a matching RECT, and copies a screen region into a new
 * bitmap.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 窗口位置与屏幕截图
    /// </summary>
    public class WindowsHelper
    {
        /// <summary>
        /// 窗口矩形(屏幕像素)
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// 截取屏幕上的一块区域
        /// </summary>
        public static Bitmap CaptureScreen(int x, int y, int width, int height)
        {
            // The caller owns the returned bitmap and must dispose it. A width or height of zero
            // or less makes the Bitmap constructor throw.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The copy goes from screen point (x, y) to the bitmap origin, so the bitmap's
                // top-left is that screen point.
                graphics.CopyFromScreen(x, y, 0, 0, new Size(width, height));
            }
            return bitmap;
        }
    }
}
