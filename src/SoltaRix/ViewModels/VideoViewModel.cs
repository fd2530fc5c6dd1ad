/*
 * Holds the bindable state of the live video preview: zoom, rotation, crop rate, overlay
 * visibilities, A3/A4 frame sizes, progress, device status and localized texts.
 * InitializedAttribute takes the shared VideoManagerViewModel from the ViewModelLocator singleton
 * and seeds the zoom limits, rotation, view mode and original image size from the main device's
 * current preview resolution. It also arms a one-shot timer that closes the image-setting tip.
 * InitializedCommand binds the commands and subscribes to many EventAggregator channels, handing
 * most of the work to VideoViewModelService methods. RegisterLanguageHandle chooses the loading
 * text from DeviceStatus, so the status must be set before it runs.
 */
using System;
using MToolKit.MVVM.Framework;
using System.Windows.Input;
using MToolkit.Controls.Transforms.Models;
using SoltaRix.Enums.VideoManager;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Models;
using SoltaRix.Models.Navigation;
using System.Windows;
using SoltaRix.ViewModels.NavigationBar;
using MToolkit.Controls.Draw;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.Enums;
using MToolKit.MVVM;
using PreViewControl;
using SoltaRix.Models.VideoManager;
using SoltaRix.EventHandlers.Navigation;
using SoltaRix.EventHandlers.VideoManager;
using System.Windows.Controls;
using MToolkit.Log;
using SoltaRix.EventHandlers.TempFile;
using System.Windows.Threading;
using SoltaRix.EventHandlers;
using SoltaRix.EventHandlers.IVideoManagerService;
using SoltaRix.EventHandlers.StatusBar;
using SoltaRix.EventHandlers.ToolBar;
using SoltaRix.ViewModels.Services;
using System.Windows.Controls.Primitives;
namespace SoltaRix.ViewModels
{
    public class VideoViewModel : BaseViewModel
    {
        #region 属性

        /// <summary>
        /// Created here so that VideoParameter is never null before something assigns a different
        /// model.
        /// </summary>
        private VideoParameterModel videoParameter = new VideoParameterModel();

        /// <summary>
        /// Bound in InitializedCommand to AddImage, which passes this view model to
        /// VideoViewModelService.AddImage and ignores the command argument.
        /// </summary>
        public ICommand AddImageCommand { get; set; }

        /// <summary>
        /// Bound to StopAutoFigTranslate, which changes a flag on the selected navigation's toolbar
        /// parameter rather than on this view model.
        /// </summary>
        public ICommand StopAutoFigTranslateCommand { get; set; }

        /// <summary>
        /// 退出并只保留原始图像的命令
        /// </summary>
        public ICommand QuitReScanCommand { get; set; }
        /// <summary>
        /// 重试命令
        /// </summary>
        public ICommand ReTryCommand { get; set; }
        /// <summary>
        /// Loaded and the commands after it receive an EventCommandParameter and forward it
        /// unchanged to static VideoViewModelService handlers.
        /// </summary>
        public ICommand LoadedCommand { get; set; }
        public ICommand ScaleRateChanged { get; set; }
        /// <summary>
        /// 关闭本本教示图像命令
        /// </summary>
        public ICommand CloseBookTeachingImageCommand { get; set; }
        public ICommand DeviceScaleValueChangedCommand { get; set; }
        /// <summary>
        /// Backing field for CureentNavigation, which raises a change notification on every
        /// assignment, including assignment of the same instance.
        /// </summary>
        private NavigationBar.BaseNavigationViewModel cureentNavigation;
        public NavigationBar.BaseNavigationViewModel CureentNavigation
        {
            get
            {
                return cureentNavigation;
            }
            set
            {
                cureentNavigation = value;
                RaisePropertyChanged("CureentNavigation");
            }
        }


        /// <summary>
        /// Plain auto-property with no change notification, so bindings do not see updates.
        /// RegisterLanguageHandle reads it to pick the loading text. InitializedAttribute resets it
        /// to Normal.
        /// </summary>
        public VideoManagerStatus DeviceStatus { get; set; }

