/*
 * Holds fifteen strings, each marshalled as a pointer to a null-terminated UTF-16 string.
 */
using System.Runtime.InteropServices;

namespace SoltaRix.Models.NavigationBar
{
    /// <summary>
    /// With no StructLayout attribute a C# struct still defaults to sequential layout, so field
    /// order is the native order: on 64-bit, fifteen 8-byte pointers make 120 bytes.
    /// </summary>
    public struct IRISUpdateLanguageInfo
    {
        /// <summary>
        /// Marshalling allocates unmanaged copies of each string, which Marshal.DestroyStructure
        /// frees after StructureToPtr.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string cancel;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string errorCode;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string dwnldDlgDownloadedStatus;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string dwnldDlgDownloadedStatusUnknown;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string dwnldDlgStatus;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string appTitle;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string errorContactServer;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string errorReadingCfg;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string errorExecutingFile;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string updateAvailableWhatToDo;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string downloadAndInstall;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string later;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string doNotAskMeAgain;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string noUpdateAvailable;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string updateNotFullyDownloaded;
    };
}
