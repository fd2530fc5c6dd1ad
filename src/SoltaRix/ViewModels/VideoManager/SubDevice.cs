/*
 * Drives the secondary camera on BaseDevice, with frames passed through OnSubCameraFrameReceived
 * to the base drawing code. OpenCamera selects the first listed device when none is chosen.
 * CloseSubCamera closes the device, clears the auto-crop flag and can drop the last frame.
 */
namespace SoltaRix.ViewModels.VideoManager
{
    using System;

    using SoltaRix.Helpers;

    /// <summary>
    /// 副摄像头
    /// </summary>
    public class SubDevice : BaseDevice
    {
        /// <summary>
        /// SDK帧回调委托
        /// </summary>
        public FrameReceivedHandle _mainHandle;

        private bool isOpenSubDect;

        /// <summary>
        /// Always uses draw type 0, which the drawType note on MainDeviceScene gives as USB.
        /// </summary>
        public SubDevice() : base(0)
        {
        }

        protected override FrameReceivedHandle FrameHandle
        {
            get { return _mainHandle; }
        }

        /// <summary>
        /// 副摄像头开启了自动裁切(可弹出小窗口)
        /// </summary>
        public bool IsOpenSubDect
        {
            get { return isOpenSubDect; }
            set
            {
                isOpenSubDect = value;
                RaisePropertyChanged("IsOpenSubDect");
            }
        }

        /// <summary>
        /// 打开副摄像头: 未选设备时用副机位列表中的第一台
        /// </summary>
        public override bool OpenCamera(int width, int height, int format = 0)
        {
            // A null device or a negative Key counts as no selection. If the list is null or
            // empty, the base open runs with whatever CurrentDevice holds.
            if ((CurrentDevice == null || CurrentDevice.Key < 0) && DeviceCollection != null && DeviceCollection.Count > 0)
            {
                CurrentDevice = DeviceCollection[0];
            }
            return base.OpenCamera(width, height, format);
        }

        /// <summary>
        /// SDK帧回调
        /// </summary>
        public bool OnSubCameraFrameReceived(IntPtr src, int width, int height, int size)
        {
            return DrawReceivedFrame(src, width, height, size);
        }

        /// <summary>
        /// 关闭副摄像头
        /// </summary>
        /// <param name="isClearFrame">是否清除最后一帧</param>
        public void CloseSubCamera(bool isClearFrame)
        {
            CloseCamera();
            // Auto-crop is reset on every close, whether or not the frame is cleared.
            IsOpenSubDect = false;
            if (isClearFrame)
            {
                // Dropping the frame also zeroes the base parameter's stored last size, so both
                // are reset together.
                VideoFrame = null;
                _mainParameter._lastSize = 0;
            }
        }
    }
}