        #region 内核算法进度条
        /// <summary>
        /// A null value means no progress is known yet. The setter below raises a notification only
        /// when the nullable value actually changes.
        /// </summary>
        private int? processValue = null;
        /// <summary>
        /// 进度值
        /// </summary>
        public int? ProcessValue
        {
            get
            {
                return processValue;
            }
            set
            {
                if (processValue != value)
                {
                    processValue = value;
                    RaisePropertyChanged("ProcessValue");
                }
            }
        }

        /// <summary>
        /// Left at the enum default until assigned. Because Visibility.Visible is 0, the progress
        /// display starts out visible.
        /// </summary>
        private Visibility processVisibility;
        /// <summary>
        /// 进度显隐
        /// </summary>
        public Visibility ProcessVisibility
        {
            get
            {
                return processVisibility;
            }
            set
            {
                if (processVisibility != value)
                {
                    processVisibility = value;
                    RaisePropertyChanged("ProcessVisibility");
                }
            }
        }

        /// <summary>
        /// Starts collapsed. RegisterLanguageHandle sets it to Visible when the status is
        /// OnlySubDevice and never collapses it again.
        /// </summary>
        Visibility isShowSwitchBtn = Visibility.Collapsed;

        public Visibility IsShowSwitchBtn
        {
            get { return isShowSwitchBtn; }
            set
            {
                isShowSwitchBtn = value;
                RaisePropertyChanged("IsShowSwitchBtn");
            }
        }


        /// <summary>
        /// Starts collapsed. It is changed only by code outside this class.
        /// </summary>
        Visibility isTimingVisibility = Visibility.Collapsed;

        public Visibility IsTimingVisibility
        {
            get { return isTimingVisibility; }
            set
            {
                isTimingVisibility = value;
                RaisePropertyChanged("IsTimingVisibility");
            }
        }

        /// <summary>
        /// Starts collapsed. Like IsShowSwitchBtn, its setter raises a notification even when the
        /// value is unchanged.
        /// </summary>
        Visibility autoFigTransTipVisible = Visibility.Collapsed;

        public Visibility AutoFigTransTipVisible
        {
            get { return autoFigTransTipVisible; }
            set
            {
                autoFigTransTipVisible = value;
                RaisePropertyChanged("AutoFigTransTipVisible");
            }
        }

        public VideoParameterModel VideoParameter
        {
            get { return videoParameter; }
            set
            {
                videoParameter = value;
                RaisePropertyChanged("VideoParameter");
            }
        }


        /// <summary>
        /// The text properties from here to RescanTip notify on every set. LoadText and
        /// LoadDetailsText below notify only on a real change.
        /// </summary>
        string confirmText = null;
        public string ConfirmText
        {
            get
            {
                return confirmText;
            }
            set
            {
                confirmText = value;
                RaisePropertyChanged("ConfirmText");
            }
        }
        string clickSwitchText = null;
        public string ClickSwitchText
        {
            get
            {
                return clickSwitchText;
            }
            set
            {
                clickSwitchText = value;
                RaisePropertyChanged("ClickSwitchText");
            }
        }
        string rescanTip = null;
        public string RescanTip
        {
            get
            {
                return rescanTip;
            }
            set
            {
                rescanTip = value;
                RaisePropertyChanged("RescanTip");
            }
        }
        string quitRescanText = null;
        public string QuitRescanText
        {
            get
            {
                return quitRescanText;
            }
            set
            {
                quitRescanText = value;
                RaisePropertyChanged("QuitRescanText");
            }
        }

        /// <summary>
        /// Filled by RegisterLanguageHandle from the language package, using a key that depends on
        /// DeviceStatus.
        /// </summary>
        string loadText = null;
        public string LoadText
        {
            get
            {
                return loadText;
            }
            set
            {
                if (loadText != value)
                {
                    loadText = value;
                    RaisePropertyChanged("LoadText");
                }
            }
        }

        /// <summary>
        /// Cleared to an empty string when the device is busy. Nothing else in this class writes
        /// it.
        /// </summary>
        string loadDetailsText = null;
        public string LoadDetailsText
        {
            get
            {
                return loadDetailsText;
            }
            set
            {
                if (loadDetailsText != value)
                {
                    loadDetailsText = value;
                    RaisePropertyChanged("LoadDetailsText");
                }
            }
        }

