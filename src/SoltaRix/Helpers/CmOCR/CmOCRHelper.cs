/*
 * Declares managed entry points into a native OCR library and the two progress-callback signatures
 * it accepts. Every import uses the C calling convention and the same relative DLL path, so the
 * library loads at the first call to any of them, and a missing file surfaces then as
 * DllNotFoundException. String parameters use the default ANSI marshalling, and StringBuilder
 * arguments are output buffers the native side writes into. The class keeps no state and enforces
 * no call order.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SoltaRix.Helpers.CmOCR
{
    /// <summary>
    /// The newer callback adds a thread index to the position, page and state of
    /// OldProgressCallBack; both return a bool to the native caller.
    /// </summary>
    public delegate bool ProgressCallBack(int Pos,int Page,int State,int nThreadIndex);
    public delegate bool OldProgressCallBack(int Pos,int Page,int State);
    public static class CmOCRSDKHelper
    {
        /// <summary>
        /// Relative path: the native loader must find the OCR subfolder, or every import below
        /// fails at its first call.
        /// </summary>
        private const string OCRSDK_DLL_PATH = @"OCR\CmOCRSDK_IRIS.dll";

        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_Init();
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_UnInit();
        /// <summary>
        /// A C# long is 64 bits, so count is passed by reference as an 8-byte integer, unlike the
        /// int count of GetFileTypeCount.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetLanguageCount(ref long count);
        /// <summary>
        /// No length is passed, so the caller must give clanguage enough capacity for the name
        /// before the call.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetLanguageName(int index, StringBuilder clanguage);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetFileTypeCount(ref int count);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetFileTypeName(int index, StringBuilder cfileType);

        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_SetCurDirectory(string navigationPath);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_AddFileToRecognizeList(string filePath);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_ConvertToPreTxt(string language);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_ConvertToFile(string filePath, string language);
        /// <summary>
        /// angle is optional in C#: callers may omit it and 0 is passed; like the other longs here
        /// it is 64-bit.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_DetectOrientation(string srcfilePath, string desfilePath, string language, long angle = 0);

        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_IsProgressBarAvailabel(ref bool availabel);
        /// <summary>
        /// A delegate handed to native code must stay referenced on the managed side for as long as
        /// the library may call it, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_RegProgressBarCallBack(ProgressCallBack callbackFun);
        /// <summary>
        /// Binds the same export to the three-argument delegate; the compiler picks the overload by
        /// the delegate type passed.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_RegProgressBarCallBack(OldProgressCallBack callbackFun);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_CancelProcess();

        /// <summary>
        /// strTextLen tells the native side how much it may write, so it should match strText's
        /// capacity; GetBarcodeInfo and RecQuickMark follow the same pattern.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_RecBarcode(int index, string srcfilePath, StringBuilder strText, int strTextLen);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetBarcodeInfoCount();
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetBarcodeInfo(int index, StringBuilder strText, int strTextLen);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_RecQuickMark(int index, string srcfilePath, StringBuilder strText, int strTextLen);
         
        /// <summary>
        /// Each ref bool is marshalled as a 4-byte Win32 BOOL by default, and ucThreshold as a
        /// 4-byte int.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_GetPreprocessingParameters(ref bool bDeskew, ref bool bDetectTextOrientation, ref bool bSmoothColorImage, ref bool bUseFixedThreshold, ref int ucThreshold, ref bool bPerspectiveCorrection);
        /// <summary>
        /// Takes the same six values by value in the getter's order, so a read-modify-write round
        /// trip passes them back unchanged.
        /// </summary>
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_SetPreprocessingParameters(bool bDeskew, bool bDetectTextOrientation, bool bSmoothColorImage, bool bUseFixedThreshold, int ucThreshold, bool bPerspectiveCorrection);
        [DllImport(OCRSDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CmOCRSDK_SetPdfParameter(int type, int count);
    };
}
