namespace SoltaRix.Services
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;

    using SoltaRix.Helpers;
    using SoltaRix.Models.VideoManager;

    /// <summary>
    /// Video管理服务
    /// </summary>
    public interface IVideoManagerService
    {
        /// <summary>
        /// 初始化工作
        /// </summary>
        int InitService(int discoverType);

        /// <summary>
        /// 释放工作
        /// </summary>
        bool UnInitService();

        /// <summary>
        /// 加载程序注册码
        /// </summary>
        bool CheckLicense();

        /// <summary>
        /// 重新加载SDK
        /// </summary>
        int ReloadSDK(int discoverType);

        /// <summary>
        /// 释放所有摄像头
        /// </summary>
        void DoDllProcessDetach();

        /// <summary>
        /// 设备改变
        /// </summary>
        bool RegisterDeviceChanged(DeviceChangedHandle deviceChangedHandle, CallBackDeviceDiscovered callBackDeviceDiscovered);

        /// <summary>
        /// 发现设备
        /// </summary>
        bool DiscoverDevices(int type);

        /// <summary>
        /// 初始化设备集合
        /// </summary>
        ObservableCollection<DeviceModel> InitDeviceCollection();

        /// <summary>
        /// deviceIndex：连接列表的下标
        /// deviceAccount：用户账户
        /// devicePassword：用户密码
        /// 验证设备账号和密码是否正确
        /// </summary>
        bool CheckNetDevAuthentication(int deviceIndex, string deviceAccount, string devicePassword);

        /// <summary>
        /// 打开设备
        /// </summary>
        bool OpenDevice(DeviceModel curDevice, int curVideoFormat, ResolutionModel curReolution, ref CmCaptureErrorCodeEnum err, FrameReceivedHandle funHandle);

        /// <summary>
        /// 关闭设备
        /// </summary>
        bool CloseDevice(DeviceModel curDevice);

        /// <summary>
        /// 暂停和关闭摄像头
        /// </summary>
        bool PauseDevice(DeviceModel curDevice, bool bPause);

        /// <summary>
        /// 暂停子区摄像头
        /// </summary>
        bool PauseSubDevice(DeviceModel subDevice, bool pPause);

        /// <summary>
        /// 初始化VideoFormat集合
        /// </summary>
        ObservableCollection<VideoFormatModel> InitVideoFormatCollection(DeviceModel device);

        /// <summary>
        /// 设置当前视频格式
        /// </summary>
        bool SetCurrentVideoFormat(VideoFormatModel format);

        /// <summary>
        /// 初始化Resolution集合
        /// </summary>
        ObservableCollection<ResolutionModel> InitResolutionCollection(DeviceModel device, VideoFormatModel format);

        /// <summary>
        /// 设置当前视频格式分辨率
        /// </summary>
        bool SetCurrentResolution(ResolutionModel resolution);

        /// <summary>
        /// 从设备得到当前分辨率对象
        /// </summary>
        /// <returns></returns>
        ResolutionModel GetCurrentResolution(DeviceModel curDevice, ObservableCollection<ResolutionModel> collection);

        /// <summary>
        /// 获得设备当前DPI值
        /// </summary>
        /// <param name="curDevice"></param>
        /// <returns></returns>
        int GetCurrentDPI(DeviceModel curDevice);

        /// <summary>
        /// 获取设备横纵比例
        /// </summary>
        /// <param name="curDevice"></param>
        /// <returns></returns>
        int GetDimension(DeviceModel curDevice);

        /// <summary>
        /// 初始化AudioDevice集合
        /// </summary>
        ObservableCollection<AudioDeviceModel> InitAudioDeviceCollection();

        /// <summary>
        /// 设备拍照
        /// </summary>
        bool Capture(DeviceModel curDevice, string path);

        /// <summary>
        /// Second capture path next to Capture; both take the device and a target path and report
        /// success as a bool.
        /// </summary>
        bool CaptureM(DeviceModel curDevice, string srcPath);

        /// <summary>
        /// 截屏拍照 自动边缘检测
        /// </summary>
        /// <param name="device"></param>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        bool CaptureToDesktopDetect(DeviceModel device, StringBuilder srcPath);

        /// <summary>
        /// 设备定时拍照
        /// type：自动拍照方式 0：时间 1：张数
        /// </summary>
        bool StartAutoCaptureTiming(
            DeviceModel curDevice, int type, int totalValue, AutoCaptureHandler handler, bool detection);

        /// <summary>
        /// 关闭设备定时拍照
        /// </summary>
        bool StopAutoCaptureTiming(DeviceModel curDevice);

        /// <summary>
        /// 暂停设备定时拍照
        /// style：true：暂停  false：继续
        /// </summary>
        bool PauseAutoCapture(DeviceModel curDevice, bool style);

        /// <summary>
        /// 设备切边风格
        /// 调用这个函数，同时也调用了设置裁切 SetCroppingRect
        /// </summary>
        bool SetCroppingStyle(int deviceKey, Enums.CroppingEnum value, bool isSpecirType);

        /// <summary>
        /// Registers a per-device callback that is raised when the auto-crop target changes; the
        /// device is given by index, not by DeviceModel.
        /// </summary>
        void RegCallBackAutoCrop(int devIndex, callBackAutoCropTargetChange cb);

        /// <summary>
        /// Returns one cropping rectangle per entry found in the current preview; the list may be
        /// empty.
        /// </summary>
        List<Helpers.CmImage.MRectR> GetCroppingPosFromPreview(DeviceModel curDevice);

        /// <summary>
        /// 开启视频录制
        /// </summary>
        bool StartVideo(List<DeviceModel> deviceList, AudioDeviceModel audioDevice, string path, int videoFormat, int lLayoutMode, int rate, int[] offsetXArray, int[] offsetYArray, int[] ImageWidthArray, int[] ImageHeightArray, System.Action<int> fun, int CompressionRadio = 25);

        /// <summary>
        /// 关闭视频录制
        /// </summary>
        bool StopVideo(int key);

        /// <summary>
        /// Rates are kbps and the audio start is in seconds; FrameRate applies to the images read
        /// from imagesDir.
        /// </summary>
        bool MixVideo(string targetPath, string imagesDir, int FrameRate, int VideoKbps, string AudioFilePath,
            int AudioStartSecond, int AudioKbps);

        /// <summary>
        /// 获取设备焦点
        /// </summary>
        bool Focus(DeviceModel curDevice);

        /// <summary>
        /// 打开设备操作事件码
        /// </summary>
        int KeyOpenDevice();

        /// <summary>
        /// 关闭设备操作事件码
        /// </summary>
        int KeyCloseDevice();

        /// <summary>
        /// 注册设备操作时间通知函数
        /// </summary>
        void KeyRegCallBackKeyRecept(KeyReceptHandler handler);

        #region

        /// <summary>
        /// Capability queries for one device; each answers for the device passed in, not for the
        /// current device.
        /// </summary>
        bool GetIs162Device(DeviceModel curDevice);

        bool GetIsBook(DeviceModel curDevice);

        bool GetIsSupportPTZ(DeviceModel curDevice);

        bool GetIsAutoAiCapture(DeviceModel deviceModel);

        #endregion

        #region

        /// <summary>
        /// 判断当前摄像头支持画中画功能
        /// </summary>
        /// <param name="deviceModel"></param>
        /// <returns></returns>
        bool IsCanFigTrans(DeviceModel deviceModel);

        #endregion

        /// <summary>
        /// 设置补光灯亮度
        /// </summary>
        bool SetLamp(DeviceModel device, int level);

        /// <summary>
        /// Support checks are meant to be asked before calling the matching setter, for example
        /// IsSuportLamp before SetLamp.
        /// </summary>
        bool IsSuportLamp(DeviceModel device);

        bool IsSuportBrightness(DeviceModel device);

        bool IsSuportBacklightcomp(DeviceModel device);

        /// <summary>
        /// Scaling and rotation support are reported per device, so one connected camera can differ
        /// from another.
        /// </summary>
        bool IsSupportDeviceScale(DeviceModel device);

        bool IsSupportDeviceRotate(DeviceModel device);
    }
}