        /// <summary>
        /// 常规状态，展示参数传递VideoView使用
        /// </summary>
        ToolBarParameterModel toolBarParameter = null;
        /// <summary>
        /// Compared by reference, so assigning the same model instance again raises no
        /// notification.
        /// </summary>
        public ToolBarParameterModel ToolBarParameter
        {
            get { return toolBarParameter; }
            set
            {
                if (toolBarParameter != value)
                {
                    toolBarParameter = value;
                    RaisePropertyChanged("ToolBarParameter");
                }
            }
        }

        /// <summary>
        /// 导航栏参数
        /// </summary>
        NavigationParameterModel navigationParameter = null;
        /// <summary>
        /// Compared by reference in the same way as ToolBarParameter.
        /// </summary>
        public NavigationParameterModel NavigationParameter
        {
            get { return navigationParameter; }
            set
            {
                if (navigationParameter != value)
                {
                    navigationParameter = value;
                    RaisePropertyChanged("NavigationParameter");
                }
            }
        }

        /// <summary>
        /// 模拟图片原始高度的属性（用于全景）
        /// </summary>
        double originalHeight = 0;
        /// <summary>
        /// Set from the preview resolution in InitializedAttribute. It stays 0 when no resolution
        /// is available at that point.
        /// </summary>
        public double OriginalHeight
        {
            get { return originalHeight; }
            set
            {
                originalHeight = value;
                RaisePropertyChanged("OriginalHeight");
            }
        }

        /// <summary>
        /// Starts at 0. It is assigned only by code outside this class.
        /// </summary>
        double barcodeFontScale = 0;

        public double BarcodeFontScale
        {
            get { return barcodeFontScale; }
            set
            {
                barcodeFontScale = value;
                RaisePropertyChanged("BarcodeFontScale");
            }
        }


        /// <summary>
        /// 模拟图片原始宽度的属性（用于全景）
        /// </summary>
        double originalWidth = 0;
        /// <summary>
        /// Paired with OriginalHeight. For example, a 1920×1080 preview resolution gives
        /// OriginalWidth 1920 and OriginalHeight 1080.
        /// </summary>
        public double OriginalWidth
        {
            get { return originalWidth; }
            set
            {
                originalWidth = value;
                RaisePropertyChanged("OriginalWidth");
            }
        }

        /// <summary>
        /// 视窗管理器，记录当前使用摄像头以及摄像头列表数据
        /// </summary>
        public VideoManagerViewModel VideoManagerViewModel { get; set; }
        #endregion

        #region 导航栏属性
        /// <summary>
        /// The enum default until InitializedAttribute sets it to VideoMode.
        /// </summary>
        ViewMode viewMode;
        /// <summary>
        /// 当前视图模式
        /// </summary>
        public ViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                viewMode = value;
                RaisePropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// Stores a second ViewMode value. Nothing in this class reads or writes it.
        /// </summary>
        ViewMode oldViewMode;
        /// <summary>
        /// 上次视图模式（用于切换视图）
        /// </summary>
        public ViewMode OldViewMode
        {
            get { return oldViewMode; }
            set
            {
                oldViewMode = value;
                RaisePropertyChanged("OldViewMode");
            }
        }
        /// <summary>
        /// The setter below notifies only when the angle actually changes, so setting 0 at startup
        /// raises nothing.
        /// </summary>
        double rotate;
        /// <summary>
        /// 用于指定Video旋转度数的属性
        /// </summary>
        public double Rotate
        {
            get { return rotate; }
            set
            {
                if (rotate != value)
                {
                    rotate = value;
                    RaisePropertyChanged("Rotate");
                }
            }
        }
        /// <summary>
        /// The field starts at 0 and receives its clamped value only through the Scale setter.
        /// </summary>
        double scale;

