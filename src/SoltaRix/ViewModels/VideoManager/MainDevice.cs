/*
 * Concrete device for the multi-view device list. The SDK delegate is held in _mainHandle2 and
 * served as FrameHandle. Frames from OnCameraFrameReceived go through BaseDevice's drawing. The
 * base hooks publish events: opening announces the current device, each drawn frame is sent to the
 * preview view unless DeviceOpManager.IsDrawing is off, and a size change reports both the
 * requested and the actual frame size.
 */
namespace SoltaRix.ViewModels.VideoManager
{
    using System;

    using MToolKit.MVVM.Framework;
    using SoltaRix.EventHandlers.VideoManager;
    using SoltaRix.EventHandlers.VisualizerPanel;
    using SoltaRix.Helpers;
    using SoltaRix.Models.VideoManager;

    /// <summary>
    /// 设备列表中的一台设备(多画面预览)
    /// </summary>
    public class MainDevice : BaseDevice
    {
        /// <summary>
        /// SDK帧回调委托
        /// </summary>
        public FrameReceivedHandle _mainHandle2;

        /// <param name="drawType">0:BGR24(USB), 网络设备为 camGetDevYuvFormat + 1</param>
        public MainDevice(int drawType) : base(drawType)
        {
        }

        /// <summary>
        /// OpenCamera reads this when opening, so _mainHandle2 has to be assigned by then.
        /// </summary>
        protected override FrameReceivedHandle FrameHandle
        {
            get { return _mainHandle2; }
        }

        /// <summary>
        /// SDK帧回调
        /// </summary>
        public bool OnCameraFrameReceived(IntPtr src, int width, int height, int size)
        {
            // Runs on the SDK's callback thread and returns DrawReceivedFrame's result.
            return DrawReceivedFrame(src, width, height, size);
        }

        protected override void OnDeviceOpened()
        {
            EventAggregator<VideoCuerrentDeviceChangedEventArg>.Instance.Publish(this, new VideoCuerrentDeviceChangedEventArg() { CurDeviceModel = CurrentDevice });
        }

        /// <summary>
        /// 把帧交给预览画面(列表模式)
        /// </summary>
        protected override void OnFrameDrawn(int width, int height)
        {
            // With drawing off, the frame is still drawn into VideoFrame; only the refresh event
            // is skipped.
            if (!DeviceOpManager.IsDrawing)
            {
                return;
            }
            EventAggregator<RefreshViewEventArg>.Instance.Publish(this, new RefreshViewEventArg()
            {
                Key = CurrentDevice.Key,
                DeviceType = CurrentDevice.DeviceType,
                ImageFrame = VideoFrame,
                ViewWidth = width,
                ViewHeight = height
            });
        }

        protected override void OnFrameSizeChanged(ResolutionModel previous, ResolutionModel preview)
        {
            EventAggregator<ListVideoResolutionChangedEventArg>.Instance.Publish(this, new ListVideoResolutionChangedEventArg()
            {
                Key = CurrentDevice.Key,
                Width = CurrentResolution == null ? preview.Width : CurrentResolution.Width,
                Height = CurrentResolution == null ? preview.Height : CurrentResolution.Height,
                PreWidth = preview.Width,
                PreHeight = preview.Height
            });
        }

        /// <summary>
        /// 手写(两指缩放)检测需要RGB帧
        /// </summary>
        public void SetHandWrite(bool isOpen)
        {
            // Makes DrawFrameData keep a BGR24 copy even when IsOpenRGBDraw is off.
            IsHandWrite = isOpen;
        }
    }
}
