/*
 * Rotated rectangle for CmImage: four MPoint corners marshaled inline as a fixed array, followed
 * by a float angle.
 */
namespace SoltaRix.Helpers.CmImage
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// CmImage 旋转矩形: 四个顶点与角度
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MRectR
    {
        /// <summary>
        /// SizeConst inlines exactly four points, so the managed array must hold four elements to
        /// match the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public MPoint[] Points;

        public float Angle;
    }
}