        /// <summary>
        /// The lower bound that the Scale setter enforces. It must be set before Scale is assigned,
        /// or the clamp uses the old bound.
        /// </summary>
        double minScale;
        public double MinScale
        {
            get { return minScale; }
            set
            {
                minScale = value;
                RaisePropertyChanged("MinScale");
            }
        }
        /// <summary>
        /// 用于控制缩放比例的属性
        /// </summary>
        public double Scale
        {
            get
            {
                return scale;
            }
            set
            {
                if (value > 3)
                {
                    value = 3;
                }
                if (value < MinScale)
                {
                    value = MinScale;
                }
                scale = value;
                // Publishes the clamped value on every set, even an unchanged one, and does so
                // before the property notification. A status-bar scale event therefore comes back
                // out as a video scale event.
                EventAggregator<VideoViewScaleChangedEventArgs>.Instance.Publish(null, new VideoViewScaleChangedEventArgs() { Scale = this.Scale });
                RaisePropertyChanged("Scale");
            }
        }

        /// <summary>
        /// Defaults to 0.5. The setter stores any value with no range check.
        /// </summary>
        double verticalCropRate = 0.5;
        /// <summary>
        /// 垂直裁边比率属性
        /// </summary>
        public double VerticalCropRate
        {
            get
            {
                return verticalCropRate;
            }
            set
            {
                verticalCropRate = value;
                RaisePropertyChanged("VerticalCropRate");
            }
        }
        /// <summary>
        /// Both side-video panels start collapsed. They are changed only by code outside this
        /// class.
        /// </summary>
        Visibility rightVideoVisibility = Visibility.Collapsed;
        public Visibility RightVideoVisibility
        {
            get { return rightVideoVisibility; }
            set
            {
                rightVideoVisibility = value;
                RaisePropertyChanged("RightVideoVisibility");
            }
        }
        Visibility leftVideoVisibility = Visibility.Collapsed;
        public Visibility LeftVideoVisibility
        {
            get { return leftVideoVisibility; }
            set
            {
                leftVideoVisibility = value;
                RaisePropertyChanged("LeftVideoVisibility");
            }
        }
        /// <summary>
        /// Starts visible. Unlike most visibility fields, this is an explicit choice rather than
        /// the enum default.
        /// </summary>
        Visibility surfaceContainerVisibility = Visibility.Visible;
        /// <summary>
        /// SurfaceContainer的显示控制（当切换视窗页面的时候进行停止渲染）
        /// </summary>
        public Visibility SurfaceContainerVisibility
        {
            get { return surfaceContainerVisibility; }
            set
            {
                surfaceContainerVisibility = value;
                RaisePropertyChanged("SurfaceContainerVisibility");
            }
        }
        string nonsupportContent = null;
        /// <summary>
        /// 装备不可用提示消息
        /// </summary>
        public string NonsupportContent
        {
            get
            {
                return nonsupportContent;
            }
            set
            {
                nonsupportContent = value;
                RaisePropertyChanged("NonsupportContent");
            }
        }

        #region 橡皮擦对话框
        /// <summary>
        /// 当前正在显示的画板
        /// </summary>
        public FrameworkElement CurrentCustomInkCanvas;
        #endregion

        /// <summary>
        /// Starts collapsed. It is changed only by code outside this class.
        /// </summary>
        Visibility focusVisibility = Visibility.Collapsed;
        public Visibility FocusVisibility
        {
            get { return focusVisibility; }
            set
            {
                focusVisibility = value;
                RaisePropertyChanged("FocusVisibility");
            }
        }

        /// <summary>
        /// Set to Visible in RegisterLanguageHandle when the device is busy. Nothing in this class
        /// sets it back to Collapsed.
        /// </summary>
        Visibility deviceBusBtnVisible = Visibility.Collapsed;
        public Visibility DeviceBusBtnVisible
        {
            get { return deviceBusBtnVisible; }
            set
            {
                deviceBusBtnVisible = value;
                RaisePropertyChanged("DeviceBusBtnVisible");
            }
        }

        /// <summary>
        /// The real image width and height fields, together with the offsets below, start at 0 and
        /// have no validation.
        /// </summary>
        double imageRealWidth = 0;

        public double ImageRealWidth
        {
            get { return imageRealWidth; }
            set
            {
                imageRealWidth = value;
                RaisePropertyChanged("ImageRealWidth");
            }
        }

        double imageRealHeight = 0;

        public double ImageRealHeight
        {
            get { return imageRealHeight; }
            set
            {
                imageRealHeight = value;
                RaisePropertyChanged("ImageRealHeight");
            }
        }

