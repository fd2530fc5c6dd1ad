/*
 * Eight sequential ints describe four vertices, each stored as an X then a Y in corner order 0 to
 * 3, matching the native memory layout that marshaling copies in.
 */
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 库返回的四个顶点(由 Marshal.PtrToStructure 填充,所以是类)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MPointArray
    {
        public int X0;
        public int Y0;
        public int X1;
        public int Y1;
        public int X2;
        public int Y2;
        public int X3;
        public int Y3;
    }
}
