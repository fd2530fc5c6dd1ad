/*
 * Base view model for one camera. OpenCamera picks a format and resolution from the service's
 * collections, opens the device and hands the SDK the subclass's frame delegate. Each frame then
 * moves from that callback thread to the UI thread. DrawReceivedFrame copies the native frame into
 * a managed buffer and posts DrawFrameData to the dispatcher, and the drawPending flag allows only
 * one frame in flight, so later frames are dropped rather than queued. On the UI thread a draw
 * object chosen by drawType renders into _mainParameter, and the result is published as
 * VideoFrame. A BGR24 copy may also be kept in unmanaged memory under rgbLock for CopyOneRGBFrame.
 * Subclasses react through OnDeviceOpened, OnFrameDrawn and OnFrameSizeChanged.
 */
namespace SoltaRix.ViewModels.VideoManager
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using MToolKit.MVVM.Framework;
    using MToolkit.Log;
    using SoltaRix.Helpers;
    using SoltaRix.Models;
    using SoltaRix.Models.VideoManager;
    using SoltaRix.Services;

    /// <summary>
    /// 一路摄像头: 打开/关闭设备, 格式与分辨率, 帧显示
    /// </summary>
    public abstract class BaseDevice : ObservableObject, IDisposable
    {
        #region 成员变量
        /// <summary>
        /// Starts as an empty model, so CurrentDevice is non-null until a caller assigns null.
        /// </summary>
        private DeviceModel currentDevice = new DeviceModel();
        private ObservableCollection<DeviceModel> deviceCollection = new ObservableCollection<DeviceModel>();
        private ObservableCollection<VideoFormatModel> videoFormatCollection = new ObservableCollection<VideoFormatModel>();
        private ObservableCollection<ResolutionModel> resolutionCollection = new ObservableCollection<ResolutionModel>();
        /// <summary>
        /// Starts null; OpenCamera sends format key 0 to the service if it is still null after
        /// selection.
        /// </summary>
        private VideoFormatModel currentFormat;
        private ResolutionModel currentResolution = new ResolutionModel();
        private ResolutionModel currentPreviewResolution = new ResolutionModel();
        private ImageSource videoFrame;
        private bool isVideoShow;
        private bool isFocusAvailability;
        private bool isOpenLight;
        private int frequency = 1;

        /// <summary>
        /// 帧缓存
        /// </summary>
        public FrameModel _mainParameter = new FrameModel();

        /// <summary>
        /// 当前打开的设备
        /// </summary>
        public DeviceModel _lastDevice;

        /// <summary>
        /// 帧绘制方式(0:BGR24, 1:YUY2, 2:I420, 3:YU12)
        /// </summary>
        protected int drawType;

        /// <summary>
        /// Draw object for the current frame byte size, used only on the UI thread. DrawFrameData
        /// recreates it when the size changes or after ReleaseWorkingResource clears it.
        /// </summary>
        private IVideoManagerServiceDrawFrame drawFrame;
        /// <summary>
        /// Managed copy of the latest native frame, written on the callback thread and read on the
        /// UI thread. drawPending stops a new copy from overwriting it while a draw is queued or
        /// running.
        /// </summary>
        private byte[] frameData;
        /// <summary>
        /// 0 when idle, 1 while a frame is queued or being drawn. DrawReceivedFrame sets it with
        /// CompareExchange, and it is reset in DrawFrameData's finally block or when posting fails.
        /// </summary>
        private int drawPending;
        /// <summary>
        /// Priority used for each BeginInvoke of DrawFrameData; a change takes effect from the next
        /// frame.
        /// </summary>
        private DispatcherPriority dispatcherPriority = DispatcherPriority.Render;
        /// <summary>
        /// Guards rgbData, rgbSize, rgbWidth and rgbHeight between KeepRGBFrame on the UI thread
        /// and CopyOneRGBFrame or ReleaseWorkingResource on any thread.
        /// </summary>
        private readonly object rgbLock = new object();
        /// <summary>
        /// Unmanaged block from AllocHGlobal owned by this object. It is freed when the kept frame
        /// size changes and in ReleaseWorkingResource.
        /// </summary>
        private IntPtr rgbData = IntPtr.Zero;
        private int rgbSize;
        private int rgbWidth;
        private int rgbHeight;
        #endregion

        protected BaseDevice(int drawType)
        {
            this.drawType = drawType;
        }

        #region 属性
        /// <summary>
        /// Resolved from the container on every access; OpenCamera reads it once into a local.
        /// </summary>
        protected IVideoManagerService Service
        {
            get { return IocContainer.Resolve<IVideoManagerService>(); }
        }

        /// <summary>
        /// SDK回调帧的委托(须由对象持有)
        /// </summary>
        protected abstract FrameReceivedHandle FrameHandle { get; }

        public DeviceModel CurrentDevice
        {
            get { return currentDevice; }
            set
            {
                currentDevice = value;
                RaisePropertyChanged("CurrentDevice");
                // A negative Key is treated throughout as no usable device. Formats are reloaded
                // only while closed, so changing the selection does not replace the collections of
                // a running device.
                if (value != null && value.Key >= 0 && !IsDeviceOpened)
                {
                    // 设备的格式与分辨率在打开之前就可选
                    VideoFormatCollection = Service.InitVideoFormatCollection(value);
                    // Resolutions are listed for the first format; if there are no formats,
                    // FirstOrDefault passes null.
                    ResolutionCollection = Service.InitResolutionCollection(value, VideoFormatCollection.FirstOrDefault());
                }
            }
        }

        public ObservableCollection<DeviceModel> DeviceCollection
        {
            get { return deviceCollection; }
            set
            {
                deviceCollection = value;
                RaisePropertyChanged("DeviceCollection");
            }
        }

        public ObservableCollection<VideoFormatModel> VideoFormatCollection
        {
            get { return videoFormatCollection; }
            set
            {
                videoFormatCollection = value;
                RaisePropertyChanged("VideoFormatCollection");
            }
        }

        public ObservableCollection<ResolutionModel> ResolutionCollection
        {
            get { return resolutionCollection; }
            set
            {
                resolutionCollection = value;
                RaisePropertyChanged("ResolutionCollection");
                // VideoResolutionCollection returns this same field, so its notification has to be
                // raised here with this one.
                RaisePropertyChanged("VideoResolutionCollection");
            }
        }

        /// <summary>
        /// 录像可用的分辨率(当前格式的分辨率)
        /// </summary>
        public ObservableCollection<ResolutionModel> VideoResolutionCollection
        {
            get { return resolutionCollection; }
        }

        public VideoFormatModel CurrentFormat
        {
            get { return currentFormat; }
            set
            {
                currentFormat = value;
                RaisePropertyChanged("CurrentFormat");
            }
        }

        public ResolutionModel CurrentResolution
        {
            get { return currentResolution; }
            set
            {
                currentResolution = value;
                RaisePropertyChanged("CurrentResolution");
            }
        }

        /// <summary>
        /// 预览帧的实际大小
        /// </summary>
        public ResolutionModel CurrentPreviewResolution
        {
            get { return currentPreviewResolution; }
            set
            {
                currentPreviewResolution = value;
                RaisePropertyChanged("CurrentPreviewResolution");
            }
        }

        /// <summary>
        /// 当前显示的帧
        /// </summary>
        public ImageSource VideoFrame
        {
            get { return videoFrame; }
            set
            {
                videoFrame = value;
                RaisePropertyChanged("VideoFrame");
            }
        }

        public bool IsVideoShow
        {
            get { return isVideoShow; }
            set
            {
                isVideoShow = value;
                RaisePropertyChanged("IsVideoShow");
            }
        }

        public bool IsDeviceOpened { get; protected set; }

        public CmCaptureErrorCodeEnum ErrorCode { get; set; }

        public bool IsFocusAvailability
        {
            get { return isFocusAvailability; }
            set
            {
                isFocusAvailability = value;
                RaisePropertyChanged("IsFocusAvailability");
            }
        }

        public bool IsOpenLight
        {
            get { return isOpenLight; }
            set
            {
                isOpenLight = value;
                RaisePropertyChanged("IsOpenLight");
            }
        }

        public bool IsHaveBookDevice { get; set; }

        public bool IsSupportLamp { get; set; }

        public bool IsSupportBrightness { get; set; }

        public bool IsSupportBackLight { get; set; }

        public bool IsSupportFrequency { get; set; }

        public bool IsDeviceScale { get; set; }

        public bool IsDeviceRotate { get; set; }

        /// <summary>
        /// 保存一份RGB帧供手势/桌面检测
        /// </summary>
        public bool IsOpenRGBDraw { get; set; }

        /// <summary>
        /// 手写模式也需要RGB帧
        /// </summary>
        protected bool IsHandWrite { get; set; }

        /// <summary>
        /// 电源频率 1:50Hz 2:60Hz
        /// </summary>
        public int Frequency
        {
            get { return frequency; }
            set
            {
                frequency = value;
                RaisePropertyChanged("Frequency");
            }
        }
        #endregion

        #region 打开/关闭
        /// <summary>
        /// 打开设备: 格式集合, 分辨率集合, camOpenDevFPS与帧回调
        /// </summary>
        public virtual bool OpenCamera(int width, int height, int format = 0)
        {
            // Precondition: a selected device with a non-negative Key, otherwise nothing is
            // opened.
            if (CurrentDevice == null || CurrentDevice.Key < 0)
            {
                return false;
            }
            // Reopening first closes the previous device, so _lastDevice refers to at most one
            // open device.
            if (IsDeviceOpened)
            {
                CloseCamera();
            }
            var service = Service;
            VideoFormatCollection = service.InitVideoFormatCollection(CurrentDevice);
            // Takes the format whose Key matches, else the first one. Example: a request for
            // format 2 on a device listing keys 0 and 1 gets key 0; an empty list gives null.
            CurrentFormat = VideoFormatCollection.FirstOrDefault(o => o.Key == format) ?? VideoFormatCollection.FirstOrDefault();
            // The service is told the format before resolutions are listed for it.
            service.SetCurrentVideoFormat(CurrentFormat);
            ResolutionCollection = service.InitResolutionCollection(CurrentDevice, CurrentFormat);
            // Exact width and height match, else the first entry. Example: 1920x1080 not offered
            // falls back to the first listed resolution.
            ResolutionModel resolution = ResolutionCollection.FirstOrDefault(o => o.Width == width && o.Height == height)
                ?? ResolutionCollection.FirstOrDefault();
            if (resolution == null)
            {
                LogHelper.LogError("No resolution for device " + CurrentDevice.DeviceName);
                return false;
            }
            // Resetting the size makes the first frame after opening count as a new size, which
            // rebuilds drawFrame and raises OnFrameSizeChanged.
            _mainParameter._lastSize = 0;
            CmCaptureErrorCodeEnum err = CmCaptureErrorCodeEnum.ERR_NONE;
            // FrameHandle is read at this point, so the subclass must assign its delegate before
            // OpenCamera runs.
            bool result = service.OpenDevice(CurrentDevice, CurrentFormat == null ? 0 : CurrentFormat.Key, resolution, ref err, FrameHandle);
            ErrorCode = err;
            if (!result)
            {
                LogHelper.LogError("Open device failed: " + err);
                IsDeviceOpened = false;
                return false;
            }
            // CurrentResolution changes only after a successful open.
            CurrentResolution = resolution;
            IsFocusAvailability = CurrentDevice.IsFocusAvailability;
            IsSupportLamp = service.IsSuportLamp(CurrentDevice);
            IsSupportBrightness = service.IsSuportBrightness(CurrentDevice);
            IsSupportBackLight = service.IsSuportBacklightcomp(CurrentDevice);
            // Power-line frequency is offered only for devices of the Main type.
            IsSupportFrequency = CurrentDevice.DeviceType == DeviceTypeEnum.Main;
            IsDeviceScale = service.IsSupportDeviceScale(CurrentDevice);
            IsDeviceRotate = service.IsSupportDeviceRotate(CurrentDevice);
            IsHaveBookDevice = service.GetIsBook(CurrentDevice);
            // Records which device CloseCamera must close, even if CurrentDevice is reassigned
            // while open.
            _lastDevice = CurrentDevice;
            IsDeviceOpened = true;
            IsVideoShow = true;
            // Called last, so overrides see the capability flags and IsDeviceOpened already set.
            OnDeviceOpened();
            return true;
        }

        /// <summary>
        /// 设备打开后的通知
        /// </summary>
        protected virtual void OnDeviceOpened()
        {
        }

        /// <summary>
        /// 关闭设备
        /// </summary>
        public virtual void CloseCamera()
        {
            // Closes the device that was opened, not the current selection. With nothing opened
            // the service is not called, but the flags are still cleared.
            if (_lastDevice != null)
            {
                Service.CloseDevice(_lastDevice);
            }
            _lastDevice = null;
            IsDeviceOpened = false;
            IsVideoShow = false;
        }

        /// <summary>
        /// 释放设备及帧缓存
        /// </summary>
        public void ReleaseWorkingResource()
        {
            CloseCamera();
            _mainParameter._lastSize = 0;
            // Cleared so the next frame after a reopen builds a new draw object.
            drawFrame = null;
            // Freeing under rgbLock keeps CopyOneRGBFrame from reading the block while it is being
            // released.
            lock (rgbLock)
            {
                if (rgbData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(rgbData);
                    rgbData = IntPtr.Zero;
                }
                rgbSize = 0;
            }
        }

        public void Dispose()
        {
            ReleaseWorkingResource();
        }

        /// <summary>
        /// 暂停/恢复预览(bPause: true 恢复, false 暂停, 同SDK层)
        /// </summary>
        public void PauseDevice(bool bPause)
        {
            // Acts on CurrentDevice, not on _lastDevice.
            if (CurrentDevice != null)
            {
                Service.PauseDevice(CurrentDevice, bPause);
            }
        }

        /// <summary>
        /// 切换分辨率
        /// </summary>
        public bool SetResolution(ResolutionModel resolution)
        {
            if (resolution == null || CurrentDevice == null)
            {
                return false;
            }
            bool result = Service.SetCurrentResolution(resolution);
            // On failure CurrentResolution keeps its old value. On success the size reset makes
            // the next frame rebuild the draw object and report the new size.
            if (result)
            {
                CurrentResolution = resolution;
                _mainParameter._lastSize = 0;
            }
            return result;
        }

        /// <summary>
        /// 补光灯亮度
        /// </summary>
        public bool SetLamp(int level)
        {
            return Service.SetLamp(CurrentDevice, level);
        }

        /// <summary>
        /// 电源频率 1:50Hz 2:60Hz (DirectShow VideoProcAmp PowerLineFrequency=13)
        /// </summary>
        public void SetFrequency(int frequency)
        {
            if (CurrentDevice == null || CurrentDevice.Key < 0)
            {
                return;
            }
            // The SDK result is not checked; Frequency takes the requested value either way.
            CamSDKHelper.camSetVideoParameter(CurrentDevice.Key, 0, 13, frequency, 2);
            Frequency = frequency;
        }

        /// <summary>
        /// Affects only later posts; a frame already queued keeps its old priority.
        /// </summary>
        public void SetDispatcherProerty(DispatcherPriority priority)
        {
            dispatcherPriority = priority;
        }
        #endregion

        #region 帧处理
        /// <summary>
        /// SDK帧回调: 在界面线程上把帧画进位图
        /// </summary>
        protected bool DrawReceivedFrame(IntPtr src, int width, int height, int size)
        {
            var app = Application.Current;
            // Returns false when there is no WPF Application or the frame is empty; these are the
            // only false results.
            if (app == null || src == IntPtr.Zero || size <= 0)
            {
                return false;
            }
            // 界面还在画上一帧时丢弃本帧; 回调线程不等界面线程(关闭设备时不会互相等待)
            if (Interlocked.CompareExchange(ref drawPending, 1, 0) != 0)
            {
                return true;
            }
            try
            {
                // Reallocates only when the byte size changes. Example: 640x480 BGR24 is 921600
                // bytes, and the same size in YUY2 is 614400 bytes, which forces a new array.
                if (frameData == null || frameData.Length != size)
                {
                    frameData = new byte[size];
                }
                Marshal.Copy(src, frameData, 0, size);
                // The lambda captures width, height and size but reads the shared frameData when
                // it runs; no later callback writes that array until drawPending is reset.
                app.Dispatcher.BeginInvoke(new Action(() => DrawFrameData(width, height, size)), dispatcherPriority);
            }
            catch (Exception ex)
            {
                // Releases the flag when copying or posting throws, otherwise every later frame
                // would be dropped.
                Interlocked.Exchange(ref drawPending, 0);
                LogHelper.LogError(ex);
            }
            return true;
        }

        /// <summary>
        /// 在界面线程上把复制下来的帧画进位图
        /// </summary>
        private void DrawFrameData(int width, int height, int size)
        {
            // Pinned so the draw object can read the array through a pointer; the handle is freed
            // in finally.
            GCHandle handle = GCHandle.Alloc(frameData, GCHandleType.Pinned);
            try
            {
                IntPtr data = handle.AddrOfPinnedObject();
                // A size change is detected by byte count alone, or by a missing draw object after
                // open or release.
                bool isNewSize = size != _mainParameter._lastSize || drawFrame == null;
                if (isNewSize)
                {
                    drawFrame = DeviceOpManager.CreateDrawFrame(drawType);
                    drawFrame.InitFrame(width, height, size, _mainParameter);
                    _mainParameter._lastSize = size;
                }
                drawFrame.DrawFrame(data, width, height, size, _mainParameter);
                // Publishes the rendered image through VideoFrame, so bindings are notified on
                // each frame.
                VideoFrame = _mainParameter._videoFrame;
                // A BGR24 copy is kept only when gesture or desktop detection or hand-write mode
                // needs it.
                if (IsOpenRGBDraw || IsHandWrite)
                {
                    KeepRGBFrame(width, height);
                }
                OnFrameDrawn(width, height);
                if (isNewSize)
                {
                    var preview = new ResolutionModel(0, width, height, 0, 0, true, CurrentFormat);
                    // The old value is captured before assignment, so the hook gets both the
                    // previous and the new size.
                    ResolutionModel previous = CurrentPreviewResolution;
                    CurrentPreviewResolution = preview;
                    OnFrameSizeChanged(previous, preview);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
            finally
            {
                handle.Free();
                // Reset last and in finally, so an exception while drawing does not stop later
                // frames from being queued.
                Interlocked.Exchange(ref drawPending, 0);
            }
        }

        /// <summary>
        /// 一帧已画进 VideoFrame
        /// </summary>
        protected virtual void OnFrameDrawn(int width, int height)
        {
        }

        /// <summary>
        /// 帧大小变化(打开设备或切换分辨率后第一帧)
        /// </summary>
        protected virtual void OnFrameSizeChanged(ResolutionModel previous, ResolutionModel preview)
        {
        }

        private void KeepRGBFrame(int width, int height)
        {
            var bitmap = VideoFrame as BitmapSource;
            // Only a BGR24 BitmapSource is kept. For other formats the method returns and the
            // previously kept frame stays.
            if (bitmap == null || bitmap.Format != PixelFormats.Bgr24)
            {
                return;
            }
            // Rows are packed with no padding. Example: 1280x720 gives a stride of 3840 and a size
            // of 2764800 bytes.
            int stride = bitmap.PixelWidth * 3;
            int size = stride * bitmap.PixelHeight;
            lock (rgbLock)
            {
                // The unmanaged block is replaced only when the byte size changes, and is
                // otherwise reused.
                if (rgbSize != size)
                {
                    if (rgbData != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(rgbData);
                    }
                    rgbData = Marshal.AllocHGlobal(size);
                    rgbSize = size;
                }
                bitmap.CopyPixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), rgbData, size, stride);
                rgbWidth = bitmap.PixelWidth;
                rgbHeight = bitmap.PixelHeight;
            }
        }

        /// <summary>
        /// 复制最近一帧RGB数据(手势/桌面检测)
        /// </summary>
        public void CopyOneRGBFrame(ref CopyFrameModel frameModel)
        {
            lock (rgbLock)
            {
                // With no kept frame, frameModel is left untouched, including its Data, size and
                // dimensions.
                if (rgbData == IntPtr.Zero || rgbSize == 0)
                {
                    return;
                }
                // frameModel.Data is freed with FreeHGlobal and reallocated here, so the caller
                // must supply a block from AllocHGlobal or IntPtr.Zero, and free the result the
                // same way.
                if (frameModel.DataSize != rgbSize)
                {
                    if (frameModel.Data != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(frameModel.Data);
                    }
                    frameModel.Data = Marshal.AllocHGlobal(rgbSize);
                    frameModel.DataSize = rgbSize;
                }
                // Copies through a managed array, so rgbSize bytes are copied twice while the lock
                // is held.
                byte[] buffer = new byte[rgbSize];
                Marshal.Copy(rgbData, buffer, 0, rgbSize);
                Marshal.Copy(buffer, 0, frameModel.Data, rgbSize);
                // Width and height are those of the kept frame, which can differ from the latest
                // frame if that was not BGR24.
                frameModel.Width = rgbWidth;
                frameModel.Height = rgbHeight;
            }
        }
        #endregion
    }
}