        double imageOffsetX = 0;

        public double ImageOffsetX
        {
            get { return imageOffsetX; }
            set
            {
                imageOffsetX = value;
                RaisePropertyChanged("ImageOffsetX");
            }
        }

        double imageOffsetY = 0;
        public double ImageOffsetY
        {
            get
            {
                return imageOffsetY;
            }
            set
            {
                imageOffsetY = value;
                RaisePropertyChanged("ImageOffsetY");
            }
        }

        /// <summary>
        /// Display text. It notifies on every assignment.
        /// </summary>
        string timingText = null;
        public string TimingText
        {
            get
            {
                return timingText;
            }
            set
            {
                timingText = value;
                RaisePropertyChanged("TimingText");
            }
        }

        /// <summary>
        /// The A3 and A4 size fields start at 0 and are assigned only by code outside this class.
        /// </summary>
        double a3ImageWidth = 0;
        public double A3ImageWidth
        {
            get { return a3ImageWidth; }
            set
            {
                a3ImageWidth = value;
                RaisePropertyChanged("A3ImageWidth");
            }
        }

        double a3ImageHeight = 0;

        public double A3ImageHeight
        {
            get { return a3ImageHeight; }
            set
            {
                a3ImageHeight = value;
                RaisePropertyChanged("A3ImageHeight");
            }
        }

        double a4ImageWidth = 0;
        public double A4ImageWidth
        {
            get { return a4ImageWidth; }
            set
            {
                a4ImageWidth = value;
                RaisePropertyChanged("A4ImageWidth");
            }
        }

        double a4ImageHeight = 0;

        public double A4ImageHeight
        {
            get { return a4ImageHeight; }
            set
            {
                a4ImageHeight = value;
                RaisePropertyChanged("A4ImageHeight");
            }
        }

        /// <summary>
        /// Not initialized, so it holds the enum default Visible. A3Visible and A4Visible both
        /// start shown.
        /// </summary>
        Visibility a3Visible;

        public Visibility A3Visible
        {
            get { return a3Visible; }
            set
            {
                a3Visible = value;
                RaisePropertyChanged("A3Visible");
            }
        }
        Visibility a4Visible;

        public Visibility A4Visible
        {
            get { return a4Visible; }
            set
            {
                a4Visible = value;
                RaisePropertyChanged("A4Visible");
            }
        }
        /// <summary>
        /// Toggled by TranslatorFullEvent according to the requested display type.
        /// </summary>
        Visibility translatorUcVisible = Visibility.Collapsed;
        public Visibility TranslatorUcVisible
        {
            get { return translatorUcVisible; }
            set
            {
                translatorUcVisible = value;
                RaisePropertyChanged("TranslatorUcVisible");
            }
        }

        /// <summary>
        /// Starts false. It notifies on every assignment.
        /// </summary>
        bool isCancelSubCamera = false;
        public bool IsCancelSubCamera
        {
            get
            {
                return isCancelSubCamera;
            }
            set
            {
                isCancelSubCamera = value;
                RaisePropertyChanged("IsCancelSubCamera");
            }
        }
        #endregion

        /// <summary>
        /// The instance created here is replaced in InitializedAttribute, and only the replacement
        /// has its Tick handler and interval set.
        /// </summary>
        public DispatcherTimer ImageSettingTimer = new DispatcherTimer();

        bool imageSettingTipIsOpen = false;
        /// <summary>
        /// The Tick handler of ImageSettingTimer sets this to false, closing the tip 2 seconds
        /// after the timer is started.
        /// </summary>
        public bool ImageSettingTipIsOpen
        {
            get { return imageSettingTipIsOpen; }
            set
            {
                imageSettingTipIsOpen = value;
                RaisePropertyChanged("ImageSettingTipIsOpen");
            }
        }

        string imageSettingTipText;

        public string ImageSettingTipText
        {
            get { return imageSettingTipText; }
            set
            {
                imageSettingTipText = value;
                RaisePropertyChanged("ImageSettingTipText");
            }
        }

        string imageSettingName;
        public string ImageSettingName
        {
            get { return imageSettingName; }
            set
            {
                imageSettingName = value;
                RaisePropertyChanged("ImageSettingName");
            }
        }

