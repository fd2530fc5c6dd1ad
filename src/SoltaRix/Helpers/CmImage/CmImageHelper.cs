// P/Invoke wrapper of the vendor's CmImage library (CmImage.dll, a native binary that is not rebuilt here):
// declarations with the signatures SoltaRix's callers use.
using System;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 图像处理库
    /// </summary>
    public static class CmImageHelper
    {
        /// <summary>
        /// Every extern in this class binds to this bare file name with Cdecl calls and ANSI
        /// strings. The DLL must be on the loader's search path, and path characters outside the
        /// system code page do not survive marshaling. The IntPtr values returned are native image
        /// handles, and mcvReleaseImage is the declared counterpart for freeing them. Bool results
        /// marshal as 4-byte Win32 BOOL values. The default interpolation of mcvResize is compiled
        /// into each call site.
        /// </summary>
        private const string CMIMAGE_DLL_PATH = "CmImage.dll";

        /// <summary>
        /// 读取图片(宽高为 0 时按原尺寸)
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvLoadImage(string path, int width, int height);

        /// <summary>
        /// 保存图片
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvSaveImage(string path, IntPtr src, int xDpi, int yDpi, int quality, bool isGray);

        /// <summary>
        /// 释放图像
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern void mcvReleaseImage(IntPtr src);

        /// <summary>
        /// 复制图像
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvClone(IntPtr src);

        /// <summary>
        /// 缩放
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvResize(IntPtr src, int width, int height, float scale, int interpolation = 1);

        /// <summary>
        /// 按旋转矩形(MRectR)裁切
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvCutR2(IntPtr src, IntPtr rectR);

        /// <summary>
        /// 四边形梯形校正
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvKeystoneCorrection(IntPtr src, MPoint[] points);

        /// <summary>
        /// 检测文档矩形
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvDetectRect(IntPtr src, ref float angle, IntPtr points, IntPtr rectR);

        /// <summary>
        /// 检测多个矩形(MRectRArray)
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvRect_Detection_beta(IntPtr src, IntPtr rectRArray);

        /// <summary>
        /// 图片类型识别(文字/图片)
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvPictureClassification_text(IntPtr src, ref int type);

        /// <summary>
        /// 色彩转换
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvRGB2Color_1(IntPtr src, int type);

        /// <summary>
        /// 最佳阈值二值化
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvOptimalThreshold(IntPtr src);

        /// <summary>
        /// 自适应二值化
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvAdaptiveThreshold2(IntPtr src);

        /// <summary>
        /// 灰度
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvGrayStyle(IntPtr src);

        /// <summary>
        /// 票据增强
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvBillDocumentEnhance(IntPtr src);

        /// <summary>
        /// 文档增强
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvDocumentEnhance(IntPtr src);

        /// <summary>
        /// 三合一增强
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvEnhancement3In1(IntPtr src, int dpi, bool isColor);

        /// <summary>
        /// 亮度均衡
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvBrightBalance(IntPtr src, int type);

        /// <summary>
        /// 去除颜色
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvColorDropout(IntPtr src, int color, int range);

        /// <summary>
        /// 特效(马赛克等)
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvPSEffectEx(IntPtr src, int type, MRect rect);

        /// <summary>
        /// 多区域特效
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvPSEffectEx2(IntPtr src, int type, IntPtr rects, int count);

        /// <summary>
        /// 旋转
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvRotateImage(IntPtr src, float angle);

        /// <summary>
        /// 翻转
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvFlip(IntPtr src, int type);

        /// <summary>
        /// 边缘修复
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvFillBorder(IntPtr src, int dpi, int size, int type, int r, int g, int b);

        /// <summary>
        /// 去除装订孔
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvPunchHold(IntPtr src, bool isColor, bool isFill, int r, int g, int b);

        /// <summary>
        /// 合并两张图
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvMergerImage(IntPtr left, IntPtr right, bool isFit, bool isVertical);

        /// <summary>
        /// 加水印
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvWaterMark2(IntPtr src, string content, string fontFamily, int fontSize, int r, int g, int b, int opacity, int position);

        /// <summary>
        /// 书本增强
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvBookStretch_Enhance(IntPtr src);

        /// <summary>
        /// 书本修补
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvBookStretch_inpaint(IntPtr src, int type);

        /// <summary>
        /// 书本边缘检测(MBookInfo)
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool mcvBookStretch_Getlandamarks(IntPtr left, IntPtr right, IntPtr leftBookInfo, IntPtr rightBookInfo);

        /// <summary>
        /// 书本展平
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvBookStretch_landamarksStretch(IntPtr left, IntPtr right, IntPtr leftInfoOld, IntPtr leftInfo, IntPtr rightInfoOld, IntPtr rightInfo, bool isRemoveFinger);

        /// <summary>
        /// 双页书本展平
        /// </summary>
        [DllImport(CMIMAGE_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern IntPtr mcvBookStretch_landamarksStretch_double(IntPtr src, IntPtr leftBookInfo, IntPtr rightBookInfo, bool isDouble, int centerLine, int angle);

        /// <summary>
        /// 按原尺寸读取图片
        /// </summary>
        public static IntPtr mcvLoadImage(string path)
        {
            // The literal zeros are int, so overload resolution picks the int extern directly
            // rather than the long overload below. Following the extern's comment, 0 × 0 means the
            // image loads at its original size.
            return mcvLoadImage(path, 0, 0);
        }

        /// <summary>
        /// 读取图片(宽高为 0 时按原尺寸)
        /// </summary>
        public static IntPtr mcvLoadImage(string path, long width, long height)
        {
            // The casts matter. Without them the call would bind back to this long overload and
            // recurse without end. In an unchecked context, values beyond the int range lose their
            // high bits instead of throwing, so 4294967297 arrives as 1.
            return mcvLoadImage(path, (int)width, (int)height);
        }
    }
}
