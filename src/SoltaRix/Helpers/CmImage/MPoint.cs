using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 库的整数点
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MPoint
    {
        [MarshalAs(UnmanagedType.I4)]
        public int X;

        [MarshalAs(UnmanagedType.I4)]
        public int Y;

        public MPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