        #endregion

        #region 初始化
        /// <summary>
        /// Runs the startup defaults. MinScale is set before Scale so that Scale = 0.1 is clamped
        /// against 0.1 rather than 0. That assignment also publishes a scale event.
        /// </summary>
        protected override void InitializedAttribute()
        {
            ViewModelLocator locator = ViewModelLocator.GetInstance();
            this.VideoManagerViewModel = locator.VideoManagerViewModel;
            MinScale = 0.1;
            Scale = 0.1;
            Rotate = 0;
            this.ViewMode = ViewMode.VideoMode;
            // This chain requires MainDeviceScene to be non-null. Only a null resolution is
            // handled, by leaving the original size at 0.
            ResolutionModel resolutionModel =
                ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.CurrentPreviewResolution;
            if (resolutionModel != null)
            {
                OriginalHeight = resolutionModel.Height;
                OriginalWidth = resolutionModel.Width;
            }
            DeviceStatus = VideoManagerStatus.Normal;
            // Creates a fresh timer and attaches Tick. Calling this method again would create a
            // new timer and drop the earlier one.
            ImageSettingTimer = new DispatcherTimer();
            ImageSettingTimer.Interval = TimeSpan.FromMilliseconds(2000);
            ImageSettingTimer.Tick += ImageSettingTimer_Tick;
        }

