using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 点
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MPoint
    {
        [MarshalAs(UnmanagedType.I4)]
        public int X;

        [MarshalAs(UnmanagedType.I4)]
        public int Y;
    }
}
