/*
 * Pixel coordinate pair laid out sequentially so it crosses into the CmImage native library as two
 * ints.
 */
namespace SoltaRix.Helpers.CmImage
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// CmImage 点(像素坐标)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MPoint
    {
        public int X;
        public int Y;

        public MPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
