/*
 * Declares P/Invoke entry points into the native ScnLib.dll screen-recording library. They cover
 * licensing, a component check, initialize and uninitialize, the record region, the output path,
 * the microphone, the resolution, starting and stopping, the recording-state query and
 * error-message retrieval. The class holds no state: every member forwards straight to the native
 * export of the same name.
 */
namespace RecordVideoDemo.Helper
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 屏幕录像库 ScnLib(厂商原生DLL)的P/Invoke声明
    /// </summary>
    public static class VideoRecord
    {
        /// <summary>
        /// Every entry point binds to this one library name. The DLL is loaded on the first call,
        /// and if it cannot be found on the native search path that call throws
        /// DllNotFoundException.
        /// </summary>
        private const string DllName = "ScnLib.dll";

        /// <summary>
        /// CharSet.Ansi marshals the three strings as ANSI char pointers, matching the A suffix of
        /// the export name.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Ansi)]
        public static extern void ScnLib_SetLicenseA(string userName, string email, string licenseKey);

        [DllImport(DllName)]
        public static extern bool ScnLib_CheckComponents();

        /// <summary>
        /// byte[] is blittable, so the array is pinned and passed as a pointer, and bytes written
        /// into it are visible to the caller afterwards. size is passed alongside as the buffer
        /// length.
        /// </summary>
        [DllImport(DllName)]
        public static extern void ScnLib_GetErrorMessageA(byte[] message, int size);

        /// <summary>
        /// A bool return without MarshalAs is marshaled as a 4-byte Win32 BOOL, where any nonzero
        /// value becomes true.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool ScnLib_IsRecording();

        [DllImport(DllName)]
        public static extern bool ScnLib_Initialize(bool useDialog);

        [DllImport(DllName)]
        public static extern void ScnLib_Uninitialize();

        [DllImport(DllName)]
        public static extern void ScnLib_SetRecordRegion(int left, int top, int right, int bottom);

        /// <summary>
        /// The path is converted to the current ANSI code page, so characters outside that code
        /// page do not survive the conversion.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Ansi)]
        public static extern void ScnLib_SetVideoPathA(string path);

        [DllImport(DllName)]
        public static extern void ScnLib_RecordMicrophone(bool enable);

        [DllImport(DllName)]
        public static extern void ScnLib_SetVideoResolution(int width, int height);

        [DllImport(DllName)]
        public static extern bool ScnLib_StartRecording();

        [DllImport(DllName)]
        public static extern void ScnLib_StopRecording();
    }
}
