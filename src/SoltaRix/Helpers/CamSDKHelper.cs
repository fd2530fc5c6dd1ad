/*
 * Declares the managed entry points into a native camera and scanner library, so the rest of the
 * program can call it as ordinary static methods. Each declaration binds to an exported function
 * by name, uses the cdecl calling convention and, in most cases, returns an int result code while
 * writing data back through ref parameters, caller-sized StringBuilder buffers or returned
 * pointers. Nearly every call names its device by an integer index, and the count, query, open,
 * close and setting calls all share that index. Callback registrations hand managed delegates to
 * native code, so the caller must keep each delegate referenced for as long as the library may
 * invoke it. A marshaled function pointer does not keep its delegate alive, and a collected
 * delegate crashes on the next callback.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// The library is loaded on the first call to any of these methods, not when the class is first
    /// touched. That first call is also where a missing or unloadable library surfaces, as a
    /// DllNotFoundException or BadImageFormatException.
    /// </summary>
    public static class CamSDKHelper
    {
        /// <summary>
        /// This flag is static, so one value is shared by the whole process, and assignments are
        /// not synchronized between threads.
        /// </summary>
        public static bool IsUnit { get; set; }                                                           //true:相机 false :扫描仪 
        
        //SDK dll路径
        private const string SDK_DLL_PATH = "CamSDK\\CmCapture4.dll";

        #region SDK api
#region 初始化SDK库

        /// <summary>
        /// Cdecl makes the caller pop the arguments, which must match how the library exports its
        /// functions. A mismatch corrupts the stack rather than failing cleanly. The same
        /// discoverType parameter also appears on camDiscoverByType.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camInitCameraLib")]
        public static extern int camInitCameraLib(int discoverType);

        /// <summary>
        /// The returned int reports success or failure of the format change. The format value
        /// itself is not echoed back.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetPreviewImageFormat")]
        public static extern int camSetPreviewImageFormat(long nType);

        /// <summary>
        /// Takes no device index, so it acts on the library as a whole rather than on one opened
        /// device.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camUnInitCameraLib")]
        public static extern int camUnInitCameraLib();

        /// <summary>
        /// A bool return without MarshalAs is read as a 4-byte Win32 BOOL, so any nonzero value
        /// from the library becomes true.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camCheckLicense")]
        public static extern bool camCheckLicense();

        /// <summary>
        /// No CharSet is given, and the C# default is Ansi. The key therefore reaches the library
        /// as a null-terminated string in the system ANSI code page, and characters outside that
        /// page are replaced during conversion.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetCmImageKeyStr")]
        public static extern int camSetCmImageKeyStr(string  key);


#endregion

#region Device Operation
        
        /// <summary>
        /// The ref parameter passes a pointer to the caller's int, which the library fills with the
        /// count. The return value is a separate status code. Callers should read count only after
        /// checking that status, because a failed call may leave count at whatever the caller put
        /// there.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevCount")]
        public static extern int camGetDevCount(ref int count);
        
        /// <summary>
        /// Like the other index-based queries, the type arrives through the ref parameter while the
        /// return value carries the status. Both must be checked separately.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevType")]
        public static extern int camGetDevType(int index, ref int type);

        /// <summary>
        /// The parameter is named type but receives the camera mode for the given index. It is
        /// written through the pointer exactly as in camGetDevType.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetCamMode")]
        public static extern int camGetCamMode(int index, ref int type);
        
        /// <summary>
        /// Reports the wireless mode of a device through wlanMode. The int return is only the
        /// status of the query.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetWlanMode")]
        public static extern int camGetWlanMode(int devIndex, ref int wlanMode);

       //camGetDevName
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevName", CharSet = CharSet.Ansi)]
        public static extern IntPtr camGetDevName(int index);
        //camGetDevVid
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevVid", CharSet = CharSet.Ansi)]
        public static extern int camGetDevVid(int devIndex, StringBuilder strVid);
        ////camGetDevPid
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevPid", CharSet = CharSet.Ansi)]
        public static extern int camGetDevPid(int devIndex, StringBuilder strPid);

        ////camGetDevDimension
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevDimension", CharSet = CharSet.Ansi)]
        public static extern int camGetDevDimension(int devIndex, StringBuilder strType);
        //camGetResolutionCount
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetResolutionCount")]
        public static extern int camGetResolutionCount(int index, int formatIndex, ref int count);
        ////camGetResolution
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetResolution")]
        public static extern int camGetResolution(int index, int formatIndex,int resolutionIndex,
            ref int width, ref int height);
        //camGetResolutionFPS
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetResolutionFPS")]
        public static extern int camGetResolutionFPS(int index, int formatIndex, int resolutionIndex,
            ref int width, ref int height, ref int minFPS,ref int maxFPS,ref bool isReal);
        //camSetResolution
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetResolution")]
        public static extern int camSetResolution(int index, int width, int height);

        //camSetResolutionFPS
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetResolutionFPS")]
        public static extern int camSetResolutionFPS(int index, int width, int height,int Fps);

        ////camGetCurResolution
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetCurResolution")]
        public static extern int camGetCurResolution(int index,ref int subtype, ref int width, ref int height);

        //camGetCurResolutionFPS
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetCurResolutionFPS")]
        public static extern int camGetCurResolutionFPS(int index, ref int subtype, ref int width, ref int height, ref int fps,ref bool isReal);

        //camGetMediaTypeCount
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetMediaTypeCount")]
        public static extern int camGetMediaTypeCount(int index, ref int count);

        ////camGetMediaTypeName
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetMediaTypeName", CharSet = CharSet.Ansi)]
        public static extern IntPtr camGetMediaTypeName(int index, int formatIndex);
        //camSetMediaType
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetMediaType")]
        public static extern int camSetMediaType(int index, int formatIndex);
        //camIsStillPin
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camIsStillPin")]
        public static extern bool camIsStillPin(int devIndex);

        //camGetFwVersion
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetFwVersion")]
        public static extern int camGetFwVersion(int devIndex,StringBuilder cVersion);
        ////camGetDevSN
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevSN")]
        public static extern IntPtr camGetDevSN(long devIndex);

        /// <summary>
        /// Unlike camGetDevSN, which returns a raw pointer that the runtime neither copies nor
        /// frees, this variant writes into a StringBuilder. The marshaler passes a writable ANSI
        /// buffer sized to the builder's Capacity and copies the text back after the call. The
        /// caller must therefore create the builder with enough capacity, for example new
        /// StringBuilder(64), before calling.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevSNEx")]
        public static extern int camGetDevSNEx(int devIndex,StringBuilder cSn);

        //camGetLensModel
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetLensModel")]
        public static extern int camGetLensModel(int devIndex,StringBuilder cLensModel);

        //camGetCameraModel
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetCameraModel")]
        public static extern int camGetCameraModel(int devIndex, StringBuilder cCameraModel);

        /// <summary>
        /// Subtype, width and height have the same shape as the values reported by
        /// camGetCurResolution and camGetResolution. Passing a pair read from those calls, such as
        /// width 1920 and height 1080, keeps the request to a size the device listed.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camOpenDev")]
        public static extern int camOpenDev(int devIndex, int subtype, int width, int height);

        /// <summary>
        /// Adds a frame rate to camOpenDev. camGetResolutionFPS reports a minFPS and maxFPS for
        /// each listed resolution, which bound the values worth passing here.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camOpenDevFPS")]
        public static extern int camOpenDevFPS(int devIndex, int subtype, int width, int height,int fps);

        /// <summary>
        /// Uses the same device index that was passed to camOpenDev or camOpenDevFPS.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camCloseDev")]
        public static extern int camCloseDev(int devIndex); 

        /// <summary>
        /// The managed name camPause maps to the native camPauseResume, so searches by entry point
        /// will not find it under its managed name. One call covers both directions: isPause true
        /// pauses and false resumes. The bool is marshaled as a 4-byte BOOL.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camPauseResume")]
        public static extern int camPause(int devIndex,bool isPause);

        /// <summary>
        /// The delegate is turned into a native function pointer for the library to call later.
        /// Store it in a field that lives as long as the registration, or the garbage collector may
        /// reclaim it while the pointer is still in use.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camRegCallBackDeviceChange")]
        public static extern int camRegCallBackDeviceChange(DeviceChangedHandle deviceChanged);


        /// <summary>
        /// Same lifetime rule as the device-change callback. The delegate type here differs from
        /// the one camDiscoverByType takes, so the two are not interchangeable.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camRegCallBackDiscoverDevice")]
        public static extern int camRegCallBackDiscoverDevice(CallBackDeviceDiscovered deviceDiscovered);


        /// <summary>
        /// Both strings are marshaled as ANSI by default and are freed by the marshaler after the
        /// call returns. The library must copy them if it needs them later.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetAuthentication")]
        public static extern int camSetAuthentication(int devIndex, string userName, string password);


        //camRegCallBackPreviewImage
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camRegCallBackPreviewImage")]
        public static extern int camRegCallBackPreviewImage(int index, FrameReceivedHandle frameReceived);

        /// <summary>
        /// Starts discovery for one discoverType and reports results through the delegate. That
        /// delegate must stay referenced until discovery can no longer call back.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camDiscoverByType")]
        public static extern int camDiscoverByType(int discoverType,BackDeviceDiscovered discovered);

        /// <summary>
        /// The item name is sent as an ANSI string, and the integer value comes back through
        /// configItemVal. A nonzero status may leave configItemVal unchanged.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetDevModelIntConfig")]
        public static extern int camGetDevModelIntConfig(int devIndex, string configItemName,ref int configItemVal);


        //camAutoFocus
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camAutoFocus")]
        public static extern int camAutoFocus(int index,int focusType);

        //camCaptureImageFile
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camCaptureImageFile")]
        public static extern int camCaptureImageFile(int index, IntPtr path);

#endregion

#region Image processing

        /// <summary>
        /// Sets the automatic crop mode of one device. The chosen behaviour is selected by the
        /// integer cropType.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl,EntryPoint = "camSetImageAutoCrop")]
        public static extern int camSetImageAutoCrop(int index,int cropType);

        /// <summary>
        /// The managed name RotateCapture is bound to the native camSetImageRotateMode. CharSet has
        /// no effect here because no string is passed.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camSetImageRotateMode")]
        public static extern int RotateCapture(int index, int rotateMode);

        /// <summary>
        /// The managed SetCropRectangle is bound to camSetImageCusCropRect. The rectangle is given
        /// by its four edges, not by origin and size. For example, a 200 by 100 area whose top-left
        /// corner is at 10,20 is passed as left 10, top 20, right 210, bottom 120.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetImageCusCropRect")]
        public static extern int SetCropRectangle(int devIndex, int left, int top, int right, int bottom);

        //camGetRectPos
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetRectPos")]
        public static extern int camGetRectPos(int devIndex, IntPtr ptMRectRArray);

        //camGetImageDPI
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetImageDPI")]
        public static extern int camGetImageDPI(int devIndex,ref int xDPI, ref int yDPI);


        /// <summary>
        /// Bound to camSetImageWaterMark. Content and font are converted to ANSI, each bool becomes
        /// a 4-byte BOOL, angle and opacity pass as 32-bit floats, and the colour is split into
        /// separate r, g and b ints. The final flag keeps its declared name isAvailabel.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl,EntryPoint = "camSetImageWaterMark")]
        public static extern int SetImageWatermark(int index, string content, int position,
            int fontSize, string font, bool fItalic, bool fUnderline, bool fWeight,
            float angle, float opacity, int r, int g, int b, bool isAvailabel);

        //camStartAutoCapture
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl,EntryPoint = "camStartAutoCapture")]
        public static extern int camStartAutoCapture(int index, int type, int param, AutoCaptureHandler captureHandle,
            bool detection);

        //camStopAutoCapture
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camStopAutoCapture")]
        public static extern int camStopAutoCapture(int index);

        //camCombineImage
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camCombineImage")]
        public static extern int CombineImage([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "SoltaRix.Helpers.UTF_8MarshalerHelper")]string image1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "SoltaRix.Helpers.UTF_8MarshalerHelper")]string image2,
               [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "SoltaRix.Helpers.UTF_8MarshalerHelper")]string output, int type, int offsetX, int offsetY, int width = 0, int height = 0);


        //camPauseAutoCapture
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camPauseAutoCapture")]
        public static extern int camPauseAutoCapture(int devIndex, int lstyle);

        //camCaptureMJPGFile
        [DllImport(SDK_DLL_PATH, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camCaptureMJPGFile")]
        public static extern int camCaptureMJPGFile(int devIndex, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "SoltaRix.Helpers.UTF_8MarshalerHelper")]string filePathPtr);

        //camShowImageSettingWindow
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camShowImageSettingWindow")]
        public static extern int camShowImageSettingWindow(int devIndex);

        #endregion

#region Video processing

        //camGetAudioDevCount
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetAudioDevCount")]
        public static extern int camGetAudioDevCount(ref int count);

        //camGetAudioDevName
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camGetAudioDevName")]
        public static extern IntPtr camGetAudioDevName(int index, StringBuilder name);


        //camGetVideoEncodeCount
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetVideoEncodeCount")]
        public static extern void GetVideoFormatCount(ref int count);

        //camGetVideoEncodeName
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetVideoEncodeName")]
        public static extern void GetVideoEncodeName(int index, StringBuilder name);

        //camStartRecord
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camStartRecord")]
        public static extern int camStartRecord(int index, string path, int microphone = 0, int quanlity = 1);
        //camStartRecord
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camStartRecord")]
        public static extern int camStartRecord(IntPtr pRP);

        //camStopRecord
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camStopRecord")]
        public static extern int camStopRecord(IntPtr outputPath);

        //camMixVideo
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camMixVideo")]
        public static extern int camMixVideo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "SoltaRix.Helpers.UTF_8MarshalerHelper")]string targetVideoFilePath, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "SoltaRix.Helpers.UTF_8MarshalerHelper")]string imagesFilePath, int frameRate, int videoKbps,
                    string audioFilePath, int audioStartSecond, int audioKbps);

#endregion

#region Button Interface 

        //KeyOpenDevice
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "KeyOpenDevice")]
        public static extern int KeyOpenDevice();

        //KeyCloseDevice
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "KeyCloseDevice")]
        public static extern int KeyCloseDevice();

        //KeyRegCallBackKeyRecept
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "KeyRegCallBackKeyRecept")]
        public static extern void KeyRegCallBackKeyRecept(KeyReceptHandler handler);

#endregion

#region light
        //camSetLightCtrl        
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetLightCtrl")]
        public static extern int camSetLightCtrl(int devIndex,int bIsLight,int bIsLaser);

#endregion
 
#region remote control
        //doDllProcessDetach
        [DllImport(SDK_DLL_PATH,CallingConvention = CallingConvention.Cdecl, EntryPoint = "doDllProcessDetach")]
        public static extern void doDllProcessDetach();
        #endregion 

#endregion

        #region Delegate-call back

        //camGetDevMacAddress
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camGetDevMacAddress")]
        public static extern IntPtr camGetDevMacAddress(int devIndex);

        //camGetDevIpAddress
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camGetDevIpAddress")]
        public static extern IntPtr camGetDevIpAddress(int devIndex);

        //camGetDevYuvFormat
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camGetDevYuvFormat")]
        public static extern int camGetDevYuvFormat(int devIndex,ref int yuvFormat);

        /// <summary>
        /// Fills five caller variables in one call: min, max, current value, default and a flag for
        /// the parameter selected by para1 and para2. The return value is the status, and the
        /// outputs should not be trusted when it signals failure.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "camGetVideoParameter")]
        public static extern int camGetVideoParameter(int devIndex,int para1,int para2,ref int min,ref int max,ref int lvalue,ref int ldefault,ref int flag);

        /// <summary>
        /// Takes the same para1 and para2 selector as camGetVideoParameter. Reading min and max
        /// there first gives the range a new lvalue can be checked against before sending it.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetVideoParameter")]
        public static extern int camSetVideoParameter(int devIndex,int para1,int para2,int lvalue,int flag);

        //camSetRotate
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetRotate")]
        public static extern bool camSetRotate(int devIndex,int operationType);

        //camSetLamp
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetLamp")]
        public static extern bool camSetLamp(int devIndex, int level);

        //camGetLamp
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetLamp")]
        public static extern int camGetLamp(int devIndex, ref int lightLevel);

        //camGetRotate
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetRotate")]
        public static extern int camGetRotate(int devIndex);

        //camDevGetDevLicense
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camDevGetDevLicense")]
        public static extern int camDevGetDevLicense(int devIndex, StringBuilder license);



        /// <summary>
        /// The answer is written to isSupport162, while the return value is the call's status, so a
        /// zero return does not by itself mean the feature is absent.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camIsSupport162")]
        public static extern int camIsSupport162(int devIndex,ref int isSupport162);

        //camRegCallBackAutoCrop
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camRegCallBackAutoCrop")]
        public static extern void camRegCallBackAutoCrop(int devIndex, callBackAutoCropTargetChange cb);

        //camSetAssistedReading
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camSetAssistedReading")]
        public static extern int camSetAssistedReading(int devIndex, int assistedReadingType);

        //camGetAssistedReading
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camGetAssistedReading")]
        public static extern int camGetAssistedReading(int devIndex, ref int assistedReadingType);

        /// <summary>
        /// Unlike nearly every other call here, this takes no device index. The area is given as a
        /// point plus a size, not as four edges, and the last parameter keeps its declared name
        /// heidht.
        /// </summary>
        [DllImport(SDK_DLL_PATH, CallingConvention = CallingConvention.Cdecl, EntryPoint = "camAdjustScreenRecordArea")]
        public static extern int camAdjustScreenRecordArea(int pointX,int pointY,int width,int heidht);

        #endregion


    }
}