        /// <summary>
        /// Stops the timer first so that it fires once per Start. It then queues the tip close on
        /// the application dispatcher.
        /// </summary>
        private void ImageSettingTimer_Tick(object sender, EventArgs e)
        {
            ImageSettingTimer.Stop();
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ImageSettingTipIsOpen = false;

            }));
        }



        /// <summary>
        /// Every subscription below is added to a shared aggregator. Each call to this method adds
        /// the handlers again, so repeated calls would make every handler run more than once per
        /// event.
        /// </summary>
        protected override void InitializedCommand()
        {
            this.AddImageCommand = new DelegateCommand<object>(AddImage);
            this.StopAutoFigTranslateCommand = new DelegateCommand<object>(StopAutoFigTranslate);
            // Wrapped in a lambda so the service receives this view model instead of the command
            // argument.
            this.ReTryCommand = new DelegateCommand<object>((o) =>
            {
                VideoViewModelService.ReTry(this);
            });
            this.LoadedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.Loaded);
            this.ScaleRateChanged = new DelegateCommand<EventCommandParameter>(VideoViewModelService.ScaleRateChanged);
            this.CloseBookTeachingImageCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.CloseBookTeachingImage);
            this.DeviceScaleValueChangedCommand = new DelegateCommand<EventCommandParameter>(VideoViewModelService.DeviceScaleValueChanged);
            // A scale that comes from the status bar goes through the clamping setter, so values
            // above 3 or below MinScale are corrected before they are republished.
            EventAggregator<StatusBarScaleChangedEventArgs>.Instance.Event += (s, e) =>
            {
                Scale = e.Scale;
            };
            EventAggregator<VideoSizeChangedEventArgs>.Instance.Event += VideoViewModelService.VideoSizeChanged;
            EventAggregator<VideoRotateChangedEventArgs>.Instance.Event += VideoViewModelService.VideoRotateChanged;
            EventAggregator<TempFileProcessValueChangedEventArg>.Instance.Event += VideoViewModelService.TempFileProcessValueChanged;
            EventAggregator<VideoRecordStatusChangedEventArg>.Instance.Event += VideoViewModelService.VideoRecordStatusChanged;
            EventAggregator<VideoViewModeChangedEventArgs>.Instance.Event += VideoViewModelService.ViewModeChanged;
            EventAggregator<DetectTypeModelChangedEventArgs>.Instance.Event += VideoViewModelService.DetectTypeModelChanged;
            // The navigation selection event is routed to the service handler that is named for
            // video parameter changes.
            EventAggregator<NavigationSelectionChangedEventArgs>.Instance.Event += VideoViewModelService.VideoParameterChanged;
            EventAggregator<VideoResolutionChangedEventArg>.Instance.Event += VideoViewModelService.VideoResolutionChanged;
            EventAggregator<ManualCropingChangedEventArgs>.Instance.Event += VideoViewModelService.ManualFreeCroppingChangedEventArg;
            EventAggregator<RemoveFingerChangedEventArg>.Instance.Event += VideoViewModelService.RemoveFingerChanged;
            EventAggregator<ImageSettingChangedEventArg>.Instance.Event += VideoViewModelService.ImageSettingChanged;
            EventAggregator<VideoFocusStateChangedEventArg>.Instance.Event += VideoViewModelService.VideoFocusStateChanged;
            EventAggregator<ShowBookTeachingVideoEventArg>.Instance.Event += VideoViewModelService.ShowBookTeachingVideo;
            EventAggregator<VideoCuerrentDeviceChangedEventArg>.Instance.Event += VideoViewModelService.VideoCuerrentDeviceChanged;
            EventAggregator<ScanChangedEventArg>.Instance.Event += VideoViewModelService.ScanChanged;
            EventAggregator<VideoBeforeOptionEventArgs>.Instance.Event += VideoViewModelService.VideoBeforeOption;
            EventAggregator<AddMosaicChangedEventArgs>.Instance.Event += VideoViewModelService.AddMosaicChanged;
            EventAggregator<SubCameraChangedEventArgs>.Instance.Event += VideoViewModelService.SubCameraChanged;
            EventAggregator<SelectWordTypeChangedEventArg>.Instance.Event += VideoViewModelService.SelectWordTypeChanged;
            // Handled locally, as the only subscription here that is not sent to
            // VideoViewModelService.
            EventAggregator<TranslatorFullEventArg>.Instance.Event += TranslatorFullEvent;
        }

        /// <summary>
        /// FullScreen shows the translator control. Every other display type collapses it.
        /// </summary>
        private void TranslatorFullEvent(object sender, TranslatorFullEventArg e)
        {
            if (e.DisplayType == SoltarixDisplayType.FullScreen)
            {
                TranslatorUcVisible = Visibility.Visible;
            }
            else
            {
                TranslatorUcVisible = Visibility.Collapsed;
            }
        }

        private void AddImage(object e)
        {
            VideoViewModelService.AddImage(this);
        }

        /// <summary>
        /// 停止自动翻译
        /// </summary>
        /// <param name="obj"></param>
        private void StopAutoFigTranslate(object obj)
        {
            // Requires the locator's CommonMainViewModel, its MainViewModel, the selected
            // navigation and that navigation's ToolBarParameter to all be non-null. The command
            // argument is ignored.
            ViewModelLocator.GetInstance().CommonMainViewModel.MainViewModel.SelectedNavigation.ToolBarParameter.IsOpenMouseByFigTrans = true;
        }

        /// <summary>
        /// Reapplies the localized texts. Each call reads the current DeviceStatus, so the status
        /// must be updated before this runs for the right loading text to appear.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            try
            {
                var package = LanguageHelper.CurrentModel.Package;

                // NoDevice and the default case use the same key. DeviceBusy also clears the
                // details text and shows the busy button. OnlySubDevice also shows the switch
                // button. No case collapses a button shown earlier.
                switch (DeviceStatus)
                {
                    case VideoManagerStatus.NoDevice:
                        LoadText = package["LOADTEXT"];
                        break;
                    case VideoManagerStatus.DeviceBusy:
                        LoadText = package["DeviceBusyText"];
                        LoadDetailsText = "";
                        DeviceBusBtnVisible = Visibility.Visible;
                        break;
                    case VideoManagerStatus.OnlySubDevice:
                        LoadText = package["OnlySubDeviceText"];
                        IsShowSwitchBtn = Visibility.Visible;
                        break;
                    default:
                        LoadText = package["LOADTEXT"];
                        break;
                }


                // These four texts are set for every status. An exception thrown by a package
                // lookup earlier in the block skips them.
                ClickSwitchText = package["ClickSwitchText"];
                ConfirmText = package["Key_Common_Confirm"];
                QuitRescanText = package["Key_HotKey_Tempfile_Exit"];
                ImageSettingName = package["Key_ImageSettings"];
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed lookup leaves the remaining
                // texts at their previous values.
                LogHelper.LogError(ex);
            }
        }
        #endregion
    }
}
