/*
 * Defines a native-layout parameter block of camera indices, areas, sizes and file-path pointers,
 * plus a three-value version enum.
 */
using System;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// Pack = 8 lets the IntPtr fields align to 8 on 64-bit: after nine ints (36 bytes), windowHWND
    /// sits at offset 40, and the struct pads to 96 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct RecordParam
    {        
        [MarshalAs(UnmanagedType.I4)]
        public int MainCamIndex;

        [MarshalAs(UnmanagedType.I4)]
        public int ViceCamIndex;

        [MarshalAs(UnmanagedType.I4)]
        public int VicePosX;

        [MarshalAs(UnmanagedType.I4)]
        public int VicePosY;

        [MarshalAs(UnmanagedType.I4)]
        public int ViceWidth;

        [MarshalAs(UnmanagedType.I4)]
        public int AreaX;

        [MarshalAs(UnmanagedType.I4)]
        public int AreaY;

        [MarshalAs(UnmanagedType.I4)]
        public int AreaWidth;

        [MarshalAs(UnmanagedType.I4)]
        public int AreaHeight;

        public IntPtr windowHWND;

        [MarshalAs(UnmanagedType.I4)]
        public int Fps;

        [MarshalAs(UnmanagedType.I4)]
        public int MainCamRotate;

        [MarshalAs(UnmanagedType.I4)]
        public int MainWidth;

        [MarshalAs(UnmanagedType.I4)]
        public int MainHeight;

        [MarshalAs(UnmanagedType.I4)]
        public int AudioDevIndex;

        [MarshalAs(UnmanagedType.I4)]
        public int BitrateKbps;

        /// <summary>
        /// Raw pointers: whoever allocates these strings must keep them valid during the native
        /// call and free them afterwards.
        /// </summary>
        public IntPtr AudioFilePath;

        public IntPtr OutVideoFilePath;

        /// <summary>
        /// U1 marshals each bool as one byte instead of the default 4-byte BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool SwitchMainVideoCB;

        [MarshalAs(UnmanagedType.U1)]
        public bool UsePrintWindow;
    };

    public enum VersionEnum
    {
        NONE,
        IRIS,
        GALVALIX
    };
}
