using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 库的旋转矩形:角度和四个顶点
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MRectR
    {
        [MarshalAs(UnmanagedType.R4)]
        public float Angle;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MPoint[] Points;
    }
}
