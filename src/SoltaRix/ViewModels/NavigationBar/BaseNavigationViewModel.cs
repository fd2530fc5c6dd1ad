/*
 * Base for navigation view models: it exposes the parameter models and option collections the
 * views bind to, each setter raising a change notification under the property's own name, and it
 * runs the capture pipeline. ExcuteAction checks CanExcuteAction, builds a ServiceModel from the
 * factory when none is passed, then calls BeforeCapture, CaptureM and AfterCapture in that order
 * with one shared page list that subclasses fill by overriding these virtual steps. ScanCapture
 * chooses between a single capture and timed capture. StartCapture hands the camera a callback
 * into ITimingCapture, and a timing-state event subscribed in the constructor clears IsTiming when
 * the camera's timer stops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using SoltaRix.Enums;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Helpers;
using SoltaRix.Models;
using SoltaRix.Models.FullScreenWindows;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.NavigationBar;
using SoltaRix.Models.Services;
using SoltaRix.Models.TempFile;
using SoltaRix.Models.VP;
using SoltaRix.Services;
using SoltaRix.Services.Navigation;
using SoltaRix.ViewModels.VideoManager;

namespace SoltaRix.ViewModels.NavigationBar
{
    /// <summary>
    /// 导航栏视图模型的基类:导航参数、工具栏参数、文件夹参数、选项集合,
    /// 以及拍照流程 ExcuteAction → BeforeCapture → CaptureM → AfterCapture
    /// </summary>
    public class BaseNavigationViewModel : BaseViewModel, IFunction, IScanCapture
    {
        #region Properties

        private NavigationEnum navigation;

        /// <summary>
        /// 导航(功能)类型
        /// </summary>
        public NavigationEnum Navigation
        {
            get { return navigation; }
            // Also copies the value into the current ToolBarParameter; a ToolBarParameter assigned
            // afterwards does not receive it, so set ToolBarParameter first and Navigation after.
            set
            {
                navigation = value;
                toolBarParameter.Navigation = value;
                RaisePropertyChanged("Navigation");
            }
        }

        private NavigationParameterModel navigationParameter = new NavigationParameterModel();

        /// <summary>
        /// 导航参数
        /// </summary>
        public NavigationParameterModel NavigationParameter
        {
            get { return navigationParameter; }
            set
            {
                navigationParameter = value;
                RaisePropertyChanged("NavigationParameter");
            }
        }

        private ToolBarParameterModel toolBarParameter = new ToolBarParameterModel();

        /// <summary>
        /// 工具栏参数
        /// </summary>
        public ToolBarParameterModel ToolBarParameter
        {
            get { return toolBarParameter; }
            set
            {
                toolBarParameter = value;
                RaisePropertyChanged("ToolBarParameter");
            }
        }

        private VideoParameterModel videoParameter = new VideoParameterModel();

        /// <summary>
        /// 视频参数
        /// </summary>
        public VideoParameterModel VideoParameter
        {
            get { return videoParameter; }
            set
            {
                videoParameter = value;
                RaisePropertyChanged("VideoParameter");
            }
        }

        private FolderParameterModel folderParameter = new FolderParameterModel();

        /// <summary>
        /// 文件夹参数
        /// </summary>
        public FolderParameterModel FolderParameter
        {
            get { return folderParameter; }
            set
            {
                folderParameter = value;
                RaisePropertyChanged("FolderParameter");
            }
        }

        private FullScreenParameter fullScreenParameter = new FullScreenParameter();

        /// <summary>
        /// 全屏参数
        /// </summary>
        public FullScreenParameter FullScreenParameter
        {
            get { return fullScreenParameter; }
            set
            {
                fullScreenParameter = value;
                RaisePropertyChanged("FullScreenParameter");
            }
        }

        /// <summary>
        /// 摄像头管理
        /// </summary>
        public VideoManagerViewModel VideoManager
        {
            // Read from the view model locator on every access rather than held in a field; the
            // code below still checks it for null before each use.
            get { return ViewModelLocator.GetInstance().VideoManagerViewModel; }
        }

        private TempFileParameterModel tempFileParameter = new TempFileParameterModel();

        /// <summary>
        /// 临时文件(多页/书本)参数
        /// </summary>
        public TempFileParameterModel TempFileParameter
        {
            get { return tempFileParameter; }
            set
            {
                tempFileParameter = value;
                RaisePropertyChanged("TempFileParameter");
            }
        }

        private bool isAutoFigTranslating;

        /// <summary>
        /// 是否正在自动图片翻译
        /// </summary>
        public bool IsAutoFigTranslating
        {
            get { return isAutoFigTranslating; }
            set
            {
                isAutoFigTranslating = value;
                RaisePropertyChanged("IsAutoFigTranslating");
            }
        }

        private bool isShowA3InTab;

        /// <summary>
        /// 双摄像头时 A3/A4 是否显示在页签中
        /// </summary>
        public bool IsShowA3InTab
        {
            get { return isShowA3InTab; }
            set
            {
                isShowA3InTab = value;
                RaisePropertyChanged("IsShowA3InTab");
            }
        }

        private bool isShowA3;

        /// <summary>
        /// 当前是否为 A3
        /// </summary>
        public bool IsShowA3
        {
            get { return isShowA3; }
            set
            {
                isShowA3 = value;
                RaisePropertyChanged("IsShowA3");
            }
        }

        private bool isShowA4;

        /// <summary>
        /// 当前是否为 A4
        /// </summary>
        public bool IsShowA4
        {
            get { return isShowA4; }
            set
            {
                isShowA4 = value;
                RaisePropertyChanged("IsShowA4");
            }
        }

        private bool isTiming;

        /// <summary>
        /// 是否正在定时拍照(或录像)
        /// </summary>
        public bool IsTiming
        {
            get { return isTiming; }
            set
            {
                isTiming = value;
                RaisePropertyChanged("IsTiming");
            }
        }

        private bool isHotKey;

        /// <summary>
        /// 是否由热键触发
        /// </summary>
        public bool IsHotKey
        {
            get { return isHotKey; }
            set
            {
                isHotKey = value;
                RaisePropertyChanged("IsHotKey");
            }
        }

        private bool isImageProcess;

        /// <summary>
        /// 是否正在处理图片
        /// </summary>
        public bool IsImageProcess
        {
            get { return isImageProcess; }
            set
            {
                isImageProcess = value;
                RaisePropertyChanged("IsImageProcess");
            }
        }

        private bool stopTimingButtonIsEnable = true;

        /// <summary>
        /// 停止定时按钮是否可用
        /// </summary>
        public bool StopTimingButtonIsEnable
        {
            get { return stopTimingButtonIsEnable; }
            set
            {
                stopTimingButtonIsEnable = value;
                RaisePropertyChanged("StopTimingButtonIsEnable");
            }
        }

        private bool isCanWriteLastSetting = true;

        /// <summary>
        /// 是否保存最后设置
        /// </summary>
        public bool IsCanWriteLastSetting
        {
            get { return isCanWriteLastSetting; }
            set
            {
                isCanWriteLastSetting = value;
                RaisePropertyChanged("IsCanWriteLastSetting");
            }
        }

        private bool showSubCameraInRightBootm;

        /// <summary>
        /// 副摄像头是否显示在右下角
        /// </summary>
        public bool ShowSubCameraInRightBootm
        {
            get { return showSubCameraInRightBootm; }
            set
            {
                showSubCameraInRightBootm = value;
                RaisePropertyChanged("ShowSubCameraInRightBootm");
            }
        }

        /// <summary>
        /// The option lists start empty; replacing a whole collection raises a change notification,
        /// while adding items relies on ObservableCollection's own notifications.
        /// </summary>
        private ObservableCollection<OutputFormatOptionModel> outputFormatOptionModels = new ObservableCollection<OutputFormatOptionModel>();

        /// <summary>
        /// 输出格式选项
        /// </summary>
        public ObservableCollection<OutputFormatOptionModel> OutputFormatOptionModels
        {
            get { return outputFormatOptionModels; }
            set
            {
                outputFormatOptionModels = value;
                RaisePropertyChanged("OutputFormatOptionModels");
            }
        }

        private ObservableCollection<NameFormatOptionModel> nameFormatOptionModels = new ObservableCollection<NameFormatOptionModel>();

        /// <summary>
        /// 命名方式选项
        /// </summary>
        public ObservableCollection<NameFormatOptionModel> NameFormatOptionModels
        {
            get { return nameFormatOptionModels; }
            set
            {
                nameFormatOptionModels = value;
                RaisePropertyChanged("NameFormatOptionModels");
            }
        }

        private ObservableCollection<ImageSettingOptionModel> imageSettingOptionModels = new ObservableCollection<ImageSettingOptionModel>();

        /// <summary>
        /// 色彩模式选项
        /// </summary>
        public ObservableCollection<ImageSettingOptionModel> ImageSettingOptionModels
        {
            get { return imageSettingOptionModels; }
            set
            {
                imageSettingOptionModels = value;
                RaisePropertyChanged("ImageSettingOptionModels");
            }
        }

        private ObservableCollection<NavigationGroupType> groupTypes = new ObservableCollection<NavigationGroupType>();

        /// <summary>
        /// 导航所属的分组
        /// </summary>
        public ObservableCollection<NavigationGroupType> GroupTypes
        {
            get { return groupTypes; }
            set
            {
                groupTypes = value;
                RaisePropertyChanged("GroupTypes");
            }
        }

        private string imageSettingName;

        public string ImageSettingName
        {
            get { return imageSettingName; }
            set
            {
                imageSettingName = value;
                RaisePropertyChanged("ImageSettingName");
            }
        }

        private string prefixName;

        public string PrefixName
        {
            get { return prefixName; }
            set
            {
                prefixName = value;
                RaisePropertyChanged("PrefixName");
            }
        }

        private string nameFormatName;

        public string NameFormatName
        {
            get { return nameFormatName; }
            set
            {
                nameFormatName = value;
                RaisePropertyChanged("NameFormatName");
            }
        }

        /// <summary>
        /// 还没有保存过文件夹时的文件夹(设置里“恢复默认”的文件夹)
        /// </summary>
        public static string DefaultFolderPath
        {
            // Built on each access from the user's Personal (Documents) folder plus Soft_Name and
            // a UserFiles subfolder, e.g. Documents\<Soft_Name>\UserFiles; it is not created here,
            // and UpdateServiceModel creates it when the capture folder falls back to it.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), App.SoftwareModel.Soft_Name + "\\UserFiles"); }
        }

        #endregion

        #region Method

        public BaseNavigationViewModel()
        {
            // Every instance subscribes to the camera's timing-state event; the IsTiming check in
            // the handler makes instances that are not timing ignore it.
            EventAggregator<VideoAutoCaptureTimingStateChangedEventArg>.Instance.Event += VideoAutoCaptureTimingStateChanged;
        }

        /// <summary>
        /// 初始化导航的视频、文件夹、全屏和临时文件参数及分组(导航参数和工具栏参数由各导航设置)
        /// </summary>
        public void InitModel()
        {
            // Replaces each object instead of resetting it, so bindings are notified but anything
            // still holding the old objects keeps stale ones; NavigationParameter and
            // ToolBarParameter are left untouched.
            VideoParameter = new VideoParameterModel();
            FolderParameter = new FolderParameterModel();
            FullScreenParameter = new FullScreenParameter();
            TempFileParameter = new TempFileParameterModel();
            GroupTypes = new ObservableCollection<NavigationGroupType>();
        }

        /// <summary>
        /// 按当前语言更新选项的显示名字(显示名字取自 DisplayKey 对应的语言项)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="options"></param>
        public void UpdateOptionDisplayName<T>(ObservableCollection<T> options) where T : BaseOptionModel
        {
            // A null collection is a no-op; options with no DisplayKey, or whose key is absent
            // from the current package, keep their previous DisplayName rather than being blanked.
            if (options == null) return;

            Dictionary<string, string> package = LanguageHelper.CurrentPackage;
            foreach (var option in options)
            {
                string text;
                // E.g. if the package maps key K to Color, an option whose DisplayKey is K now
                // shows Color, while an option with an unknown key keeps its old name.
                if (!string.IsNullOrEmpty(option.DisplayKey) && package.TryGetValue(option.DisplayKey, out text))
                {
                    option.DisplayName = text;
                }
            }
        }

        /// <summary>
        /// 拍照:没有服务模型时从导航参数和工具栏参数创建,然后依次执行拍照前、拍照、拍照后
        /// </summary>
        public void ExcuteAction(NavigationEnum navigaionEunm, NavigationParameterModel navigationParameter,
            ToolBarParameterModel toolBarParameter, ServiceModel service)
        {
            // Returns silently while an image is being processed, or in any other case a
            // subclass's override forbids.
            if (!CanExcuteAction()) return;

            // A null service means a fresh ServiceModel built from the given navigation and
            // parameters; a service that is passed in is used as is.
            if (service == null)
            {
                service = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(navigaionEunm, navigationParameter, toolBarParameter);
            }

            // One list travels through all three steps, so the pages CaptureM adds are the ones
            // AfterCapture sees.
            var pageModels = new List<BasePageModel>();
            if (!BeforeCapture(service, pageModels)) return;

            // CaptureM's result is not checked: AfterCapture runs even when capturing returns
            // false, as the base CaptureM always does, so AfterCapture overrides must cope with an
            // empty page list.
            CaptureM(service, pageModels);
            AfterCapture(service, pageModels);
        }

        /// <summary>
        /// 能否拍照:正在处理图片时不能
        /// </summary>
        public virtual bool CanExcuteAction()
        {
            return !IsImageProcess;
        }

        /// <summary>
        /// 拍照前:准备服务模型
        /// </summary>
        public virtual bool BeforeCapture(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            // UpdateServiceModel only changes the object's fields, so those changes reach
            // ExcuteAction's service even though ref points at this local parameter.
            return UpdateServiceModel(ref serviceModel);
        }

        /// <summary>
        /// 拍照
        /// </summary>
        public virtual bool CaptureM(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            // The base class captures nothing and reports failure; subclasses override this to
            // fill pageModels.
            return false;
        }

        /// <summary>
        /// 拍照后:图像处理和输出
        /// </summary>
        public virtual void AfterCapture(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
        }

        /// <summary>
        /// 更新服务模型:输出文件夹(默认为当前文件夹)必须存在、前缀必须合法,并写入当前 DPI
        /// </summary>
        /// <param name="serviceModel"></param>
        /// <returns>false 时不拍照</returns>
        public bool UpdateServiceModel(ref ServiceModel serviceModel)
        {
            // A null model leaves nothing to capture into, so the pipeline stops.
            if (serviceModel == null) return false;

            // The shared FolderParameter is filled with the default folder first, so the fallback
            // for the service below is never empty on the first capture.
            if (string.IsNullOrEmpty(FolderParameter.CurrentFolderPath))
            {
                FolderParameter.CurrentFolderPath = DefaultFolderPath;
            }

            // A folder the service already carries takes priority over the navigation's current
            // folder.
            if (string.IsNullOrEmpty(serviceModel.CurrentNavigationFolderPath))
            {
                serviceModel.CurrentNavigationFolderPath = FolderParameter.CurrentFolderPath;
            }

            // Guards the case where both sources are still empty.
            if (string.IsNullOrEmpty(serviceModel.CurrentNavigationFolderPath)) return false;

            // The prefix is checked before any directory is created, so an invalid prefix leaves
            // the file system unchanged and only shows a warning.
            if (!PathHelper.Valid(serviceModel.OutputInfo.Prefix, 30))
            {
                ShowDialogHelper.ShowValidWarn();
                return false;
            }

            // CreateDirectory makes every missing level and does nothing when the folder exists;
            // an invalid path or denied access is logged and cancels the capture instead of
            // throwing.
            try
            {
                Directory.CreateDirectory(serviceModel.CurrentNavigationFolderPath);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return false;
            }

            PathHelper.CreateDictByNavigationPath(serviceModel.CurrentNavigationFolderPath);

            // DPI comes from the camera only when a manager exists; otherwise the model keeps
            // whatever DPI it already had.
            if (VideoManager != null)
            {
                serviceModel.xDPI = VideoManager.GetCurrentDPI();
                // The vertical DPI is set equal to the horizontal one.
                serviceModel.yDPI = serviceModel.xDPI;
            }

            serviceModel.MosaicRectList = GetMosaicRectList();

            return true;
        }

        /// <summary>
        /// 预览上显示的打码框,换算成拍照分辨率下的图片坐标
        /// </summary>
        /// <returns></returns>
        private List<MosaicModelRect> GetMosaicRectList()
        {
            // An empty list is returned when there is no camera manager, the mosaic layer is
            // hidden, or the preview has no size; the size check also prevents dividing by zero.
            var result = new List<MosaicModelRect>();
            if (VideoManager == null) return result;

            // The preview size and boxes come from the shared video view model's VideoParameter,
            // not from this navigation's own VideoParameter property.
            var videoParameter = ViewModelLocator.GetInstance().VideoViewModel.VideoParameter;
            var resolution = VideoManager.MainDeviceScene.CurrentResolution;
            if (videoParameter.MosaicVisibility != Visibility.Visible || videoParameter.PreviewWidth <= 0 || videoParameter.PreviewHeight <= 0)
            {
                return result;
            }

            // Scale factors map preview pixels to capture pixels: a 1920×1080 capture shown in a
            // 960×540 preview gives 2 and 2, so a box corner at (100, 50) becomes (200, 100).
            double scaleW = resolution.Width / videoParameter.PreviewWidth;
            double scaleH = resolution.Height / videoParameter.PreviewHeight;
            // All five boxes are added, hidden ones included with their visibility copied, so a
            // non-empty result always has five entries.
            foreach (var mosaic in new[] { videoParameter.MosaicModel1, videoParameter.MosaicModel2, videoParameter.MosaicModel3, videoParameter.MosaicModel4, videoParameter.MosaicModel5 })
            {
                result.Add(new MosaicModelRect
                {
                    RectVisible = mosaic.MosaicVisibility,
                    TopLeftX = mosaic.MosaioLeftTopPointX * scaleW,
                    TopLeftY = mosaic.MosaioLeftTopPointY * scaleH,
                    BottomRightX = mosaic.MosaioRightBottomPointX * scaleW,
                    BottomRightY = mosaic.MosaioRightBottomPointY * scaleH
                });
            }

            return result;
        }

        /// <summary>
        /// 拍照按键:手动时直接拍照,定时时开始定时拍照
        /// </summary>
        public void ScanCapture()
        {
            // A missing Timing setting counts as manual and gives one immediate capture with a
            // freshly built service model.
            if (NavigationParameter.Timing == null || NavigationParameter.Timing.TimingMode == TimingEnum.Manual)
            {
                ExcuteAction(Navigation, NavigationParameter, ToolBarParameter, null);
            }
            else
            {
                StartCapture();
            }
        }

        /// <summary>
        /// 开始定时拍照:摄像头按间隔(自动模式为翻页检测)回调进度,进度由 ITimingCapture 处理,到点时拍照
        /// </summary>
        public void StartCapture()
        {
            // Without a camera manager or a timing setting nothing starts, and IsTiming keeps its
            // current value.
            if (VideoManager == null || NavigationParameter.Timing == null) return;

            int interval;
            bool detection = false;
            // TimingFive and TimingSeven give fixed intervals of 5 and 7; every other mode,
            // including Manual if this is called directly, uses interval 2 with detection switched
            // on.
            switch (NavigationParameter.Timing.TimingMode)
            {
                case TimingEnum.TimingFive:
                    interval = 5;
                    break;
                case TimingEnum.TimingSeven:
                    interval = 7;
                    break;
                default:
                    interval = 2;
                    detection = true;
                    break;
            }

            // Resolved once per start and captured by the callback, which passes this view model
            // so the handler can trigger its capture.
            ITimingCapture timingCapture = IocContainer.Resolve<ITimingCapture>();
            // IsTiming takes the camera's return value, and the stop button is enabled only when
            // timing actually started.
            IsTiming = VideoManager.StartAutoCaptureTiming(0, interval,
                (cur, total) => timingCapture.TimingCapture(cur, total, this), detection);
            StopTimingButtonIsEnable = IsTiming;
        }

        /// <summary>
        /// 定时拍照停止时(如切换界面),暂停摄像头的定时拍照
        /// </summary>
        private void VideoAutoCaptureTimingStateChanged(object sender, VideoAutoCaptureTimingStateChangedEventArg e)
        {
            // Only a stop (false state) matters, and only for an instance that is timing; the
            // other subscribed instances ignore it.
            if (e.TimingState || !IsTiming) return;

            IsTiming = false;
            if (VideoManager != null && NavigationParameter.Timing != null)
            {
                // The camera is told to change capture mode only when both the manager and the
                // timing setting exist; IsTiming has already been cleared either way.
                VideoManager.ChangeCaptureMode(true, NavigationParameter.Timing.TimingMode);
            }
        }

        /// <summary>
        /// 拍照按钮是否可用:没有在处理图片且没有在定时拍照
        /// </summary>
        /// <returns></returns>
        public bool CaptureButtonCanIsEnable()
        {
            // Disables the capture button both during image processing and during timed capture,
            // unlike CanExcuteAction, which only checks processing.
            return !IsImageProcess && !IsTiming;
        }

        /// <summary>
        /// 保存水印和副摄像头设置
        /// </summary>
        /// <param name="prefix">设置项前缀,如 "Video_"</param>
        public void WriteWatermarkAndSubCamera(string prefix)
        {
            // Keys are the prefix plus a fixed suffix, e.g. prefix Video_ writes Video_Watermark
            // and Video_SubCamera, so different prefixes store separate values.
            LastSettingHelper.WriteValue(prefix + "Watermark", ToolBarParameter.Watermark.IsEnable);
            LastSettingHelper.WriteValue(prefix + "SubCamera", ToolBarParameter.IsOpenSubCamera);
        }

        /// <summary>
        /// 从另一个导航复制导航参数
        /// </summary>
        /// <param name="srcVm"></param>
        public virtual void UpdateNavigationParameter(BaseNavigationViewModel srcVm)
        {
            // A null source, or a source without parameters, leaves the current
            // NavigationParameter unchanged.
            if (srcVm == null || srcVm.NavigationParameter == null) return;

            // Assigns a Clone so the two view models do not share one parameter object, and raises
            // the change notification through the setter.
            NavigationParameter = srcVm.NavigationParameter.Clone();
        }

        #endregion
    }
}
