/*
 * Drives the camera hardware for the application's views. It holds the main-camera scene and the
 * sub-camera object, and forwards capture, cropping, recording, light and zoom requests to an
 * IVideoManagerService taken from ViewModelLocator. The service reference is null until
 * InitializedAttribute, RegisterDeviceChanged or RegisterKeyRecept fetches it, so calls that use
 * the service need one of these first. Notifications from the device layer arrive through delegate
 * fields registered with the service: device-list changes, device discovery, key presses,
 * auto-crop target counts and auto-capture states. The handlers turn these into property changes
 * or EventAggregator events. Many device operations first check that the current device exists and
 * has a non-negative Key, and return false, an empty list or a default value otherwise.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.Enums.VideoManager;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Models.VideoManager;
using SoltaRix.Services;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Text;

namespace SoltaRix.ViewModels.VideoManager
{
    /// <summary>
    /// 设备管理 视图模型
    /// </summary>
    public class VideoManagerViewModel : BaseViewModel
    {
        #region 成员变量
        /// <summary>
        /// Set to OnAutoCaptured in InitializedAttribute and passed to the service by
        /// StartAutoCaptureTiming. Until InitializedAttribute runs it is null, and null is what
        /// gets passed.
        /// </summary>
        private AutoCaptureHandler _autoCaptureTimmingHandle;
        /// <summary>
        /// Total given to StartAutoCaptureTiming, handed back with every state in OnAutoCaptured so
        /// the caller's handler can relate a state to the total.
        /// </summary>
        private int _autoCaptureTimmingTotal;
        /// <summary>
        /// Caller-supplied handler stored by StartAutoCaptureTiming; OnAutoCaptured skips the call
        /// while it is null.
        /// </summary>
        private AutoCaptureTimingFun _autoCaptureTimingFunHandle;
        /// <summary>
        /// Holds OnDeviceListChanged once RegisterDeviceChanged runs, so the delegate given to the
        /// service stays referenced by this view model.
        /// </summary>
        private DeviceChangedHandle _deviceChangedHandle;
       
        /// <summary>
        /// Holds OnCallBackDeviceDiscovered after RegisterDeviceChanged; registered together with
        /// _deviceChangedHandle.
        /// </summary>
        private CallBackDeviceDiscovered _callBackDeviceDiscovered;

        /// <summary>
        /// Holds OnKeyRecept after RegisterKeyRecept, keeping the registered delegate referenced by
        /// this view model.
        /// </summary>
        private KeyReceptHandler _keyReceptHandler;
        /// <summary>
        /// 自动裁切文档数
        /// </summary>
        private callBackAutoCropTargetChange _callBackAutoCropTargetChange;

        /// <summary>
        /// Backing field for MainDeviceScene. The getter creates it lazily, so reading the property
        /// never yields null unless null is assigned through the setter.
        /// </summary>
        private MainDeviceScene mainDeviceScene;

        /// <summary>
        /// Null until InitializedAttribute, RegisterDeviceChanged or RegisterKeyRecept assigns it
        /// from ViewModelLocator; every service-backed method dereferences it without a null check.
        /// </summary>
        private IVideoManagerService _iVideoManagerService = null;
        /// <summary>
        /// 摄像头有效
        /// </summary>
        private bool isMainCameraEnable = false;

        /// <summary>
        /// 是否有注册过授权
        /// </summary>
        private bool isLicense;

        /// <summary>
        /// 是否开启钥匙
        /// </summary>
        private bool isHasKeyButton = false;

        /// <summary>
        /// 采集中
        /// </summary>
        private bool isInCapture = false;

        /// <summary>
        /// 是否有辅助摄像头
        /// </summary>
        private bool isHaveSubCamera = false;

        /// <summary>
        /// Filled by InitAudio from the service. StartVideo records with CurrentAudioDevice, which
        /// InitAudio picks from this collection.
        /// </summary>
        private ObservableCollection<AudioDeviceModel> audioDeviceCollection = new ObservableCollection<AudioDeviceModel>();

        private AudioDeviceModel currentAudioDevice = new AudioDeviceModel();

        /// <summary>
        /// Updated from the volume callback that StartVideo passes to the service while recording.
        /// </summary>
        private int currentMicrophoneVolume = 0;

        /// <summary>
        ///子屏幕属性对象
        /// </summary>
        private SubDevice subDevice = new SubDevice();

        #region 缩放
        /// <summary>
        ///设备放大倍速
        /// </summary>
        int deviceScaleValue = 100;
        #endregion
        #endregion

        #region 属性变更通知
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoManagerViewModel()
        {
            // Points the auto-crop count callback at SetCaptureAutoCropCountCallBack.
            // ClearAutoCropCallBack can empty it, and SetCroppingStyle(int, CroppingEnum) restores
            // it when it is null.
            _callBackAutoCropTargetChange = SetCaptureAutoCropCountCallBack;
        }

        ~VideoManagerViewModel()
        {
           
        }
        /// <summary>
        /// 摄像头有效
        /// </summary>
        public bool IsMainCameraEnable
        {
            get
            {
                // Plain backing read; the setter always raises change notification, even when the
                // value is unchanged.
                return isMainCameraEnable;
            }
            set
            {
                isMainCameraEnable = value;
                RaisePropertyChanged("IsMainCameraEnable");
            }
        }

        /// <summary>
        /// 设备属性对象
        /// </summary>
        public MainDeviceScene MainDeviceScene
        {
            get 
            {
                // Built on first access. Later reads return the same object until the setter
                // replaces it.
                if (mainDeviceScene == null)
                {
                    // The constructor argument is 0 when App.DevieStateEnum is USB and 1 for any
                    // other state. It is fixed at first access and does not follow later state
                    // changes.
                    if (App.DevieStateEnum == DevieStateEnum.USB)
                    {
                        mainDeviceScene = new MainDeviceScene(0);
                    }
                    else
                    {
                        mainDeviceScene = new MainDeviceScene(1);
                    }
                }
                return mainDeviceScene;
            }
            set 
            {
                mainDeviceScene = value;
                RaisePropertyChanged("MainDeviceScene");
            }
        }

        /// <summary>
        /// 是否有注册过授权
        /// </summary>
        public bool IsLicense
        {
            get
            {
                return isLicense;
            }
            set
            {
                isLicense = value;
                // Only re-queries command CanExecute and raises no PropertyChanged, so bindings on
                // IsLicense are not refreshed by this setter.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// （当前设备为空设备则返回true）
        /// </summary>
        /// <returns></returns>
        public bool GetIsNullDevice()
        {
            // Reading MainDeviceScene here creates the scene if needed, so only CurrentDevice can
            // be null.
            if (MainDeviceScene.CurrentDevice == null)
                return true;
            else
            {
                // A device counts as empty only when both PID and VID are empty strings; one empty
                // field is not enough.
                if (MainDeviceScene.CurrentDevice.PID == "" && MainDeviceScene.CurrentDevice.VID == "")
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 是否开启钥匙
        /// </summary>
        public bool IsHasKeyButton
        {
            get
            {
                return isHasKeyButton;
            }
            set
            {
                // Every set, including one that repeats the current value, logs and publishes a
                // VideoKeyButtonDeviceChangeEventArgs carrying the new value.
                isHasKeyButton = value;
                RaisePropertyChanged("IsHasKeyButton");
                LogHelper.LogInfo("To set IsHasKeyButton attruble");
                EventAggregator<EventHandlers.VideoManager.VideoKeyButtonDeviceChangeEventArgs>.Instance.Publish(null, new EventHandlers.VideoManager.VideoKeyButtonDeviceChangeEventArgs() { IsHaveKeyButton = value });
            }
        }

        /// <summary>
        /// Re-applies the resolution for the active mode when it no longer matches the one on show,
        /// by setting IsChangingResolution and calling the scene's resolution-changed handler
        /// directly.
        /// </summary>
        public void ChangedResolution()
        {
            // Nothing is done while no video is shown.
            if (!MainDeviceScene.IsVideoShow)
                return;
            ResolutionModel currentResolution = null;
            // Video mode compares against CurrentVideoResolution and picture mode against
            // CurrentResolution. The two checks are exclusive, so exactly one of them assigns.
            if (MainDeviceScene.IsVideoModel)
            {
                currentResolution = MainDeviceScene.CurrentVideoResolution;
            }
            if (!MainDeviceScene.IsVideoModel)
            {
                currentResolution = MainDeviceScene.CurrentResolution;
            }
            if (MainDeviceScene.currentShowResolution != null && currentResolution != null)
            {
                // Both dimensions must differ. For example, 1920x1080 against a shown 1280x720
                // triggers the change, but 1920x1080 against 1920x1200 does not, because the
                // widths match.
                if (currentResolution.Height != MainDeviceScene.currentShowResolution.Height
                    && currentResolution.Width != MainDeviceScene.currentShowResolution.Width)
                {
                    MainDeviceScene.IsChangingResolution = true;
                    MainDeviceScene.CallOnCurrentResolutionChanged(currentResolution , null);
                }
            }
        }


        /// <summary>
        /// 采集中
        /// </summary>
        public bool IsInCapture
        {
            get
            {
                return isInCapture;
            }
            set
            {
                isInCapture = value;
                RaisePropertyChanged("IsInCapture");
            }
        }

        /// <summary>
        /// 是否有辅助摄像头
        /// </summary>
        public bool IsHaveSubCamera
        {
            get
            {
                return isHaveSubCamera;
            }
            set
            {
                isHaveSubCamera = value;
                RaisePropertyChanged("IsHaveSubCamera");
            }
        }

        /// <summary>
        /// 语音设备ComboBox数据集合
        /// </summary>
        public ObservableCollection<AudioDeviceModel> AudioDeviceCollection
        {
            get
            {
                return audioDeviceCollection;
            }
            set
            {
                audioDeviceCollection = value;
                RaisePropertyChanged("AudioDeviceCollection");
            }
        }

        /// <summary>
        /// 当前选中语音设备
        /// </summary>
        public AudioDeviceModel CurrentAudioDevice
        {
            get
            {
                return currentAudioDevice;
            }
            set
            {
                currentAudioDevice = value;
                RaisePropertyChanged("CurrentAudioDevice");
            }
        }

        /// <summary>
        /// 当前麦克风声音大小
        /// </summary>
        public int CurrentMicrophoneVolume
        {
            get
            {
                return currentMicrophoneVolume;
            }
            set
            {
                currentMicrophoneVolume = value;
                RaisePropertyChanged("CurrentMicrophoneVolume");
            }
        }

        /// <summary>
        /// 初始化语音设备
        /// </summary>
        public void InitAudio(bool isOpenOutKey)
        {
            // Replaces the whole collection, which raises AudioDeviceCollection change
            // notification for bound controls.
            AudioDeviceCollection = _iVideoManagerService.InitAudioDeviceCollection();
            // The first device becomes current; an empty list leaves the previous
            // CurrentAudioDevice in place. The device key is opened afterwards in either case.
            if (AudioDeviceCollection.Count > 0)
            {
                CurrentAudioDevice = AudioDeviceCollection[0];
            }
            //加载设备钥匙
            _iVideoManagerService.KeyOpenDevice();
        }

        /// <summary>
        /// 销毁设备
        /// </summary>
        /// <returns></returns>
        public bool UnInitVideoManager()
        {
            // View-side resources of both cameras are released before the service is shut down.
            // The method always returns true whatever the service does.
            ReleaseAllWorkingResource();
            _iVideoManagerService.UnInitService();
            return true;
        }

        /// <summary>
        /// 销毁设备
        /// </summary>
        /// <returns></returns>
        public bool UnInit()
        {
            // Same steps and same constant true result as UnInitVideoManager.
            ReleaseAllWorkingResource();
            _iVideoManagerService.UnInitService();
            return true;
        }

        /// <summary>
        /// Passes straight to the service with no device or null check.
        /// </summary>
        public void DoDllProcessDetach()
        {
            _iVideoManagerService.DoDllProcessDetach();
        }

        /// <summary>
        /// 改变采集模式，是否停止实时采集
        /// </summary>
        /// <param name="isStop"></param>
        /// <param name="timingEnum"></param>
        public void ChangeCaptureMode(bool isStop, TimingEnum timingEnum)
        {
            // Only the Auto, TimingFive and TimingSeven modes pause or resume auto-capture; any
            // other TimingEnum value leaves it as is.
            if (timingEnum == TimingEnum.Auto ||timingEnum == TimingEnum.TimingFive || timingEnum == TimingEnum.TimingSeven)
            {
                _iVideoManagerService.PauseAutoCapture(MainDeviceScene.CurrentDevice, isStop);
            }
        }

        /// <summary>
        /// 采集(适配WorkFlow,EventPaper)
        /// </summary>
        public bool Capture(string path)
        {
            // A null device or a negative Key returns false at once without touching auto-capture.
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                bool isChangeResolution = false;
                // When capture and preview resolutions differ in either dimension, the capture
                // takes longer, so IsInCapture is raised to show a busy state. Equal sizes skip
                // it.
                if (MainDeviceScene.CurrentResolution.Width != MainDeviceScene.CurrentPreviewResolution.Width
                    || MainDeviceScene.CurrentResolution.Height!=MainDeviceScene.CurrentPreviewResolution.Height)
                {
                    isChangeResolution = true;
                }
                // Auto-capture is paused for the duration of the manual capture and resumed after
                // the delay below, so the two do not overlap.
                _iVideoManagerService.PauseAutoCapture(MainDeviceScene.CurrentDevice, true);
                if (isChangeResolution)
                {
                    IsInCapture = true;
                }
              
                // The service result is kept and returned after the follow-up steps, which run
                // whether the capture succeeded or failed.
                bool captureResult = _iVideoManagerService.Capture(MainDeviceScene.CurrentDevice, path);

                //延时
                Task tIndicatorTask = new Task(() =>
                {
                    // Plays the capture indicator through the locator's ICaptureAudioDisplay, then
                    // sleeps 500 ms inside the task.
                    ViewModelLocator vLocator = ViewModelLocator.GetInstance();
                    vLocator.ICaptureAudioDisplay.AudioDisplay();
                    System.Threading.Thread.Sleep(500);
                });
                tIndicatorTask.Start();
                // Waiting on the task blocks the calling thread for the indicator plus the 500 ms
                // sleep, so auto-capture resumes and IsInCapture clears only after that.
                tIndicatorTask.Wait();

                IsInCapture = false;
                _iVideoManagerService.PauseAutoCapture(MainDeviceScene.CurrentDevice, false);
                // Announces the capture to listeners of ReportProcessEventArgs with "Capture" as
                // sender; this is published on success and failure alike.
                EventAggregator<EventHandlers.NavigationBar.ReportProcessEventArgs>.Instance.Publish("Capture", new EventHandlers.NavigationBar.ReportProcessEventArgs());
                // Command re-query is marshalled through ApplicationHelper.Invoke because this
                // method may run off the UI thread.
                ApplicationHelper.Invoke(new Action(() => CommandManager.InvalidateRequerySuggested()));
                return captureResult;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 采集(适配WorkView)
        /// </summary>
        public bool CaptureM( string srcPath, DeviceModel device)
        {
            // Any exception from the checks, the indicator setup or the service call is logged and
            // the method returns false.
            try
            {
                LogHelper.LogInfo("Capture Main");
                // Uses the passed device for the key check and the capture, but the busy check
                // below still compares the main scene's resolutions.
                if (device != null && device.Key >= 0)
                {

                    bool isChangeResolution = false;
                    if (MainDeviceScene.CurrentResolution.Width != MainDeviceScene.CurrentPreviewResolution.Width
                        || MainDeviceScene.CurrentResolution.Height != MainDeviceScene.CurrentPreviewResolution.Height)
                    {
                        isChangeResolution = true;
                    }

                    if (isChangeResolution)
                    {
                        IsInCapture = true;
                    }

                    // When IsCloseCameraAudio is 0 the indicator task is started and not awaited,
                    // so unlike Capture there is no delay and auto-capture is not paused here.
                    if (App.SoftwareModel.IsCloseCameraAudio == 0)
                    {
                        Task tIndicatorTask = new Task(() =>
                        {
                            ViewModelLocator vLocator = ViewModelLocator.GetInstance();
                            vLocator.ICaptureAudioDisplay.AudioDisplay();
                        });
                        tIndicatorTask.Start();
                    }

                    // The path goes to the service's CaptureM; IsInCapture is cleared only on the
                    // normal return path.
                    bool captureResult = _iVideoManagerService.CaptureM(device, srcPath);

                    LogHelper.LogInfo("Capture Main End");
                    IsInCapture = false;
                    return captureResult;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
            return false;
        }

        /// <summary>
        /// 只处理文本检测保存,不保存图片数据
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        public bool CaptureToDesktopDetect(StringBuilder srcPath, DeviceModel device)
        {
            bool captureResult = false;
            // Returns false without calling the service for a null device or negative Key. The
            // StringBuilder is passed through unchanged.
            if (device != null && device.Key >= 0)
            {
                captureResult = _iVideoManagerService.CaptureToDesktopDetect(device, srcPath);
            }
            return captureResult;
        }
        #region 多机位摄像头
        /// <summary>
        /// 子屏幕属性对象
        /// </summary>
        public SubDevice SubDevice
        {
            get
            {
                return subDevice;
            }
            set
            {
                subDevice = value;
                RaisePropertyChanged("SubDevice");
            }
        }

        /// <summary>
        /// 采集(子屏幕)
        /// </summary>
        public bool SubCamCapture(string path)
        {
            // The guard reads SubDevice.CurrentDevice.Key directly, so CurrentDevice must be set
            // on the sub device before calling.
            if (SubDevice != null && (SubDevice.CurrentDevice.Key >= 0))
            {
                return _iVideoManagerService.Capture(SubDevice.CurrentDevice, path);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 采集(子屏幕)
        /// </summary>
        public bool VisualSubCamCapture(string path, DeviceModel SubDev)
        {
            // Works on an explicit device rather than SubDevice.CurrentDevice and logs around the
            // call.
            if (SubDev != null && (SubDev.Key >= 0))
            {
                LogHelper.LogInfo("Capture sub camera");
                var captureResult = _iVideoManagerService.Capture(SubDev, path);
                LogHelper.LogInfo("Capture sub camera end");
                return captureResult;
            }
            else
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// 开启文档矫正
        /// </summary>
        /// <returns></returns>
        public bool SetCroppingStyle(CroppingEnum value)
        {
            // Applies only to a main-type device with a valid key; otherwise returns false with no
            // service call.
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0 && MainDeviceScene.CurrentDevice.DeviceType == DeviceTypeEnum.Main)
            {
                // The flag is true when Soft_Name, upper-cased, starts with "IRIS". For example
                // "Iris Pro" gives true and "Desk" gives false.
                bool bIsIrisVisual = App.SoftwareModel.Soft_Name.ToUpper().StartsWith("IRIS");
                return _iVideoManagerService.SetCroppingStyle(MainDeviceScene.CurrentDevice.Key, value, bIsIrisVisual);
            }
            return false;
        }

        /// <summary>
        /// 开启文档矫正
        /// </summary>
        /// <returns></returns>
        public bool SetCroppingStyle(int device, CroppingEnum value)
        {
            // The three automatic desktop modes report their target count through the callback.
            // They start with a published count of 0, which SetCaptureAutoCropCountCallBack then
            // updates as targets are found.
            if (value==CroppingEnum.AutomaticDesktop || value==CroppingEnum.AutomaticMultiDesktop || value==CroppingEnum.AutomaticDesktop64)
            {
                EventAggregator<EventHandlers.GetCropStatueEvent>.Instance.Publish(null, new EventHandlers.GetCropStatueEvent() { CropRectCount = 0 });
                // Restores the callback if ClearAutoCropCallBack emptied it, so registration never
                // passes null for automatic modes.
                if (_callBackAutoCropTargetChange == null)
                    _callBackAutoCropTargetChange = SetCaptureAutoCropCountCallBack;
                _iVideoManagerService.RegCallBackAutoCrop(device, _callBackAutoCropTargetChange);
            }
            else
            {
                // Non-automatic modes publish a fixed count of 1 and unregister the count callback
                // by passing null.
                EventAggregator<EventHandlers.GetCropStatueEvent>.Instance.Publish(null, new EventHandlers.GetCropStatueEvent() { CropRectCount = 1 });
                _iVideoManagerService.RegCallBackAutoCrop(device, null);
            }
            // Unlike the overload above, the flag is always false here and no device type or key
            // check is made.
            return _iVideoManagerService.SetCroppingStyle(device, value, false);
        }

        /// <summary>
        /// Removes every delegate in the invocation list one by one, leaving
        /// _callBackAutoCropTargetChange null. An already null field returns at once.
        /// </summary>
        public void ClearAutoCropCallBack()
        {
            if (_callBackAutoCropTargetChange == null)
                return;
            List<callBackAutoCropTargetChange> callBackAutoCropTargetChanges = new List<callBackAutoCropTargetChange>();
            // The list is copied first because the loop below reassigns the field it would
            // otherwise be iterating.
            foreach (Delegate d in _callBackAutoCropTargetChange.GetInvocationList())
            {
                if (d is callBackAutoCropTargetChange)
                {
                    callBackAutoCropTargetChanges.Add(d as callBackAutoCropTargetChange);
                }
            }

            if (callBackAutoCropTargetChanges.Count > 0)
            {
                foreach (callBackAutoCropTargetChange d in callBackAutoCropTargetChanges)
                {
                    _callBackAutoCropTargetChange -=  d;
                }
                callBackAutoCropTargetChanges.Clear();
            }
        }
        /// <summary>
        /// cropType is ignored; only targetCount is published as CropRectCount.
        /// </summary>
        public void SetCaptureAutoCropCountCallBack(int cropType, int targetCount)
        {
            EventAggregator<EventHandlers.GetCropStatueEvent>.Instance.Publish(null, new EventHandlers.GetCropStatueEvent() { CropRectCount = targetCount });
        }

        /// <summary>
        /// 开启文档矫正
        /// </summary>
        /// <returns></returns>
        public bool SetSubDeviceCroppingStyle(CroppingEnum value)
        {
            // Applies only to a non-main device with a valid key; the check mirrors the
            // main-device overload but with the type test reversed.
            if (SubDevice.CurrentDevice != null && SubDevice.CurrentDevice.DeviceType != DeviceTypeEnum.Main && SubDevice.CurrentDevice.Key >= 0)
            {
                bool bIsIrisVisual = App.SoftwareModel.Soft_Name.ToUpper().StartsWith("IRIS");
                bool result = _iVideoManagerService.SetCroppingStyle(SubDevice.CurrentDevice.Key, value, bIsIrisVisual);
                //激活了自动裁切便可以弹出小窗口
                if (result && value != CroppingEnum.ManualCust)
                {
                    // The sub detection window flag follows the service result only for automatic
                    // modes. ManualCust or a failed call both set it to false.
                    SubDevice.IsOpenSubDect = result;
                }
                else
                {
                    SubDevice.IsOpenSubDect = false;
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// 获取当前设备的DPI
        /// </summary>
        /// <returns></returns>
        public int GetCurrentDPI()
        {
            // Falls back to 96 when no usable main device exists.
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                return _iVideoManagerService.GetCurrentDPI(MainDeviceScene.CurrentDevice);
            }
            return 96;
        }

        /// <summary>
        /// 获取裁切位置 从预览图像裁切
        /// </summary>
        /// <returns></returns>
        public List<MRectR> GetCroppingPosFromPreview()
        {
            List < MRectR > mRectRs = new List<MRectR>();
            // Reads the device from DeviceListOps' selected entry rather than MainDeviceScene.
            // Without a valid selection an empty list is returned, never null.
            if (DeviceListOps.Instance.CurSelectedDevice != null && DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.Key >= 0)
            {
                mRectRs = _iVideoManagerService.GetCroppingPosFromPreview(DeviceListOps.Instance.CurSelectedDevice.CurrentDevice);
            }
            return mRectRs;
        }

        /// <summary>
        /// 获取裁切位置 从预览图像裁切
        /// </summary>
        /// <returns></returns>
        public List<MRectR> GetSubDeviceCroppingPos()
        {
            var mRectRs = new List < MRectR >();
            // Same empty-list fallback as GetCroppingPosFromPreview, but for the sub device.
            if (SubDevice.CurrentDevice != null && SubDevice.CurrentDevice.Key >= 0)
            {
                mRectRs = _iVideoManagerService.GetCroppingPosFromPreview(SubDevice.CurrentDevice);
            }
            return mRectRs;
        }

        /// <summary>
        /// 检查是否可以做文档翻转
        /// </summary>
        /// <returns></returns>
        public bool IsCanFigTrans()
        {
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                return _iVideoManagerService.IsCanFigTrans(MainDeviceScene.CurrentDevice);
            }
            return false;
        }

        /// <summary>
        /// 启动定时器
        /// </summary>
        public bool StartAutoCaptureTiming(int type, int totalValue, AutoCaptureTimingFun handler,bool detection)
        {
            // Without a valid main device nothing is stored and false is returned.
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                // Handler and total are stored before starting, so OnAutoCaptured can forward the
                // first state as soon as the service reports it.
                _autoCaptureTimingFunHandle = handler;
                _autoCaptureTimmingTotal = totalValue;
                // Passes _autoCaptureTimmingHandle, which InitializedAttribute must already have
                // set to OnAutoCaptured.
                return _iVideoManagerService.StartAutoCaptureTiming(MainDeviceScene.CurrentDevice, type, totalValue, _autoCaptureTimmingHandle,detection);
            }
            return false;
        }

        /// <summary>
        /// 注册活件识别回调方法
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool RegisterKeyRecept(Action<int> action)
        {
            // Replaces any earlier action. OnKeyRecept invokes it for key states other than -1 and
            // -2. Always returns true.
            MainDeviceScene._keyReceptAction = action;
            return true;
        }

        /// <summary>
        /// 显示视频参数设置菜单
        /// </summary>
        public void ShowVideoSettingWnd()
        {
            // No device check; CurrentDevice must be non-null.
            CamSDKHelper.camShowImageSettingWindow(MainDeviceScene.CurrentDevice.Key);
        }

        /// <summary>
        /// 开始录像
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool StartVideo(string path, int videoFormat, int rate,double subCamX = 0,double subCamY = 0,double subCamW = 0,double subCamH = 0, int compressionRadio = 25)
        {
            // A fill light that is on is switched off before recording starts.
            if (MainDeviceScene.IsOpenLight)
                DeviceOpManager.CloseLight(MainDeviceScene,false);
            // Returns false when there is no valid main device.
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                List<DeviceModel> videoDeviceList = new List<DeviceModel>();
                // Ten slots per array, though only index 0 (main) and index 1 (sub) are filled.
                // Unfilled entries stay 0.
                int[] left = new int[10], top = new int[10], width = new int[10], height = new int[10];

                // The main camera occupies the full frame at origin 0,0. Its size is the video
                // resolution, or stays 0 if none is set.
                if (MainDeviceScene.CurrentDevice != null)
                {
                    videoDeviceList.Add(MainDeviceScene.CurrentDevice);
                    left[0] = 0;
                    top[0] = 0;
                    // Without a video resolution the sub camera block below is skipped as well.
                    if (MainDeviceScene.CurrentVideoResolution != null)
                    {
                        width[0] = MainDeviceScene.CurrentVideoResolution.Width;
                        height[0] = MainDeviceScene.CurrentVideoResolution.Height;
                    }
                }

                //在开启 副摄像头时，需要转换 副摄像头的 Capture 尺寸到 Preview 尺寸上去 然后根据主摄像头的 比例再转换终 CaptureSize
                if (SubDevice != null && SubDevice.CurrentDevice != null && MainDeviceScene.CurrentVideoResolution != null)
                {
                    //主摄像头图片 Capture size 尺寸
                    videoDeviceList.Add(SubDevice.CurrentDevice);

                    // Sub-camera coordinates arrive in main preview space and are scaled by the
                    // ratio of video to preview size. For example, video 1920x1080 over preview
                    // 960x540 gives a scale of 2 on each axis.
                    double capWidth = MainDeviceScene.CurrentPreviewResolution.Width;
                    double capHeight = MainDeviceScene.CurrentPreviewResolution.Height;
                    //主摄像头把图像压缩成预览图像需要的缩放比例 正常是2左右或者1
                    double fullScalew = MainDeviceScene.CurrentVideoResolution.Width / capWidth;
                    // Width and height scale separately, so a preview whose aspect differs from
                    // the video stretches the sub rectangle unevenly.
                    double fullScaleh = MainDeviceScene.CurrentVideoResolution.Height / capHeight;
                    //副摄像头的坐标基于主摄像头的预览图像
                    double subVideoX = subCamX * fullScalew;
                    double subVideoY = subCamY * fullScaleh;

                    //副摄像头的预览图像尺寸
                    double subVideoWidth = subCamW * fullScalew;
                    double subVideoHeight = subCamH * fullScaleh;

                    // Continuing the example with sub x=100, y=50, w=200, h=150: left becomes 200,
                    // width 400 and height 300.
                    width[1] = (int)subVideoWidth;
                    height[1] = (int)subVideoHeight;
                    left[1] = (int)subVideoX;

                    // The vertical origin is flipped to count from the bottom of the video frame.
                    // In the example, top becomes 1080 - 100 - 300 = 680.
                    subVideoY = MainDeviceScene.CurrentVideoResolution.Height - (int)subVideoY - (int)subVideoHeight;
                    // A rectangle reaching past the top edge would go negative, so it is clamped
                    // to 0.
                    if (subVideoY < 0)
                        subVideoY = 0.0;
                    //把坐标从 Preview->Capture->Video 视频输出的坐标
                    top[1] = (int)subVideoY;
                }

                //开始录像
                bool bRet = _iVideoManagerService.StartVideo(videoDeviceList,   CurrentAudioDevice,
                                                             path,              videoFormat,
                                                             0,                 rate,
                                                             left,              top,
                                                             width,             height,
                                                             volume =>
                {
                    // Runs whenever the service reports a volume, which raises
                    // CurrentMicrophoneVolume change notification for the meter binding.
                    CurrentMicrophoneVolume = volume;
                }, compressionRadio);
                return bRet;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 视频切割(转为A3,转为A4)
        /// </summary>
        /// <param name="isA5"></param>
        /// <param name="mainVm"></param>
        public void SetA5CropType(bool isA5,MainViewModel mainVm)
        {
            // The UI is locked and video hidden before switching. IsChangingFormat tells other
            // code that a format change is in progress.
            MainDeviceScene.IsChangingFormat = true;
            MainDeviceScene.IsVideoShow = false;
            mainVm.IsGroupModelsEnabled = false;
            mainVm.IsTabEnabled = false;
            CommandManager.InvalidateRequerySuggested();
            // The 2-second sleep runs on a background task so the UI thread stays free while the
            // device settles.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(2000);
                // The conversion flag is set only after the delay.
                MainDeviceScene.IsNeedConvertToA5 = isA5;
            }).ContinueWith(r =>
            {
                // The continuation runs even if the task faulted, so the UI is always unlocked.
                // Only the two MainViewModel flags are set through the dispatcher.
                MainDeviceScene.IsChangingFormat = false;
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    mainVm.IsGroupModelsEnabled = true;
                    mainVm.IsTabEnabled = true;
                }));
            });
        }

        /// <summary>
        /// 获取裁切位置(从图像中)
        /// </summary>
        /// <returns></returns>
        public List<MRectR> GetMRectRList(double regGridWidth, double scale,double angle, double offsetx, double offsety)
        {
            // Builds one square in capture-resolution pixels, centred on the image and shifted by
            // the given offsets. An angle other than 0, 90, 180, 270 or -90 returns an empty list.
            List<MRectR> list = new List<MRectR>();
            double width = MainDeviceScene.CurrentResolution.Width;
            double height = MainDeviceScene.CurrentResolution.Height;

            // Ratio of capture to preview width, used to convert preview-space values to capture
            // pixels.
            double scale1 = width / MainDeviceScene.CurrentPreviewResolution.Width;
            // Half side of the square. For example, regGridWidth 220, scale 1, capture width 2000
            // and preview 1000 (scale1 = 2) give (110 - 10) / 1 * 2 = 200.
            int length = (int)((regGridWidth / 2 - 10) / scale * scale1);

            //根据图片方向而改变坐标
            if (angle == 0)
            {
                // At angle 0 the offsets are subtracted on their own axes. With the numbers above,
                // zero offsets and height 1500, the corners run from (800, 550) to (1200, 950).
                list.Add(new MRectR()
                {
                    Angle = 0,
                    Points = new MPoint[]
                    {
                        new MPoint(){X=(int)(width/2-length - offsetx/scale*scale1),Y=(int)(height/2-length- offsety/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length - offsetx/scale*scale1),Y=(int)(height/2-length- offsety/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length - offsetx/scale*scale1),Y=(int)(height/2+length- offsety/scale*scale1)},
                        new MPoint() {X=(int)(width/2-length - offsetx/scale*scale1),Y=(int)(height/2+length- offsety/scale*scale1)}
                    }
                });
            }
            else if (angle == 90)
            {
                // At 90 degrees the axes swap: X moves by -offsety and Y by +offsetx. The stored
                // Angle stays 0 in every branch.
                list.Add(new MRectR()
                {
                    Angle = 0,
                    Points = new MPoint[]
                    {
                        new MPoint(){X=(int)(width/2-length  - offsety/scale*scale1),Y=(int)(height/2-length+ offsetx/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length - offsety/scale*scale1),Y=(int)(height/2-length + offsetx/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length - offsety/scale*scale1),Y=(int)(height/2+length +offsetx/scale*scale1)},
                        new MPoint() {X=(int)(width/2-length  - offsety/scale*scale1),Y=(int)(height/2+length + offsetx/scale*scale1)}
                    }
                });
            }
            else if (angle == 180)
            {
                // At 180 degrees both offsets are added instead of subtracted.
                list.Add(new MRectR()
                {
                    Angle = 0,
                    Points = new MPoint[]
                    {
                        new MPoint(){X=(int)(width/2-length +offsetx/scale*scale1),Y=(int)(height/2-length + offsety/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length + offsetx/scale*scale1),Y=(int)(height/2-length + offsety/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length + offsetx/scale*scale1),Y=(int)(height/2+length + offsety/scale*scale1)},
                        new MPoint() {X=(int)(width/2-length + offsetx/scale*scale1),Y=(int)(height/2+length + offsety/scale*scale1)}
                    }
                });
            }
            else if (angle == 270 || angle == -90)
            {
                // At 270 or -90 degrees X moves by +offsety and Y by -offsetx, the mirror of the
                // 90-degree case.
                list.Add(new MRectR()
                {
                    Angle = 0,
                    Points = new MPoint[]
                    {
                        new MPoint(){X=(int)(width/2-length + offsety/scale*scale1),Y=(int)(height/2-length- offsetx/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length + offsety/scale*scale1),Y=(int)(height/2-length- offsetx/scale*scale1)},
                        new MPoint() {X=(int)(width/2+length + offsety/scale*scale1),Y=(int)(height/2+length -offsetx/scale*scale1)},
                        new MPoint() {X=(int)(width/2-length  + offsety/scale*scale1),Y=(int)(height/2+length - offsetx/scale*scale1)}
                    }
                });
            }
            
            // Corners are truncated to int, and each list holds at most one rectangle.
            return list;
        }

        public bool PauseSubDevice(bool bPause)
        {
            // Pausing is attempted only when the sub device has a valid key and a VideoFrame;
            // otherwise it returns false.
            if (SubDevice!=null && SubDevice.CurrentDevice.Key >= 0 && SubDevice.VideoFrame != null)
            {
                return _iVideoManagerService.PauseSubDevice(SubDevice.CurrentDevice, bPause);
            }else
            {
                return false;
            }
        }

        /// <summary>
        /// 图片旋转角度 0 或者 90
        /// </summary>
        /// <returns></returns>
        public int GetDimension()
        {
            // Falls back to 1 when there is no usable main device.
            if (MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                return _iVideoManagerService.GetDimension(MainDeviceScene.CurrentDevice);
            }else
            {
                return 1;
            }
        }

        public bool CheckLicense()
        {
           // Returns the service result directly with no device check.
           return _iVideoManagerService.CheckLicense();
        }

        public int ReloadSDK(int discoverType)
        {
            // discoverType is passed through. OnDeviceListChanged calls this with
            // App.ReadDeviceState() after a device change.
            return _iVideoManagerService.ReloadSDK(discoverType);
        }

        /// <summary>
        /// 需要将VM中的设备相关赋空
        /// </summary>
        /// <param name="serviceInitResult"></param>
        public bool ClearDeviceValue(int serviceInitResult,bool isClear = true)
        {
            #region 清空设备
            // Clears the main scene's selections and flags and marks the main camera unusable.
            // Nothing here is sent to the service.
            MainDeviceScene.CurrentResolution = null;
            MainDeviceScene.CurrentPreviewResolution = null;
            MainDeviceScene.CurrentFormat = null;
            MainDeviceScene.CurrentDevice = null;
            MainDeviceScene.IsFocusAvailability = false;
            IsInCapture = false;
            MainDeviceScene.IsHaveBookDevice = false;
            MainDeviceScene.IsSupportLightCtrl = false;
            MainDeviceScene.IsDoubleCamera = false;
            MainDeviceScene.IsOpenLight = false;
            IsMainCameraEnable = false;
            // VideoModel属性清空
            MainDeviceScene.IsVideoShow = false;
            SubDevice.IsVideoShow = false;

            // The _lastSize fields of both cameras are zeroed.
            MainDeviceScene._mainParameter._lastSize = 0;
            SubDevice._mainParameter._lastSize = 0;

            // Only 0 counts as licensed. UinitForPowerChanged passes -1, which marks the licence
            // absent.
            if (serviceInitResult == 0)
            {
                MainDeviceScene.IsHaveLicence = true;
            }
            else
            {
                MainDeviceScene.IsHaveLicence = false; ;
            }

            // With isClear false the device, format and resolution lists keep their entries. Null
            // lists are skipped.
            if (isClear)
            {
                if (MainDeviceScene.DeviceCollection != null)
                    MainDeviceScene.DeviceCollection.Clear();
                if (SubDevice.DeviceCollection != null)
                    SubDevice.DeviceCollection.Clear();
                if (MainDeviceScene.VideoFormatCollection != null)
                    MainDeviceScene.VideoFormatCollection.Clear();
                if (MainDeviceScene.ResolutionCollection != null)
                    MainDeviceScene.ResolutionCollection.Clear();
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 设置设备有效
        /// </summary>
        public void SetMainDeviceEnable()
        {
            // Raises IsMainCameraEnable change notification; the reopen methods call this after
            // opening a camera.
            IsMainCameraEnable = true;
        }
        /// <summary>
        /// 关闭补光
        /// </summary>
        /// <param name="key"></param>
        public void CloseAllLight(int key)
        {
            // 关闭补光
           CamSDKHelper.camSetLightCtrl(key, 0, 0);
        }
        /// <summary>
        /// 关闭补光1
        /// </summary>
        /// <param name="key"></param>
        public void ClosepPliotLight(int key)
        {
            // 关闭补光
            CamSDKHelper.camSetLightCtrl(key, 1, 0);
        }
        /// <summary>
        /// 开启补光12工作补光
        /// </summary>
        public int OpenWorkLight(int key)
        {
           // Passes DeviceWorkLight from the software settings and returns the SDK result.
           return  CamSDKHelper.camSetLightCtrl(key, 1, App.SoftwareModel.DeviceWorkLight);
        }
        /// <summary>
        /// 开启补光2非工作补光
        /// </summary>
        /// <param name="key"></param>
        public int OpenNormalLight(int key)
        {
            // 打开补光2
            return CamSDKHelper.camSetLightCtrl(key, 1, App.SoftwareModel.DeviceNormalLight);
        }
        /// <summary>
        /// 设置设备成A3或A4
        /// </summary>
        /// <param name="isA3"></param>
        public void SetA3OrA4(bool isA3)
        {
            // Does nothing while no video is shown, so deviceScaleValue keeps its old value.
            if (!MainDeviceScene.IsVideoShow)
                return;
            // Records the value sent so that later zoom steps start from it. For example, after A3
            // (167) one DeviceScaleZoomOut sends 197.
            if (isA3)
            {
                // The A3 and A4 branches differ only in the value 167 or 100.
                CamSDKHelper.camSetVideoParameter(MainDeviceScene.CurrentDevice.Key, 1, 3, 167, 2);               
                deviceScaleValue = 167;
            }
            else
            {
                CamSDKHelper.camSetVideoParameter(MainDeviceScene.CurrentDevice.Key, 1, 3, 100, 2);
                deviceScaleValue = 100;
            }
        }
        /// <summary>
        /// 设备缩小
        /// </summary>
        public void DeviceScaleZoomOut()
        {
               
           // Steps up by 30 and caps at 400. From 100, ten calls reach 400 (100, 130, ... 370,
           // 400) and further calls keep sending 400.
           deviceScaleValue += 30;
                if (deviceScaleValue >= 400)
                    deviceScaleValue = 400;
           // Sends the value even when it was already at the cap; there is no video-shown check
           // here, unlike SetA3OrA4.
           CamSDKHelper.camSetVideoParameter(MainDeviceScene.CurrentDevice.Key, 1, 3, deviceScaleValue, 2);

        }
        /// <summary>
        /// 设备放大
        /// </summary>
        public void DeviceScaleZoomIn()
        {
                
           // Steps down by 30 and floors at 100. For example, 160 gives 130, then 100, then stays
           // 100.
           deviceScaleValue -= 30;
                if (deviceScaleValue <= 100)
                    deviceScaleValue = 100;
           CamSDKHelper.camSetVideoParameter(MainDeviceScene.CurrentDevice.Key, 1, 3, deviceScaleValue, 2);
        }

        /// <summary>
        /// 若是网络设备需要先设置地址再调用此方法初始化
        /// </summary>
        public void InitSDK()
        {
            // App.ReadDeviceState() selects the connection type; the summary requires a network
            // device's address to be set before this call.
            _iVideoManagerService.InitService(App.ReadDeviceState());
        }
        /// <summary>
        /// 释放所有设备，重新初始化SDK并打开最后一次打开的设备
        /// </summary>
        /// <returns></returns>
        public bool ReOpenCurrentDevice()
        {
            // Full cycle: release resources and shut the service down, start it again, enumerate
            // devices, then open the first one.
            UnInitVideoManager();
            InitSDK();
            MainDeviceScene.DeviceCollection = _iVideoManagerService.InitDeviceCollection();
            // An empty enumeration leaves CurrentDevice null, and OpenCamera is still called. The
            // method always returns true.
            MainDeviceScene.CurrentDevice = MainDeviceScene.DeviceCollection.FirstOrDefault();
            // Zeros are passed for all three OpenCamera arguments.
            MainDeviceScene.OpenCamera(0, 0, 0);
            SetMainDeviceEnable();
            return true;
        }
        /// <summary>
        /// 获取网络设备列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<DeviceModel> GetDeviceList()
        {
            // The toolbar link icon is hidden for an empty list and the link state initialised
            // otherwise. The list itself is returned as enumerated.
            ObservableCollection<DeviceModel> deviceList = _iVideoManagerService.InitDeviceCollection();
            if (deviceList.Count < 1)
            {
                ViewModelLocator.GetInstance().ToolBarViewModel.HiddeDeviceLinkStateIcon();
            }else
            {
                ViewModelLocator.GetInstance().ToolBarViewModel.InitDeviceState();
            }
            return deviceList;
        }

        /// <summary>
        /// 将网络设备列表加载到VM
        /// </summary>
        /// <param name="deviceList"></param>
        public void LoadDeviceList(ObservableCollection<DeviceModel> deviceList)
        {
            // Each device is compared with Equals against the existing entries, so repeated loads
            // add no duplicates.
            foreach (var device in deviceList)
            {
                // The else branches are reached both by non-main devices and by main devices
                // already in the main list.
                if (device.DeviceType == DeviceTypeEnum.Main && !MainDeviceScene.DeviceCollection.Any(o => o.Equals(device)))
                {
                    MainDeviceScene.DeviceCollection.Add(device);
                }
                else if (App.SoftwareModel.IsHideSubCamera == 0 && !SubDevice.DeviceCollection.Any(o => o.Equals(device)))
                {
                    // With IsHideSubCamera at 0, every device that reaches this branch and is not
                    // yet listed goes to the sub list.
                    SubDevice.DeviceCollection.Add(device);
                }
                //比如326F这个f型顶拍的UVC摄像头，不显示副机位
                else if (App.SoftwareModel.IsHideSubCamera == 1 && device.VID.ToLower() == "0ac8" && device.PID.ToLower() == "3420" && !SubDevice.DeviceCollection.Any(o => o.Equals(device)))
                {
                    // With IsHideSubCamera at 1, only this one VID/PID pair, compared
                    // case-insensitively, still goes to the sub list.
                    SubDevice.DeviceCollection.Add(device);
                }
            }
        }
        /// <summary>
        /// 临时设备对象
        /// </summary>
        public DeviceModel TmpDevice
        {
            get;
            set;
        }
        /// <summary>
        /// 切换设备状态前释放资源
        /// </summary>
        public void UinitForPowerChanged()
        {
            // Order matters: working resources are released and the view state is cleared before
            // the service shuts down. The device lists are kept (isClear false) and the licence is
            // marked absent (-1).
            ReleaseAllWorkingResource();
            ClearDeviceValue(-1, false);
            _iVideoManagerService.UnInitService();
            // Tells listeners the video is hidden.
            EventAggregator<EventHandlers.VideoManager.VideoShowChangedArg>.Instance.Publish(null, new EventHandlers.VideoManager.VideoShowChangedArg() { IsShow = false });
        }

        /// <summary>
        /// 释放所有设备，重新初始化SDK并打USB设备果有则打USB，取消了网络设备则需要断网重新连接此方法不生效
        /// </summary>
        /// <returns></returns>
        public void ReOpenDeviceById(string pid,string vid)
        {
            // The service is started again without being shut down first; the caller is expected
            // to have done that, for example via UinitForPowerChanged.
            _iVideoManagerService.InitService(App.ReadDeviceState());
            var deviceCollection = _iVideoManagerService.InitDeviceCollection();
            // Only main-type devices are copied into the main list; sub devices from this
            // enumeration are dropped.
            MainDeviceScene.DeviceCollection?.Clear();
            foreach (var device in deviceCollection)
            {
                if (device.DeviceType == DeviceTypeEnum.Main)
                {
                    MainDeviceScene.DeviceCollection.Add(device);
                }
            }

            // No main device means the method returns before any camera is opened or enabled.
            if (MainDeviceScene.DeviceCollection == null || MainDeviceScene.DeviceCollection.Count <= 0)
            {
                return;
            }

            // Picks the device whose PID and VID both match exactly; no match leaves CurrentDevice
            // null before OpenCamera.
            MainDeviceScene.CurrentDevice = MainDeviceScene.DeviceCollection.FirstOrDefault(o => o.PID == pid && o.VID == vid);
            // Normal list mode opens with zeros; any other mode requests 1920x1080.
            if (DeviceOpManager.DeviceListModel == DeviceListModelEnum.Normal)
            {
                MainDeviceScene.OpenCamera(0, 0, 0);
            }
            else
            {
                MainDeviceScene.OpenCamera(1920, 1080, 0);
            }
            SetMainDeviceEnable();
        }


        /// <summary>
        /// 释放设备相关资源
        /// </summary>
        public void ReleaseAllWorkingResource()
        {
            // Main then sub; both must exist because neither is null-checked.
            MainDeviceScene.ReleaseWorkingResource();
            SubDevice.ReleaseWorkingResource();
        }
        /// <summary>
        /// 获取设备的最大宽度
        /// </summary>
        /// <returns>最大宽度</returns>
        public int GetCurrentResolutionWidth()
        {
            // Reads CurrentResolution, which ClearDeviceValue sets to null, so this needs a
            // selected resolution.
            return MainDeviceScene.CurrentResolution.Width;
        }
        /// <summary>
        /// 获取设备的最大高度
        /// </summary>
        /// <returns>最大高度</returns>
        public int GetCurrentResolutionHeight()
        {
            return MainDeviceScene.CurrentResolution.Height;
        }

        /// <summary>
        /// desc:设备列表变化
        /// </summary>
        /// <param name="type">
        /// 1 表示设备加入或移除, name 表示设备名字
        /// 2 表示裁切框人工设置 因人工设置错误而恢复默认大小, name 无意义
        /// </param>
        /// <param name="DeviceName"></param>
        /// <returns></returns>
        private bool OnDeviceListChanged(int type, StringBuilder DeviceName)
        {
            // Acts as a busy gate. While an earlier change is still being handled, the callback
            // returns false and does nothing.
            if (DeviceOpManager.isUpdateVideoManager)
            {
                LogHelper.LogInfo("DeviceListChange is bus");
                return false;
            }
            // Work moves to a background task and the callback returns true at once.
            Task.Factory.StartNew(()=> {
                try
                {
                    LogHelper.LogInfo("DeviceListChange to clear device");
                    // The flag stays set until OnCallBackDeviceDiscovered receives id -1, so
                    // further change notifications are ignored in the meantime.
                    DeviceOpManager.isUpdateVideoManager = true;
                    // Waits 2 seconds before clearing, giving the device change time to settle.
                    System.Threading.Thread.Sleep(2000);
                    // Real-time recognition is told to stop only for USB devices.
                    if (App.DevieStateEnum == DevieStateEnum.USB)
                    {
                        //通知结束实时识别
                        EventAggregator<EventHandlers.StopMultiRecordEventArgs>.Instance.Publish(this, new EventHandlers.StopMultiRecordEventArgs());
                    }
                    DeviceListOps.Instance.ClearDevices(this);
                    // Listeners get an empty device list with video marked not showing.
                    EventAggregator<EventHandlers.VideoManager.ReSetDevicesEventArg>.Instance.Publish(this, new EventHandlers.VideoManager.ReSetDevicesEventArg() { IsVideoShowing = false, Devices = new List<MainDevice>() });
                    return true;
                }
                catch (Exception ex)
                {
                    LogHelper.LogError("OnDeviceListChanged error:" + ex.StackTrace);
                    return false;
                }
            }).ContinueWith(t => {
                // The SDK is reloaded only when the clearing task returned true; an exception
                // there was logged and returned false, which skips the reload.
                if (t.Result)
                {
                    LogHelper.LogInfo("DeviceListChange to init device");
                    //重新设置设备状态
                    ReloadSDK(App.ReadDeviceState());
                }
            });
            // true here means the change was accepted for handling, not that the reload succeeded.
            return true;
        }

        /// <summary>
        /// id 表示 enum DeviceId 设备类型  name 表示 设备名字
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        private void OnCallBackDeviceDiscovered(int id, StringBuilder name)
        {
            // Only id -1 is handled; any other id is ignored.
            if (id == -1)
            {
                Task.Factory.StartNew(() =>
                {
                    // The device list is rebuilt on a background task.
                    DeviceListOps.Instance.ResetDeviceList(this);
                    // The camera is reopened only when this discovery follows a change handled by
                    // OnDeviceListChanged, whose flag is still set.
                    if (DeviceOpManager.isUpdateVideoManager)
                    {
                        DeviceListOps.Instance.OpenCameraWithReset();
                    }
                    // Clearing the flag lets OnDeviceListChanged accept new changes again.
                    DeviceOpManager.isUpdateVideoManager = false;
                    // The reset event with video showing is published only when at least one
                    // device was found.
                    if (DeviceListOps.Instance.DeviceList.Count > 0)
                    {
                        EventAggregator<EventHandlers.VideoManager.ReSetDevicesEventArg>.Instance.Publish(this, new EventHandlers.VideoManager.ReSetDevicesEventArg() { IsVideoShowing = true, Devices = DeviceListOps.Instance.DeviceList?.ToList() });
                    }
                });
            }
        }

      
        /// <summary>
        /// 自动采集 所有状态集合
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private bool OnAutoCaptured(int state)
        {
            // States arriving before StartAutoCaptureTiming stores a handler are dropped. The
            // return value is always true.
            if (_autoCaptureTimingFunHandle != null)
            {
                // Each state is forwarded together with the total stored by
                // StartAutoCaptureTiming.
                _autoCaptureTimingFunHandle(state, _autoCaptureTimmingTotal);
            }
            return true;
        }

        /// <summary>
        /// 钥匙注册按键事件处理
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private bool OnKeyRecept(int state)
        {
            // -1 and -2 are reserved states that set IsHasKeyButton to true or false, which also
            // publishes the key-button event.
            if (state == -1)
            {
                IsHasKeyButton = true;
            }
            else if (state == -2)
            {
                IsHasKeyButton = false;
            }
            else
            {
                // Any other state goes to the action from RegisterKeyRecept, only while a current
                // main device exists.
                if (MainDeviceScene._keyReceptAction != null && MainDeviceScene.CurrentDevice != null)
                {
                    MainDeviceScene._keyReceptAction(state);
                }
            }
            return true;
        }
        /// <summary>
        /// 获取设备的激活码
        /// </summary>
        /// <returns></returns>
        public string GetDevLicenseCode()
        {
            // Without a current main device an empty string is returned and the SDK is not called.
            if (MainDeviceScene.CurrentDevice == null)
                return "";
            // Preallocated 256-character buffer that the SDK call writes into.
            StringBuilder sb = new StringBuilder(new string('\0', 256));
            CamSDKHelper.camDevGetDevLicense(MainDeviceScene.CurrentDevice.Key, sb);
            return sb.ToString();
        }

        #endregion
        #region 基类Override
        /// <summary>
        /// 初始化属性
        /// </summary>
        protected override void InitializedAttribute()
        {
            // Fetches the service before anything else so the methods that use it can run.
            ViewModelLocator vLocator = ViewModelLocator.GetInstance();
            _iVideoManagerService = vLocator.IVideoManagerService;
            // Frame handlers are wired to the scenes' own receive methods; UnInitFrameHandle
            // removes them again.
            MainDeviceScene._mainHandle = MainDeviceScene.OnMainCameraFrameReceived;
            SubDevice._mainHandle = SubDevice.OnSubCameraFrameReceived;
            // Gives StartAutoCaptureTiming a non-null handle to pass to the service.
            _autoCaptureTimmingHandle = OnAutoCaptured;
            // Subscribes to timing-state changes so that stopping timed capture also stops the
            // device's auto-capture.
            EventAggregator<EventHandlers.VideoManager.VideoAutoCaptureTimingStateChangedEventArg>.Instance.Event += OnAutoCaptureTimingStateChanged;
        }

        /// <summary>
        /// 停止定时拍照时结束设备的自动拍照
        /// </summary>
        private void OnAutoCaptureTimingStateChanged(object sender, EventHandlers.VideoManager.VideoAutoCaptureTimingStateChangedEventArg e)
        {
            // Only a false TimingState with a valid main device stops the service's timing; a true
            // state is ignored.
            if (e != null && !e.TimingState && MainDeviceScene.CurrentDevice != null && MainDeviceScene.CurrentDevice.Key >= 0)
            {
                _iVideoManagerService.StopAutoCaptureTiming(MainDeviceScene.CurrentDevice);
            }
        }

        /// <summary>
        /// Removes the same handlers that InitializedAttribute attached.
        /// </summary>
        public void UnInitFrameHandle()
        {
            MainDeviceScene._mainHandle -= MainDeviceScene.OnMainCameraFrameReceived;
            SubDevice._mainHandle -= SubDevice.OnSubCameraFrameReceived;
        }

        /// <summary>
        /// Fetches the service again and registers both the device-change and discovery handlers in
        /// a single call.
        /// </summary>
        public void RegisterDeviceChanged()
        {
            ViewModelLocator vLocator = ViewModelLocator.GetInstance();
            _iVideoManagerService = vLocator.IVideoManagerService;
            // Stored in fields so the delegates handed to the service stay referenced by this view
            // model.
            _deviceChangedHandle = OnDeviceListChanged;
            _callBackDeviceDiscovered = OnCallBackDeviceDiscovered;
            _iVideoManagerService.RegisterDeviceChanged(_deviceChangedHandle, _callBackDeviceDiscovered);
        }
    
        /// <summary>
        /// Fetches the service again and registers OnKeyRecept for key events.
        /// </summary>
        public void RegisterKeyRecept()
        {
            ViewModelLocator vLocator = ViewModelLocator.GetInstance();
            _iVideoManagerService = vLocator.IVideoManagerService;
            // Stored in a field for the same reason as the device-change delegates.
            _keyReceptHandler = OnKeyRecept;
            _iVideoManagerService.KeyRegCallBackKeyRecept(_keyReceptHandler);
        }
        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {

        }

        protected override void RegisterLanguageHandle()
        {

        }
        #endregion
    }
}
