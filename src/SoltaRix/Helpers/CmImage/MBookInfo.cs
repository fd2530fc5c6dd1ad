using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.CmImage
{
    /// <summary>
    /// Sequential layout with inline arrays. Each managed array must hold exactly SizeConst
    /// elements, or marshalling throws.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MBookInfo
    {
        /// <summary>
        /// The capacity is always 5000, so the count fields, not the array length, say how many
        /// points are used.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public MPoint[] Top;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public MPoint[] Bottom;
        /// <summary>
        /// Control point buffers are fixed at 30 entries each.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public MPoint[] ControlTop;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public MPoint[] ControlBottom;

        /// <summary>
        /// 边缘上端点数
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int TopCount;

        /// <summary>
        /// 控制点上的数据
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int TopControlCount;

        /// <summary>
        /// 边缘下端点数
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int BottomCount;

        /// <summary>
        /// 控制点上的数据
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int BottomControlCount;
    };


    /// <summary>
    /// Data is a raw pointer. Marshalling copies only the address, never the pixels behind it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MImage
    {
        /// <summary>
        /// width
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Width;

        /// <summary>
        /// height
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Height;
        /// <summary>
        /// channel
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Channel;

        /// <summary>
        /// width aligned to 16
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WidthStep;

        /// <summary>
        /// data pointer
        /// </summary>        
        public System.IntPtr Data;

        /// <summary>
        /// zero for progressive, or the index of Y-plane for chroma-interleaved, TIFF_UnCompress_RAWCCITT_Start_BitOffSet
        /// </summary>
        public int dataIndex;

        /// <summary>
        /// x direction DPI specified in image
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int xDPI;

        /// <summary>
        /// y direction DPI specified in image
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int yDPI;
    };
}
