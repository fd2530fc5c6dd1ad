// P/Invoke wrapper of the vendor's image-to-PDF/TIF converter (CmConvert.dll, a native binary that is not rebuilt here):
// declarations with the signatures SoltaRix's callers use.
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 厂商的 PDF/TIF 合成库:先逐个加入图片,再合成
    /// </summary>
    public static class CmConvertHelper
    {
        private const string CMCONVERT_DLL_PATH = "CmConvert.dll";

        /// <summary>
        /// 加入一张要合成 PDF 的图片
        /// </summary>
        [DllImport(CMCONVERT_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int AddFileToPDFList(string path);

        /// <summary>
        /// 把已加入的图片合成为 PDF,返回错误码(0 为成功)
        /// </summary>
        [DllImport(CMCONVERT_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int ConvertToPDF(string dstPath, int jpgQuality);

        /// <summary>
        /// 加入一张要合成 TIF 的图片
        /// </summary>
        [DllImport(CMCONVERT_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int AddFileToTIFList(string path);

        /// <summary>
        /// 把已加入的图片合成为多页 TIF,返回错误码(0 为成功)
        /// </summary>
        [DllImport(CMCONVERT_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int ConvertToTif(string dstPath);
    }
}
