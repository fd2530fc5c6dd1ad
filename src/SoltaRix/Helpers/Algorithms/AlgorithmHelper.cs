/*
 * P/Invoke entry points into a native detection library. The two detectors take a pointer to raw
 * pixel data with its width, height and channel count, and write their findings as text into a
 * caller-supplied StringBuilder. The caller must give that StringBuilder enough capacity, because
 * its capacity sets the size of the marshaled output buffer.
 */
namespace SoltaRix.Helpers.Algorithms
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// 手势/桌面检测算法库(厂商原生DLL)的P/Invoke声明
    /// </summary>
    public static class AlgorithmHelper
    {
        /// <summary>
        /// Every declaration here loads from this relative path, so the DLL must sit in an
        /// Algorithm subfolder that the loader can resolve.
        /// </summary>
        private const string DllName = @"Algorithm\Algorithm.dll";

        /// <summary>
        /// 两指检测: 检测到手返回非0, result 为 "x1,y1,x2,y2"
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int Hand_detection(IntPtr data, int width, int height, int channels, StringBuilder result);

        /// <summary>
        /// 桌面卡片检测: result 为检测框的点坐标
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int Desktop_detection(IntPtr data, int width, int height, int channels, StringBuilder result);

        /// <summary>
        /// 保存魔法书写的图像
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int Save_Hand_write(string path);
    }
}
