/*
 * Lays out 100 inline MRectR values followed by an int count, as a native fixed-size array.
 */
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MRectRArray
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100, ArraySubType = UnmanagedType.Struct)]
        public MRectR[] m_rectR;
        public int m_nCount;
    }
}
