namespace SoltaRix.Models.VideoManager
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// 一路视频的帧缓存
    /// </summary>
    public class FrameModel
    {
        /// <summary>
        /// 帧数据
        /// </summary>
        public byte[] _data;

        /// <summary>
        /// 非托管帧内存
        /// </summary>
        public IntPtr _tempImageMemory = IntPtr.Zero;

        /// <summary>
        /// 显示的图像
        /// </summary>
        public ImageSource _videoFrame;

        /// <summary>
        /// 写入区域
        /// </summary>
        public Int32Rect _rect;

        /// <summary>
        /// 行字节数
        /// </summary>
        public int _widthStep;

        /// <summary>
        /// 上一帧的大小(变化时重新初始化)
        /// </summary>
        public int _lastSize;
    }
}
