using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// CmImage 带角度的四边形区域(4 个顶点)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MRectR
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public MPoint[] Points;

        /// <summary>
        /// 角度
        /// </summary>
        public float Angle;
    }
}
