/*
 * Rectangle exchanged with CmImage as four sequential ints: left, top, right, then the bottom
 * edge, whose field name is kept as spelled.
 */
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 库的矩形区域
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MRect
    {
        public int m_nLeft;
        public int m_nTop;
        public int m_nRight;
        public int m_nBotton;
    }
}
