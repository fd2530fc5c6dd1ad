/*
 * Wraps the main camera for single-view preview on top of BaseDevice. SDK frames come in through
 * OnMainCameraFrameReceived and are drawn by the base class. A successful OpenCamera also reads
 * PTZ, light-control and dual-camera support. In the OnFrameSizeChanged override, the resolution
 * in use is published through the event aggregator: the recording resolution in record mode,
 * otherwise the current one. While IsChangingResolution is set, that resolution is applied with
 * SetResolution instead of being published.
 */
namespace SoltaRix.ViewModels.VideoManager
{
    using System;

    using MToolKit.MVVM.Framework;
    using SoltaRix.EventHandlers.IVideoManagerService;
    using SoltaRix.EventHandlers.VideoManager;
    using SoltaRix.Helpers;
    using SoltaRix.Models.VideoManager;

    /// <summary>
    /// 主摄像头(单画面预览)
    /// </summary>
    public class MainDeviceScene : BaseDevice
    {
        #region 成员变量
        /// <summary>
        /// SDK帧回调委托
        /// </summary>
        public FrameReceivedHandle _mainHandle;

        /// <summary>
        /// 设备按键处理
        /// </summary>
        public Action<int> _keyReceptAction;

        /// <summary>
        /// 当前显示的分辨率
        /// </summary>
        public ResolutionModel currentShowResolution;

        private ResolutionModel currentVideoResolution;
        private bool isVideoModel;
        private bool isDoubleCamera;
        #endregion

        /// <param name="drawType">0:USB, 1:网络设备</param>
        public MainDeviceScene(int drawType) : base(drawType)
        {
        }

        #region 属性
        /// <summary>
        /// Gives the base class the public _mainHandle delegate; nothing in this class assigns it,
        /// so it stays null until set from outside.
        /// </summary>
        protected override FrameReceivedHandle FrameHandle
        {
            get { return _mainHandle; }
        }

        /// <summary>
        /// 录像使用的分辨率
        /// </summary>
        public ResolutionModel CurrentVideoResolution
        {
            // With no recording resolution set, or after setting it to null, this falls back to
            // CurrentResolution.
            get { return currentVideoResolution ?? CurrentResolution; }
            set
            {
                currentVideoResolution = value;
                RaisePropertyChanged("CurrentVideoResolution");
            }
        }

        /// <summary>
        /// 当前是否为录像模式
        /// </summary>
        public bool IsVideoModel
        {
            get { return isVideoModel; }
            set
            {
                isVideoModel = value;
                RaisePropertyChanged("IsVideoModel");
            }
        }

        /// <summary>
        /// 是否有两个摄像头(主+副)
        /// </summary>
        public bool IsDoubleCamera
        {
            get { return isDoubleCamera; }
            set
            {
                // The guard keeps repeated opens of the same kind of device from raising the
                // change notification and the IsDoubleCameraEventArgs event again.
                if (isDoubleCamera != value)
                {
                    isDoubleCamera = value;
                    RaisePropertyChanged("IsDoubleCamera");
                    // Published after the property notification, so bound views are already
                    // updated when subscribers hear of the change.
                    EventAggregator<IsDoubleCameraEventArgs>.Instance.Publish(this, new IsDoubleCameraEventArgs() { IsDoubleCamera = value });
                }
            }
        }

        public bool IsSupportPTZ { get; set; }

        public bool IsSupportLightCtrl { get; set; }

        public bool IsNeedConvertToA5 { get; set; }

        public bool IsHaveLicence { get; set; }

        public bool IsChangingResolution { get; set; }

        public bool IsChangingFormat { get; set; }
        #endregion

        /// <summary>
        /// SDK帧回调
        /// </summary>
        public bool OnMainCameraFrameReceived(IntPtr src, int width, int height, int size)
        {
            // Drawing and the returned result come entirely from the base DrawReceivedFrame.
            return DrawReceivedFrame(src, width, height, size);
        }

        public override bool OpenCamera(int width, int height, int format = 0)
        {
            bool result = base.OpenCamera(width, height, format);
            // Capabilities are refreshed only when the base open succeeds; on failure the flags
            // keep their earlier values.
            if (result)
            {
                IsSupportPTZ = Service.GetIsSupportPTZ(CurrentDevice);
                // Light control follows the base IsHaveBookDevice flag rather than a separate
                // service query.
                IsSupportLightCtrl = IsHaveBookDevice;
                // True only when GetDimension returns exactly 3. Any other value clears the flag,
                // which publishes an event if it was previously set.
                IsDoubleCamera = Service.GetDimension(CurrentDevice) == 3;
            }
            return result;
        }

        protected override void OnDeviceOpened()
        {
            EventAggregator<VideoCuerrentDeviceChangedEventArg>.Instance.Publish(this, new VideoCuerrentDeviceChangedEventArg() { CurDeviceModel = CurrentDevice });
        }

        protected override void OnFrameSizeChanged(ResolutionModel previous, ResolutionModel preview)
        {
            // Cleared before the call so that CallOnCurrentResolutionChanged takes the publish
            // path and does not call SetResolution again.
            IsChangingResolution = false;
            CallOnCurrentResolutionChanged(IsVideoModel ? CurrentVideoResolution : CurrentResolution, previous);
        }

        /// <summary>
        /// 通知分辨率改变
        /// </summary>
        /// <param name="resolution">当前分辨率</param>
        /// <param name="previous">上一预览分辨率(可为空)</param>
        public void CallOnCurrentResolutionChanged(ResolutionModel resolution, ResolutionModel previous)
        {
            // A null resolution publishes nothing and leaves currentShowResolution unchanged.
            if (resolution == null)
            {
                return;
            }
            // While a change is pending, the resolution is only applied. currentShowResolution is
            // not updated and no event is raised.
            if (IsChangingResolution)
            {
                SetResolution(resolution);
                return;
            }
            currentShowResolution = resolution;
            // If there is no preview resolution, the resolution itself is reported as the preview.
            // For example, with 1920x1080 both Width/Height and PreWidth/PreHeight become
            // 1920x1080.
            ResolutionModel preview = CurrentPreviewResolution ?? resolution;
            EventAggregator<VideoResolutionChangedEventArg>.Instance.Publish(this, new VideoResolutionChangedEventArg()
            {
                Width = resolution.Width,
                Height = resolution.Height,
                PreWidth = preview.Width,
                PreHeight = preview.Height
            });
        }
    }
}
