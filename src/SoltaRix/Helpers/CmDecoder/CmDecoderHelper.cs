using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmDecoder
{
    /// <summary>
    /// P/Invoke wrapper for the native decoder. Every import is Cdecl and must match the native
    /// exports, or the stack is unbalanced. The _CSharp functions return no results directly, so
    /// the native side keeps them between calls. The order is decode, then read the count, then
    /// read each index from 0. Calls from different threads would mix results. When calling
    /// process_getBarcodeInfo_CSharp, pass the StringBuilder's Capacity as strTextLen.
    /// </summary>
    class CmDecoderHelper
    {
        #region 条码识别
        /// <summary>
        /// Relative path resolved by the runtime's native library probing. A missing file surfaces
        /// as DllNotFoundException on the first call, not at startup.
        /// </summary>
        const string SDK_DLL_PATH = "CmDecoder\\CmDecoder.dll";

        /// <summary> 
        /// 条码位置、类型、识别字符的结构体
        /// </summary>

        public struct BarcodeInfo
        {
            /// <summary> 
            /// 条码类型
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string cbarcodeType;

            /// <summary> 
            /// 条码识别字符
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string cbarcodeRet;

            /// <summary> 
            /// 条码x坐标。保留。
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I4)]
            public int[] x;

            /// <summary> 
            /// 条码y坐标。保留。
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I4)]
            public int[] y;

            /// <summary> 
            /// 条码类型大小
            /// </summary>
            public int cbarcodeTypeSize;

            /// <summary> 
            /// 条码识别号码大小
            /// </summary>
            public int cbarcodeRetSize;
        }



        /// <summary>
        /// The marshaller requires infos to be exactly 64 elements, and each entry's x and y
        /// exactly 4, or it throws ArgumentException. Fill these before passing by ref. Strings are
        /// Ansi by default, so one BarcodeInfo is 256+1024+16+16+8 = 1320 bytes. The whole list is
        /// 64×1320+4 = 84484 bytes, copied in and out on every call. Longer strings are cut to 255
        /// and 1023 characters.
        /// </summary>
        public struct BarcodeInfoList
        {
            /// <summary> 
            ///  一次性搜索最大条码数量是64。
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.Struct)]
            public BarcodeInfo[] infos;

            /// <summary> 
            ///  一次性搜索最大条码数量是64。所以更大的个数没有效果。
            /// </summary>
            public int nbarcodeInfoCount;
        }


        /// <summary> 
        /// 识别一组条码
        /// </summary>
        /// <param name="data">源图像的指针</param>
        /// <param name="width">图像的宽度</param>
        /// <param name="height">图像的高度</param>
        /// <param name="nChannel">通道数（黑白：1；RGB: 3）</param>
        /// <param name="infos">识别内容及码值，具体参见BarcodeInfo。</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int process_codes2multi(
                IntPtr data,
                int width,
                int height,
                int nChannel,
                ref BarcodeInfoList infos);


        /// <summary> 
        /// 识别一组条码C#使用, 需要从C++ API中封装一层函数
        /// </summary>
        /// <param name="data">源图像的指针</param>
        /// <param name="width">图像的宽度</param>
        /// <param name="height">图像的高度</param>
        /// <param name="nChannel">通道数（黑白：1；RGB: 3）</param>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern void process_codes2multi_CSharp(
                IntPtr data,
                int width,
                int height,
                int nChannel);

        /// <summary> 
        /// 获取识别识别到的条码个数,需要从C++ API中封装一层函数
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int process_getResultCount_CSharp();

        /// <summary> 
        /// 获取识别到的条码的信息,需要从C++ API中封装一层函数
        /// </summary>
        /// <param name="index">第几个识别对象，从0开始。</param>
        /// <param name="strText">返回的条码数值或字符串</param>
        /// <param name="strTextLen">字符串缓冲区长度</param>
        /// <param name="codeType">条码类型</param>
        /// <returns>指定Index的条码信息</returns>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool process_getBarcodeInfo_CSharp(int index, StringBuilder strText, int strTextLen, int codeType);
        #endregion
    }
}
