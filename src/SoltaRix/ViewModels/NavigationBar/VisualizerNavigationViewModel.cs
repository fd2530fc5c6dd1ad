/*
 * Runs the visualizer mode's navigation bar. It exposes bindable state and commands for snapshots,
 * stop-motion shots, desktop-detect document captures (auto or manual crop), recording and full
 * screen, and on initialization loads their option lists and last-used settings. Capture builds a
 * ServiceModel from VisualizerParameter and ToolBarParameter, sets cropping, format, naming and
 * compression according to the CaptureType, and passes it to ExcuteAction. The BeforeCapture,
 * CaptureM and AfterCapture overrides forward to VisualizerNavigationViewModelService. In
 * multi-page mode, crop captures are written to a MultiPages temp folder and their paths collected
 * in _multiPageFiles; when the export dialog closes they are merged into one PDF by the convert
 * service or by OCR recognition, on a background task with a progress window. Other components
 * reach it through EventAggregator subscriptions made in InitializedCommand.
 */
using SoltaRix.Controls.CustomControls;
using SoltaRix.Enums;
using SoltaRix.Enums.NavigationBar;
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers;
using SoltaRix.EventHandlers.Folder;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.NavigationBar;
using SoltaRix.Models.Services;
using SoltaRix.Models.SubWindows;
using SoltaRix.Models.TempFile;
using SoltaRix.Services;
using SoltaRix.Services.Navigation;
using SoltaRix.Services.SubWindows;
using SoltaRix.Services.VisualizerNavigation;
using SoltaRix.ViewModels.Services.NavigationBar;
using SoltaRix.ViewModels.SubWindows.CustomMessage;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.Views.SubWindows;
using SoltaRix.Views.SubWindows.CustomMessage;
using CmConvertService;
using CmConvertService.Enum;
using CmOcrService;
using CmOcrService.Enum;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CompressionEnum = SoltaRix.Enums.SubWindows.CompressionEnum;

namespace SoltaRix.ViewModels.NavigationBar
{
    /// <summary>
    /// InitializedAttribute loads the option lists, last settings and timers. InitializedCommand
    /// creates the commands and event subscriptions. RegisterLanguageHandle refreshes every
    /// localized text and option display name.
    /// </summary>
    public class VisualizerNavigationViewModel : BaseNavigationViewModel, ISizeOptionModel
    {
        /// <summary>
        /// Holds the per-mode choices (formats, compression, prefixes, name formats, OCR language,
        /// colour mode) that Capture and the multi-page code copy into a ServiceModel.
        /// InitializedAttribute also assigns this object to NavigationParameter, and this setter
        /// does not update NavigationParameter, so replacing the whole object leaves the two apart.
        /// </summary>
        private VisualizerParameterModel visualizerParameter = new VisualizerParameterModel();

        public VisualizerParameterModel VisualizerParameter
        {
            get { return visualizerParameter; }
            set
            {
                visualizerParameter = value;
                RaisePropertyChanged("VisualizerParameter");
            }
        }

        private BitmapImage visualizerLogoIcon = new BitmapImage();

        public BitmapImage VisualizerLogoIcon
        {
            get { return visualizerLogoIcon; }
            set
            {
                visualizerLogoIcon = value;
                RaisePropertyChanged("VisualizerLogoIcon");
            }
        }

        /// <summary>
        /// InitializedAttribute sets this to Visible, and no other code in this class changes it.
        /// </summary>
        private Visibility splitScreenRecordVisibility;

        public Visibility SplitScreenRecordVisibility
        {
            get { return splitScreenRecordVisibility; }
            set
            {
                splitScreenRecordVisibility = value;
                RaisePropertyChanged("SplitScreenRecordVisibility");
            }
        }

        private bool isShowCropBtn;
        public bool IsShowCropBtn
        {
            get { return isShowCropBtn; }
            set
            {
                isShowCropBtn = value;
                RaisePropertyChanged("IsShowCropBtn");
            }
        }

        private string outputFormatNameForVideo;

        /// <summary>  
        /// 导出格式名字  
        /// </summary>  
        public string OutputFormatNameForVideo
        {
            get { return outputFormatNameForVideo; }
            set
            {
                outputFormatNameForVideo = value;
                RaisePropertyChanged("OutputFormatNameForVideo");
            }
        }

        /// <summary>
        /// Filled in InitailizedOutputFormat from the visualizer video format collection. It
        /// supplies both OutputFormatForVideo and StopMotionOutputFormat, and
        /// RegisterLanguageHandle refreshes its display names after a language change.
        /// </summary>
        private ObservableCollection<OutputFormatOptionModel> outputFormatOptionModelsForVideo = new ObservableCollection<OutputFormatOptionModel>();

        //视频导出格式  
        public ObservableCollection<OutputFormatOptionModel> OutputFormatOptionModelsForVideo
        {
            get { return outputFormatOptionModelsForVideo; }
            set
            {
                outputFormatOptionModelsForVideo = value;
                RaisePropertyChanged("OutputFormatOptionModelsForVideo");
            }
        }

        /// <summary>
        /// InitCompression fills this with four fixed entries. All five compression selections on
        /// VisualizerParameter are looked up in this one collection, so they point at the same
        /// option instances the UI binds to.
        /// </summary>
        private ObservableCollection<CompressionOptionModel> compressionOptionModels = new ObservableCollection<CompressionOptionModel>();

        public ObservableCollection<CompressionOptionModel> CompressionOptionModels
        {
            get { return compressionOptionModels; }
            set
            {
                compressionOptionModels = value;
                RaisePropertyChanged("CompressionOptionModels");
            }
        }

        private string audioName;
        public string AudioName
        {
            get { return audioName; }
            set
            {
                audioName = value;
                RaisePropertyChanged("AudioName");
            }
        }
        /// <summary>
        /// Every command is created in InitializedCommand. Commands given CanCapture,
        /// CanStartVideo, CanStopVideo, CanFullScreen or CanSwitchSplit are enabled only while that
        /// check passes; the rest have no can-execute check.
        /// </summary>
        public ICommand SetMultipleCaptureCommand { get; set; }
        public ICommand AutoCropCheckedCommand { get; set; }
        public ICommand ManualCropCheckedCommand { get; set; }
        public ICommand MACropCaptureCommand { get; set; }
        public ICommand MagicWritingCaptureCommand { get; set; }
        public ICommand DesktopDetectCaptureCommand { get; set; }
        public ICommand CropScreenCommand { get; set; }
        public ICommand CaptureTypeChangedCommand { get; set; }
        public ICommand StopMontionCommand { get; set; }

        /// <summary>  
        /// 切换横版竖版分屏  
        /// </summary>  
        public ICommand SwitchSplitScreenCommand { get; set; }
        public ICommand TuringPicCommand { get; set; }
        public ICommand RecongClickCommand { get; set; }

        public ICommand OutputFormatChangedCommand { get; set; }
        public ICommand OutputFormatChangedCommandForVideo { get; set; }
        public ICommand ImageSettingChangedCommand { get; set; }
        public ICommand FullScreenCommand { get; set; }
        public ICommand CaptureCommand { get; set; }
        public ICommand StartVideoCommand { get; set; }
        public ICommand StopVideoCommand { get; set; }
        public ICommand WinCloseCommand { get; set; }
        public ICommand WinMiniCommand { get; set; }
        public ICommand FullScreenStartVideoCommand { get; set; }
        public ICommand FullScreenStopVideoCommand { get; set; }


        public LightType lightType { get; set; }
        /// <summary>
        /// Created in InitializedAttribute with a one-second interval, and each tick calls
        /// VisualizerNavigationViewModelService.ForLight with this view model. No code in this
        /// class starts or stops it.
        /// </summary>
        public DispatcherTimer LightTimer { get; set; }
        /// <summary>
        /// Created in InitializedAttribute with
        /// VisualizerNavigationViewModelService.ImageProcessThread_DoWork as its work handler and
        /// with cancellation enabled, so the service side can check for cancellation.
        /// </summary>
        public BackgroundWorker ImageProcessThread;
        public BackgroundWorker Worker;
        public bool WorkerCalcel = false;
        /// <summary>
        /// A System.Threading timer created stopped, with infinite due time and period.
        /// ShowCropStatueTip arms it and HideCropStatueTip disarms it, so its callback runs on a
        /// thread-pool thread, not the dispatcher.
        /// </summary>
        public Timer CropStatueTimer { get; set; }

        private Visibility startedUI = Visibility.Hidden;

        public Visibility StartedUI
        {
            get { return startedUI; }
            set
            {
                startedUI = value;
                RaisePropertyChanged("StartedUI");
            }
        }

        private TimeSpan timeSpan = new TimeSpan();

        public TimeSpan TimeSpan
        {
            get { return timeSpan; }
            set
            {
                timeSpan = value;
                RaisePropertyChanged("TimeSpan");
            }
        }

        private string recordTime;

        public string RecordTime
        {
            get { return recordTime; }
            set
            {
                recordTime = value;
                RaisePropertyChanged("RecordTime");
            }
        }

        private string fullScreenName;

        public string FullScreenName
        {
            get { return fullScreenName; }
            set
            {
                fullScreenName = value;
                RaisePropertyChanged("FullScreenName");
            }
        }

        private bool fullScreenIsEnable = true;

        public bool FullScreenIsEnable
        {
            get { return fullScreenIsEnable; }
            set
            {
                fullScreenIsEnable = value;
                RaisePropertyChanged("FullScreenIsEnable");
            }
        }

        private string captureButtonText;

        public string CaptureButtonText
        {
            get { return captureButtonText; }
            set
            {
                captureButtonText = value;
                RaisePropertyChanged("CaptureButtonText");
            }
        }

        private Visibility startVideoVisibility;

        public Visibility StartVideoVisibility
        {
            get { return startVideoVisibility; }
            set
            {
                startVideoVisibility = value;
                RaisePropertyChanged("StartVideoVisibility");
            }
        }


        /// <summary>
        /// Starts Hidden. StopMultiRecordEvent stops a recording only when this is Visible.
        /// </summary>
        private Visibility stopVideoVisibility = Visibility.Hidden;

        public Visibility StopVideoVisibility
        {
            get { return stopVideoVisibility; }
            set
            {
                stopVideoVisibility = value;
                RaisePropertyChanged("StopVideoVisibility");
            }
        }

        private string videoButtonText;

        public string VideoButtonText
        {
            get { return videoButtonText; }
            set
            {
                videoButtonText = value;
                RaisePropertyChanged("VideoButtonText");
            }
        }

        private string stopVideoButtonText;

        public string StopVideoButtonText
        {
            get { return stopVideoButtonText; }
            set
            {
                stopVideoButtonText = value;
                RaisePropertyChanged("StopVideoButtonText");
            }
        }

        private string toolTip;

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                RaisePropertyChanged("ToolTip");
            }
        }

        private bool captureButtonIsEnable = true;

        public bool CaptureButtonIsEnable
        {
            get { return captureButtonIsEnable; }
            set
            {
                captureButtonIsEnable = value;
                RaisePropertyChanged("CaptureButtonIsEnable");
            }
        }

        private bool isRecording;

        public bool IsRecording
        {
            get { return isRecording; }
            set
            {
                isRecording = value;
                RaisePropertyChanged("IsRecording");
            }
        }

        /// <summary>
        /// CanStopVideo returns false while this is true, so the stop command is disabled during
        /// saving.
        /// </summary>
        private bool isBeingSaved;

        public bool IsBeingSaved
        {
            get { return isBeingSaved; }
            set
            {
                isBeingSaved = value;
                RaisePropertyChanged("IsBeingSaved");
            }
        }

        /// <summary>
        /// The second condition in CanStopVideo: stopping is allowed only when this is true and
        /// IsBeingSaved is false.
        /// </summary>
        internal bool IsCanStop = true;

        private bool isOpenMicroForVideoDesk = true;

        public bool IsOpenMicroForVideoDesk
        {
            get { return isOpenMicroForVideoDesk; }
            set
            {
                isOpenMicroForVideoDesk = value;
                RaisePropertyChanged("IsOpenMicroForVideoDesk");
            }
        }

        private bool isWhiteBorder;
        public bool IsWhiteBorder
        {
            get { return isWhiteBorder; }
            set
            {
                isWhiteBorder = value;
                RaisePropertyChanged("IsWhiteBorder");
            }
        }

        private bool isCompareModel;
        public bool IsCompareModel
        {
            get { return isCompareModel; }
            set
            {
                isCompareModel = value;
                RaisePropertyChanged("IsCompareModel");
            }
        }

        private bool isEnableRecord
        {
            get; set;
        }

        private bool isDeviceEnabled;

        public bool IsDeviceEnabled
        {
            get { return isDeviceEnabled; }
            set
            {
                isDeviceEnabled = value;
                RaisePropertyChanged("IsDeviceEnabled");
            }
        }

        private double vBtnWidth = 40;

        public double VBtnWidth
        {
            get { return vBtnWidth; }
            set
            {
                vBtnWidth = value;
                RaisePropertyChanged("VBtnWidth");
            }
        }

        private double vBtnHeight = 40;

        public double VBtnHeight
        {
            get { return vBtnHeight; }
            set
            {
                vBtnHeight = value;
                RaisePropertyChanged("VBtnHeight");
            }
        }

        /// <summary>
        /// The 25.5 default is used only until InitCtrSize replaces it with half of the configured
        /// button width.
        /// </summary>
        private CornerRadius vCornerRadius = new CornerRadius(25.5);

        public CornerRadius VCornerRadius
        {
            get { return vCornerRadius; }
            set
            {
                vCornerRadius = value;
                RaisePropertyChanged("VCornerRadius");
            }
        }

        private string switchSplitScreenText;

        public string SwitchSplitScreenText
        {
            get { return switchSplitScreenText; }
            set
            {
                switchSplitScreenText = value;
                RaisePropertyChanged("SwitchSplitScreenText");
            }
        }

        private bool shadeLayer;

        public bool ShadeLayer
        {
            get { return shadeLayer; }
            set
            {
                shadeLayer = value;
                RaisePropertyChanged("ShadeLayer");
            }
        }


        private bool isPopExport;
        public bool IsPopExport
        {
            get { return isPopExport; }
            set
            {
                isPopExport = value;
                RaisePropertyChanged("IsPopExport");
            }
        }

        //控制慢动作的导出窗体  
        private bool enableSMExport;
        public bool EnableSMExport
        {
            get { return enableSMExport; }
            set
            {
                enableSMExport = value;
                RaisePropertyChanged("EnableSMExport");
            }
        }

        private Visibility malCaptureVisible = Visibility.Visible;
        public Visibility MalCaptureVisible
        {
            get { return malCaptureVisible; }
            set
            {
                malCaptureVisible = value;
                RaisePropertyChanged("MalCaptureVisible");
            }
        }

        private Visibility fullViusalVisible = System.Windows.Visibility.Collapsed;
        public Visibility FullViusalVisible
        {
            get { return fullViusalVisible; }
            set
            {
                fullViusalVisible = value;
                RaisePropertyChanged("FullViusalVisible");
            }
        }

        private bool isOpenMalCapture;
        public bool IsOpenMalCapture
        {
            get { return isOpenMalCapture; }
            set
            {
                isOpenMalCapture = value;
                RaisePropertyChanged("IsOpenMalCapture");
            }
        }

        private bool isCheckStopMotion;
        public bool IsCheckStopMotion
        {
            get { return isCheckStopMotion; }
            set
            {
                isCheckStopMotion = value;
                RaisePropertyChanged("IsCheckStopMotion");
            }
        }

        private bool isCheckSnapshot = true;
        public bool IsCheckSnapshot
        {
            get { return isCheckSnapshot; }
            set
            {
                isCheckSnapshot = value;
                RaisePropertyChanged("IsCheckSnapshot");
            }
        }

        private bool isOpenMagicWritring;
        public bool IsOpenMagicWritring
        {
            get { return isOpenMagicWritring; }
            set
            {
                isOpenMagicWritring = value;
                RaisePropertyChanged("IsOpenMagicWritring");
            }
        }

        private bool isOpenTwoHandScale;
        public bool IsOpenTwoHandScale
        {
            get { return isOpenTwoHandScale; }
            set
            {
                isOpenTwoHandScale = value;
                RaisePropertyChanged("IsOpenTwoHandScale");
            }
        }

        private bool isVisibleDesktopDetect;
        public bool IsVisibleDesktopDetect
        {
            get { return isVisibleDesktopDetect; }
            set
            {
                isVisibleDesktopDetect = value;
                RaisePropertyChanged("IsVisibleDesktopDetect");
            }
        }

        private bool isSetDesktopDetectMode;
        public bool IsSetDesktopDetectMode
        {
            get { return isSetDesktopDetectMode; }
            set
            {
                isSetDesktopDetectMode = value;
                RaisePropertyChanged("IsSetDesktopDetectMode");
            }
        }

        private bool isVisibleStopMotion;
        public bool IsVisibleStopMotion
        {
            get { return isVisibleStopMotion; }
            set
            {
                isVisibleStopMotion = value;
                RaisePropertyChanged("IsVisibleStopMotion");
            }
        }

        private bool isVisibleRecord = true;
        public bool IsVisibleRecord
        {
            get { return isVisibleRecord; }
            set
            {
                isVisibleRecord = value;
                RaisePropertyChanged("IsVisibleRecord");
            }
        }

        /// <summary>
        /// The 360 width and −180 offset are defaults; InitializedAttribute recomputes both from
        /// how many optional capture features are enabled, keeping the offset at minus half the
        /// width.
        /// </summary>
        private double malCapturePopWidth = 360;

        public double MalCapturePopWidth
        {
            get { return malCapturePopWidth; }
            set
            {
                malCapturePopWidth = value;
                RaisePropertyChanged("MalCapturePopWidth");
            }
        }

        private double malCaptureHorizontalOffset = -180;
        public double MalCaptureHorizontalOffset
        {
            get { return malCaptureHorizontalOffset; }
            set
            {
                malCaptureHorizontalOffset = value;
                RaisePropertyChanged("MalCaptureHorizontalOffset");
            }
        }

        private string documentText;
        public string DocumentText
        {
            get { return documentText; }
            set
            {
                documentText = value;
                RaisePropertyChanged("DocumentText");
            }
        }

        private string stopMotionText;
        public string StopMotionText
        {
            get { return stopMotionText; }
            set
            {
                stopMotionText = value;
                RaisePropertyChanged("StopMotionText");
            }
        }

        private string stopMotionShotText;
        public string StopMotionShotText
        {
            get { return stopMotionShotText; }
            set
            {
                stopMotionShotText = value;
                RaisePropertyChanged("StopMotionShotText");
            }
        }

        private string exportText;
        public string ExportText
        {
            get { return exportText; }
            set
            {
                exportText = value;
                RaisePropertyChanged("ExportText");
            }
        }

        /// <summary>
        /// Defaults to true (auto crop). CanCapture, CaptureTypeChangedClick, MACropCapture,
        /// DetectMultiPage and GetCropStatue_Event all branch on it.
        /// </summary>
        private bool isCheckAutoCrop = true;
        public bool IsCheckAutoCrop
        {
            get { return isCheckAutoCrop; }
            set
            {
                isCheckAutoCrop = value;
                RaisePropertyChanged("IsCheckAutoCrop");
            }
        }

        private string cropTypeText;
        public string CropTypeText
        {
            get { return cropTypeText; }
            set
            {
                cropTypeText = value;
                RaisePropertyChanged("CropTypeText");
            }
        }

        private string autoCropText;
        public string AutoCropText
        {
            get { return autoCropText; }
            set
            {
                autoCropText = value;
                RaisePropertyChanged("AutoCropText");
            }
        }

        private string manualCropText;
        public string ManualCropText
        {
            get { return manualCropText; }
            set
            {
                manualCropText = value;
                RaisePropertyChanged("ManualCropText");
            }
        }
        /// <summary>
        /// The capture type last chosen through CaptureTypeChangedClick. Until that runs it holds
        /// the enum's default. CanCapture reads it, and CaputreManualCropPage copies it into the
        /// ServiceModel.
        /// </summary>
        private CaptureType captureType { get; set; }

        private bool isShowCropStatue;
        public bool IsShowCropStatue
        {
            get { return isShowCropStatue; }
            set
            {
                isShowCropStatue = value;
                RaisePropertyChanged("IsShowCropStatue");
            }
        }

        private string cropStatueTip;
        public string CropStatueTip
        {
            get { return cropStatueTip; }
            set
            {
                cropStatueTip = value;
                RaisePropertyChanged("CropStatueTip");
            }
        }

        private string recordingTip;
        public string RecordingTip
        {
            get { return recordingTip; }
            set
            {
                recordingTip = value;
                RaisePropertyChanged("RecordingTip");
            }
        }

        /// <summary>
        /// GetCropStatue_Event sets this from the reported crop rectangle count, and
        /// ManualDetectCapture forces it to true.
        /// </summary>
        private bool isEnableCropCapture;
        public bool IsEnableCropCapture
        {
            get { return isEnableCropCapture; }
            set
            {
                isEnableCropCapture = value;
                RaisePropertyChanged("IsEnableCropCapture");
            }
        }

        /// <summary>
        /// In this class, only SetMultipleCapture writes this flag, and only when multi-page mode
        /// is switched off. CanCapture and MACropCapture branch on it.
        /// </summary>
        private bool isCheckedMultipleMode;

        public bool IsCheckedMultipleMode
        {
            get { return isCheckedMultipleMode; }
            set
            {
                isCheckedMultipleMode = value;
                RaisePropertyChanged("IsCheckedMultipleMode");
            }
        }

        /// <summary>
        /// Starts false; InitializedAttribute sets it to true.
        /// </summary>
        private bool isShowMultiplePage = false;
        public bool IsShowMultiplePage
        {
            get { return isShowMultiplePage; }
            set
            {
                isShowMultiplePage = value;
                RaisePropertyChanged("IsShowMultiplePage");
            }
        }

        /// <summary>
        /// Fills the snapshot and video format collections from App.SoftwareModel and restores the
        /// chosen snapshot, recording, stop-motion and document formats from last settings.
        /// </summary>
        internal void InitailizedOutputFormat()
        {
            OutputFormatOptionModels =
                ContextMenuHelper
                    .GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(
                        App.SoftwareModel.OutputFormatCollectionForVisualizer);

            // Each GetOutputOptionByKey call picks an option from a collection by a last-setting
            // key, so the three selections restore independently, even though video and
            // stop-motion share one collection.
            VisualizerParameter.OutputFormat = NavigationHelper
                .GetOutputOptionByKey(OutputFormatOptionModels,
                    "Visualizer_OutPut");

            OutputFormatOptionModelsForVideo =
                ContextMenuHelper
                    .GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(
                        App.SoftwareModel.OutputFormatCollectionForVisualizerVideo);
            VisualizerParameter.OutputFormatForVideo = NavigationHelper
                .GetOutputOptionByKey(OutputFormatOptionModelsForVideo,
                    "Visualizer_OutputVideo");

            VisualizerParameter.StopMotionOutputFormat = NavigationHelper
                .GetOutputOptionByKey(OutputFormatOptionModelsForVideo,
                    "Visualizer_StopMotion_Output");

            // Document formats use a separate collection that stays local; only the option
            // matching the stored format is kept, on VisualizerParameter.DocOutputFormat.
            var outputFormatOptionModelsForDocument = ContextMenuHelper
                .GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(
                    App.SoftwareModel.OutputFormatCollectionForDocument);

            var lastSettingFormat =
                LastSettingHelper.ReadValue<OutputFormatEnum>(
                    "Visualizer_DocumentSetting_OutputFormat");

            // FirstOrDefault gives null when the stored document format is not in this collection.
            // Capture and CaputreManualCropPage read DocOutputFormat.OutputFormatMode for detect
            // captures, so a matching entry is needed before those run.
            var docOutputFormat =
                outputFormatOptionModelsForDocument.FirstOrDefault(x =>
                    x.OutputFormatMode == lastSettingFormat);

            VisualizerParameter.DocOutputFormat = docOutputFormat;
        }

        /// <summary>
        /// Replaces CompressionOptionModels with four entries in the order Standard, Low, High,
        /// Disable_IHQC. It then restores five independent selections (stop motion, recording,
        /// document, document PDF, document searchable PDF) from their own last-setting keys.
        /// </summary>
        private void InitCompression()
        {
            CompressionOptionModels = new ObservableCollection<CompressionOptionModel>();

            CompressionOptionModels.Add(new CompressionOptionModel()
            {
                CompressionType = CompressionEnum.Standard,
                DisplayKey = "Key_Setting_StandardCompression"
            });
            CompressionOptionModels.Add(new CompressionOptionModel()
            {
                CompressionType = CompressionEnum.Low,
                DisplayKey = "Key_Setting_LowCompression"
            });
            CompressionOptionModels.Add(new CompressionOptionModel()
            {
                CompressionType = CompressionEnum.High,
                DisplayKey = "Key_Setting_HighCompression"
            });
            CompressionOptionModels.Add(new CompressionOptionModel()
            {
                CompressionType = CompressionEnum.Disable_IHQC,
                DisplayKey = "Key_Setting_DisableCompression"
            });

            // Each selection uses FirstOrDefault, so a stored value outside the four entries
            // leaves that selection null. Capture reads DocCompression, DocPDFCompression or
            // DocPDFSearchCompression according to the output format.
            var cs = LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_StopMotion_Quality");
            VisualizerParameter.CurSMCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == cs);

            var recordVlaue = LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_CompressionVideo");
            VisualizerParameter.CurRecordCompresstionModel = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == recordVlaue);

            var docCompression = LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_DocumentSetting_Compression");
            VisualizerParameter.DocCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == docCompression);


            var docPDFCompression = LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_DocumentSetting_PDFCompression");
            VisualizerParameter.DocPDFCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == docPDFCompression);

            var docPDFSearchCompression = LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_DocumentSetting_PDFSearchCompression");
            VisualizerParameter.DocPDFSearchCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == docPDFSearchCompression);
        }

        /// <summary>
        /// Copies the navigation bar's snapshot format choice into the settings panel's view model
        /// by matching OutputFormatMode. It does nothing while that view model is null, and sets
        /// its OutputFormat to null when no option there has the same mode.
        /// </summary>
        internal void OutputFormatChanged(object obj)
        {
            var setViewModel = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.SetViewModel;
            if (setViewModel == null) return;
            setViewModel.OutputFormat = setViewModel.OutputFormatOptionModels.FirstOrDefault(o => o.OutputFormatMode == VisualizerParameter.OutputFormat.OutputFormatMode);
        }

        internal void OutputFormatChangedForVideo(object obj)
        {
        }

        /// <summary>
        /// Adds the serial and date-time options to NameFormatOptionModels without clearing it
        /// first, so each call adds two more entries. It then restores four name-format selections
        /// from last settings.
        /// </summary>
        internal void InitailizedNameFormat()
        {
            NameFormatOptionModels.Add(new NameFormatOptionModel()
            {
                NameFormatMode = NameFormatEnum.Number,
                DisplayKey = "Key_NamedBy_Serial"
            });

            NameFormatOptionModels.Add(new NameFormatOptionModel()
            {
                NameFormatMode = NameFormatEnum.DateTime,
                DisplayKey = "Key_NamedBy_DateTime"
            });

            // The two options back four separate selections (snapshot, recording, stop-motion and
            // document naming), each restored from its own key.
            VisualizerParameter.NameFormat = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels,
                           "Visualizer_Names");

            VisualizerParameter.RecordNameFormat = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels,
                         "Visualizer_RecordNames");

            VisualizerParameter.NameFormatForSM = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels,
                        "Visualizer_StopMotion_NameFormat");

            VisualizerParameter.NameFormatDoc = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels,
                        "Visualizer_DocumentSetting_NameFormat");
        }

        /// <summary>
        /// Turns the three magnifier flags back into one value, checking Max, then Mid, then Min.
        /// If none is set, it returns Mid, so a toolbar with all three flags false reports Mid.
        /// </summary>
        public ThreeStatusScaleEnum SetMagnifierScaleToLastsetting()
        {
            if (ToolBarParameter.MaxMagnifierScale)
                return ThreeStatusScaleEnum.Max;
            else if (ToolBarParameter.MidMagnifierScale)
                return ThreeStatusScaleEnum.Mid;
            else if (ToolBarParameter.MinMagnifierScale)
                return ThreeStatusScaleEnum.Mini;
            else
                return ThreeStatusScaleEnum.Mid;
        }

        /// <summary>
        /// Fills ImageSettingOptionModels from the visualizer OCR image-setting collection. The
        /// snapshot effect and the document colour mode are restored from it under separate keys.
        /// </summary>
        internal void InitailizedImageSetting()
        {
            ImageSettingOptionModels =
            ContextMenuHelper.GetContextMenuCollection<ImageSettingOptionModel, ImageSettingEnum>(
                App.SoftwareModel.ImageSettingCollectionForVisualizerOCR);

            VisualizerParameter.ImageSetting = NavigationHelper.GetImageSettingOptionByKey(ImageSettingOptionModels,
                            "Visualizer_Effect");

            VisualizerParameter.ColorMode = NavigationHelper.GetImageSettingOptionByKey(ImageSettingOptionModels,
                            "Visualizer_DocumentSetting_ColorMode");
        }

        /// <summary>
        /// Static handler that expects the command parameter's Parameter to be this view model. Any
        /// other value is ignored, otherwise the current ImageSettingMode is published with that
        /// view model as sender.
        /// </summary>
        internal static void SelectedImageSettingChanged(EventCommandParameter obj)
        {
            if (!(obj.Parameter is VisualizerNavigationViewModel vm))
                return;

            EventAggregator<ImageSettingChangedEventArg>.Instance.Publish(vm, new ImageSettingChangedEventArg()
            {
                ImageSetting = vm.VisualizerParameter.ImageSetting.ImageSettingMode
            });
        }

        /// <summary>
        /// Leaves full-screen display: it publishes a hide request for the full-screen control and
        /// collapses the shared toolbar's main area.
        /// </summary>
        private void WinMiniClick(EventCommandParameter param)
        {
            EventAggregator<FullScreenUCVitibilityArg>.Instance.Publish(null, new FullScreenUCVitibilityArg
            {
                IsShow = false
            });
            ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarMainVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Maximizes the window first if it is not already maximized, then requests the full-screen
        /// display type and shows the full-screen control, in that order.
        /// </summary>
        internal void FullScreenClick(object obj)
        {
            if (!CustomResizeWindow.IsMaximized)
            {
                EventAggregator<MaxSizeChangedArg>.Instance.Publish(null, null);
            }
            EventAggregator<VPFullScreenEventArg>.Instance.Publish(null,
                new VPFullScreenEventArg { SoltarixDisplayType = SoltarixDisplayType.FullScreen });
            EventAggregator<FullScreenUCVitibilityArg>.Instance.Publish(null, new FullScreenUCVitibilityArg
            {
                IsShow = true
            });
        }

        /// <summary>
        /// The plain snapshot path: a Normal capture with an empty rectangle.
        /// </summary>
        internal void CaptureClick(object obj)
        {
            Capture(CaptureType.Normal, new Int32Rect());
        }

        /// <summary>
        /// Shows an auto-closing warning with a visible show-again box, blocks until it closes, and
        /// stores the dialog's show-again choice on AntivirusSvc.
        /// </summary>
        private void ShowAntivirus()
        {
            string caption = LanguageHelper.CurrentPackage["CLEARWARINGKEY"];

            AutoClosedDialog closeDialog = ViewModelLocator.GetInstance().IAutoCloseFactory
                    .CreateAutoCloseWindow(new string[] { caption, "", LanguageHelper.CurrentPackage["Key_AntivriusTip"] }) as AutoClosedDialog;
            closeDialog.ShowAgainBox.Visibility = Visibility.Visible;
            closeDialog.ShowDialog();
            AutoCloseViewModel model = closeDialog.DataContext as AutoCloseViewModel;
            AntivirusSvc.Instance.IsDotShowAgain = model.IsDotShowAgain;
        }

        /// <summary>
        /// Builds one ServiceModel for the given CaptureType and passes it to ExcuteAction. Any
        /// stop-motion or detect overrides must come after the common defaults below, which they
        /// partly replace, and the compression switch must come after all of them because it reads
        /// the final output format.
        /// </summary>
        public void Capture(CaptureType captureType, Int32Rect rect)
        {
            LogHelper.LogInfo($"begin Capture Type:{ captureType}");
            // PreCapture on the visualizer view model runs before the ServiceModel exists and
            // before the prefix check, so it runs even when the capture is later abandoned.
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.PreCapture();
            LogHelper.LogInfo("Create ServiceModel");
            // The factory fills the model from VisualizerParameter and ToolBarParameter. The lines
            // after it then override fields per capture.
            ServiceModel serviceModel = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(
                NavigationEnum.Visualizer,
                VisualizerParameter, ToolBarParameter, string.Empty);
            serviceModel.IsCaptureWithAnnotation = VisualizerParameter.IsCaptureWithAnnotation;
            //OCR增强使用的颜色模式和导出视频使用的颜色模式保持一致  
            serviceModel.OutputInfo.ImageSetting = VisualizerParameter.ImageSetting.ImageSettingMode;
            serviceModel.AreaCaptureRect = rect;
            serviceModel.captureType = captureType;
            // Cropping starts as None; only the desktop-detect and manual-detect branches change
            // it.
            serviceModel.CroppingModel.Cropping = CroppingEnum.None;

            // The sub-camera's top position is copied so later processing knows where the
            // secondary camera view sits.
            serviceModel.SubCameraTopX = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.GetSubCameraTopx();
            serviceModel.SubCameraTopY = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.GetSubCameraTopY();

            // Stop-motion frames are always JPG and hidden from the file list. They are redirected
            // to StopMotionViewModel.FileDirectory, which is created on demand, but only when the
            // model already has a non-empty navigation folder path.
            if (captureType == CaptureType.StopMotion)
            {
                LogHelper.LogInfo("Stop Motion setting");
                serviceModel.OutputInfo.OutputFormat = OutputFormatEnum.JPG;

                serviceModel.IsHideInList = true;
                if (!string.IsNullOrEmpty(serviceModel.CurrentNavigationFolderPath))
                {
                    if (!Directory.Exists(StopMotionViewModel.FileDirectory))
                    {
                        Directory.CreateDirectory(StopMotionViewModel.FileDirectory);
                    }
                    serviceModel.CurrentNavigationFolderPath = StopMotionViewModel.FileDirectory;
                }
            }
            else if (captureType == CaptureType.DesktopDetect)
            {
                LogHelper.LogInfo("Desktop Detect setting");
                // Desktop-detect switches to the document settings: automatic desktop cropping
                // with the document format, colour mode, prefix, name format and OCR language. The
                // colour mode replaces the snapshot image setting assigned above.
                serviceModel.CroppingModel.Cropping = CroppingEnum.AutomaticDesktop;
                serviceModel.OutputInfo.OutputFormat = VisualizerParameter.DocOutputFormat.OutputFormatMode;
                serviceModel.OutputInfo.ImageSetting = VisualizerParameter.ColorMode.ImageSettingMode;
                serviceModel.OutputInfo.Prefix = VisualizerParameter.PrefixForDoc;
                serviceModel.OutputInfo.NameFormat = VisualizerParameter.NameFormatDoc.NameFormatMode;
                serviceModel.Language = VisualizerParameter.SelectLanguageOption.DisplayKey;
            }
            else if (captureType == CaptureType.ManualDetect)
            {
                LogHelper.LogInfo("Manual Detect setting");
                // Same document settings as the desktop-detect branch. The only difference is
                // IsManualCropping, which marks the capture for manual crop handling.
                serviceModel.CroppingModel.Cropping = CroppingEnum.AutomaticDesktop;
                serviceModel.OutputInfo.OutputFormat = VisualizerParameter.DocOutputFormat.OutputFormatMode;
                serviceModel.OutputInfo.ImageSetting = VisualizerParameter.ColorMode.ImageSettingMode;
                serviceModel.OutputInfo.Prefix = VisualizerParameter.PrefixForDoc;
                serviceModel.OutputInfo.NameFormat = VisualizerParameter.NameFormatDoc.NameFormatMode;
                serviceModel.Language = VisualizerParameter.SelectLanguageOption.DisplayKey;
                serviceModel.IsManualCropping = true;
            }

            //OCR  compression  
            switch (serviceModel.OutputInfo.OutputFormat)
            {
                // Compression follows the final output format. PDF uses DocPDFCompression,
                // PDF_Searchable uses DocPDFSearchCompression, and JPG or PDF_Text use
                // DocCompression. Every other format gets Standard. Because stop motion forces
                // JPG, stop-motion frames also take DocCompression.
                case OutputFormatEnum.PDF:
                    serviceModel.CompressionType = VisualizerParameter.DocPDFCompression.CompressionType;
                    break;

                case OutputFormatEnum.PDF_Searchable:
                    serviceModel.CompressionType = VisualizerParameter.DocPDFSearchCompression.CompressionType;
                    break;
                case OutputFormatEnum.JPG:
                case OutputFormatEnum.PDF_Text:
                    serviceModel.CompressionType = VisualizerParameter.DocCompression.CompressionType;
                    break;
                default:
                    serviceModel.CompressionType = CompressionEnum.Standard;
                    break;
            }

            var path = PathHelper.GetFinalFilePath(serviceModel, false, false);
            LogHelper.LogInfo("Valid path");
            // The check uses PrefixForVideo with a limit of 30 for every capture type. On failure
            // a warning is shown and the capture ends before ExcuteAction.
            if (!PathHelper.Valid(VisualizerParameter.PrefixForVideo, 30))
            {
                ShowDialogHelper.ShowValidWarn();
                return;
            }

            LogHelper.LogInfo("ExcuteAction");
            // Hands off to the base pipeline with this mode's parameters; the capture overrides
            // later in this class are the hooks that forward to the service.
            ExcuteAction(Navigation, VisualizerParameter, ToolBarParameter, serviceModel);
        }

        /// <summary>
        /// Prepares the visualizer with PreCapture and lets
        /// VisualizerNavigationViewModelService.StartVideoDesk start the desk recording with this
        /// view model, the navigation type and the parameters.
        /// </summary>
        internal void StartVideoClick(object obj)
        {
            ServiceModel serviceModel = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(
                    NavigationEnum.Visualizer, VisualizerParameter, ToolBarParameter, string.Empty);
            serviceModel.captureType = CaptureType.Record;
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.PreCapture();
            VisualizerNavigationViewModelService.StartVideoDesk(this, Navigation, VisualizerParameter);
        }

        /// <summary>
        /// Stopping is delegated entirely to the service, which receives this view model.
        /// </summary>
        internal void StopVideoClick(object obj)
        {
            VisualizerNavigationViewModelService.StopVideoDesk(this);
        }

        /// <summary>
        /// Checks the view model passed as the command argument, not this instance. A
        /// non-view-model argument disables stopping, and so do a save in progress or IsCanStop
        /// being false.
        /// </summary>
        internal bool CanStopVideo(object arg)
        {
            if (!(arg is VisualizerNavigationViewModel vm))
                return false;
            return !vm.IsBeingSaved && vm.IsCanStop;
        }

        /// <summary>
        /// Recording needs a VideoManager and an enabled device; IsTiming is not checked here.
        /// </summary>
        internal bool CanStartVideo(object arg)
        {
            if (VideoManager == null)
            {
                return false;
            }
            return IsDeviceEnabled;
        }
        /// <summary>
        /// Split-screen switching is disabled while IsTiming is true.
        /// </summary>
        public bool CanSwitchSplit(object arg)
        {
            return !IsTiming;
        }


        /// <summary>
        /// Requires a VideoManager, an enabled device and IsTiming false.
        /// </summary>
        public bool CanCapture(object arg)
        {
            if (VideoManager == null)
            {
                return false;
            }

            //多人模式 列表视图禁止自动检测和手动美化的截图功能  
            if (IsCheckedMultipleMode)
            {
                // In multi-page mode with auto crop, a stored DesktopDetect or ManualDetect
                // capture type disables every command that uses this check.
                if (IsCheckAutoCrop && (captureType == CaptureType.DesktopDetect || captureType == CaptureType.ManualDetect))
                    return false;
            }

            return IsDeviceEnabled && !IsTiming;
        }

        /// <summary>
        /// Full screen depends only on VideoManager existing and reporting a licence.
        /// </summary>
        private bool CanFullScreen(object arg)
        {
            if (VideoManager == null)
            {
                return false;
            }

            return VideoManager.IsLicense;
        }

        /// <summary>
        /// Takes button sizes from CtrSizeSvc and sets the corner radius to half the width on all
        /// four corners. For example, a width of 40 gives a radius of 20.
        /// </summary>
        public void InitCtrSize()
        {
           VBtnWidth=CtrSizeSvc.BootomFucBtnWidth;
           VBtnHeight=CtrSizeSvc.BootomFucBtnHeight;
            double num = VBtnWidth / 2.0;
            VCornerRadius = new CornerRadius(num, num, num, num);
        }

        /// <summary>
        /// Order matters here. InitModel and the NavigationParameter link come first, option
        /// collections are filled before selections are restored from last settings, and the timers
        /// and popup sizing come last. VideoManager is used without a null check, so it must
        /// already be set.
        /// </summary>
        protected override void InitializedAttribute()
        {
            ToolBarParameter.IsOpenLightCrt = false;
            Navigation = NavigationEnum.Visualizer;
            InitModel();
            // From here on, NavigationParameter and VisualizerParameter are the same object, so
            // every later write to VisualizerParameter is seen through NavigationParameter too.
            NavigationParameter = VisualizerParameter;
            ToolBarParameter.IsShowRegScanBtn = App.SoftwareModel.IsShowReScan == 1;
            ToolBarParameter.WatermarkVisibility = Visibility.Collapsed;
            ToolBarParameter.AddMosaicVisibility = Visibility.Collapsed;
            ToolBarParameter.FreezeVideoVisibility = Visibility.Visible;
            ToolBarParameter.UnFreezeVideoVisibility = Visibility.Collapsed;
            ToolBarParameter.MagnifierVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.RectangleVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.StraightLineVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.ArrowVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.PencilVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.InputTextVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.EraserVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.BackVisibility = System.Windows.Visibility.Visible;
            ToolBarParameter.FullWindowVisibility = System.Windows.Visibility.Collapsed;
            ToolBarParameter.ChangA3A4Visibility = Visibility.Collapsed;
            //旋转、缩放、灯光作用于常规模式的视频区和主设备,画视模式下不显示(画视的旋转缩放在各画面的菜单里)
            ToolBarParameter.LeftRotateVisibility = Visibility.Collapsed;
            ToolBarParameter.RightRotateVisibility = Visibility.Collapsed;
            ToolBarParameter.ZoomInVisibility = Visibility.Collapsed;
            ToolBarParameter.ZoomOutVisibility = Visibility.Collapsed;
            ToolBarParameter.LightCtrlVisible = Visibility.Collapsed;
            // The worker is only created and wired here; starting and cancelling it happen
            // elsewhere.
            ImageProcessThread = new BackgroundWorker();
            ImageProcessThread.DoWork += VisualizerNavigationViewModelService.ImageProcessThread_DoWork;
            ImageProcessThread.WorkerSupportsCancellation = true;
            InitailizedOutputFormat();
            InitCompression();
            InitailizedNameFormat();
            InitailizedImageSetting();

            IsShowMultiplePage = true;

            // The saved OCR language is stored as its display value and matched against the
            // service's supported languages. The entry under 0 is removed first, so it can never
            // be restored.
            var lastLanguage = LastSettingHelper.ReadValue<string>("Visualizer_DocumentSetting_OCRLanguage");
            var languages = IocContainer.Resolve<IOcrService>().GetSupportLanguage();
            languages.Remove(0);

            // Stops at the first value equal to the saved one. If none matches,
            // SelectLanguageOption keeps whatever value it had, which detect captures later read.
            foreach (var l in languages)
            {
                if (l.Value == lastLanguage)
                {
                    VisualizerParameter.SelectLanguageOption = new LanguageOptionModel
                    {
                        LanguageKey = l.Key,
                        DisplayKey = l.Value
                    };
                    break;
                }
            }

            // An empty saved folder falls back to DefaultFolderPath.
            FolderParameter.CurrentFolderPath = LastSettingHelper.ReadValue<string>("Visualizer_Path");
            if (string.IsNullOrEmpty(FolderParameter.CurrentFolderPath))
                FolderParameter.CurrentFolderPath = DefaultFolderPath;
            VisualizerParameter.IsCaptureWithAnnotation = LastSettingHelper.ReadValue<bool>("Visualizer_IsCaptureWithAnnotation");
            VisualizerParameter.IsEnableMic = LastSettingHelper.ReadValue<bool>("Visualizer", "Visualizer_IsEnableMic");

            // Saved prefixes fall back to "IMG_", "Video_" and "Doc_" when empty. The stop-motion
            // prefix has no fallback and may stay empty.
            VisualizerParameter.Prefix = LastSettingHelper.ReadValue<string>("Visualizer_Prefix");
            if (string.IsNullOrEmpty(VisualizerParameter.Prefix))
                VisualizerParameter.Prefix = "IMG_";
            VisualizerParameter.PrefixForVideo = LastSettingHelper.ReadValue<string>("Visualizer_PrefixVideo");
            VisualizerParameter.PrefixForSM = LastSettingHelper.ReadValue<string>("Visualizer_StopMotion_Prefix");
            if (string.IsNullOrEmpty(VisualizerParameter.PrefixForVideo))
                VisualizerParameter.PrefixForVideo = "Video_";
            VisualizerParameter.PrefixForDoc = LastSettingHelper.ReadValue<string>("Visualizer_DocumentSetting_Prefix");
            if (string.IsNullOrEmpty(VisualizerParameter.PrefixForDoc))
                VisualizerParameter.PrefixForDoc = "Doc_";
            VisualizerParameter.IsMultiMode = LastSettingHelper.ReadValue<bool>("Visualizer_DocumentSetting_IsMultiMode");
            VisualizerParameter.ResolutionType = ResolutionTypeEnum.VisualizerType;
          
           VisualizerParameter.IsEnableAerial = LastSettingHelper.ReadValue<bool>("Visualizer_IsEnableAerial");
           
            // Restores toolbar drawing state after the mode settings, so the magnifier flags and
            // draw-type check states match the last session.
            InitToolBarParam();
           
                // Region scan and device scaling are turned on for this mode every time, whatever
                // was saved.
                VideoParameter.IsOpenRegScan = true;
            VideoParameter.IsDeviceScale = true;
            // One-second light polling timer; its tick handler delegates to the service.
            LightTimer = new DispatcherTimer();
            LightTimer.Interval = TimeSpan.FromSeconds(1);
            LightTimer.Tick += LightTimer_Tick;

            // The figure-transform button is shown only when VideoManager says it supports that
            // feature.
            if (VideoManager.IsCanFigTrans())
            {
                ToolBarParameter.FigTransVisible = Visibility.Visible;
            }
            else
            {
                ToolBarParameter.FigTransVisible = Visibility.Collapsed;
            }

            GroupTypes.Add(NavigationGroupType.EducationModel);

            // Each optional feature is on when its App.SoftwareModel flag equals 1. The count
            // below adds one for each feature that is on.
            IsOpenTwoHandScale = App.SoftwareModel.IsOpenTwoHandScale == 1;
            IsOpenMagicWritring = App.SoftwareModel.IsOpenMagicWritring == 1;
            IsVisibleStopMotion = App.SoftwareModel.IsVisibleStopMotion == 1;
            IsVisibleDesktopDetect = App.SoftwareModel.IsVisibleDesktopDetect == 1;

            int count = 0;
            SplitScreenRecordVisibility = System.Windows.Visibility.Visible;

            IsShowCropBtn = true;

            if (IsOpenTwoHandScale)
                count++;
            if (IsOpenMagicWritring)
                count++;
            if (IsVisibleDesktopDetect)
                count++;
            if (IsVisibleStopMotion)
                count++;

            // Popup width is a 200 base plus 65 per enabled feature plus 20, and the offset is
            // minus half the width. For example, two features give 350 and −175, and all four give
            // 480 and −240.
            MalCapturePopWidth = (200 + count * 65) + 20;
            MalCaptureHorizontalOffset = -MalCapturePopWidth / 2;

            // Created stopped; ShowCropStatueTip starts it.
            CropStatueTimer = new Timer(HideCropStatueTip, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread. It disarms the timer first, so the tip hides once instead
        /// of repeating every 2000 ms.
        /// </summary>
        private void HideCropStatueTip(object state)
        {
            CropStatueTimer.Change(Timeout.Infinite, Timeout.Infinite);
            IsShowCropStatue = false;
        }

        /// <summary>
        /// Restores the drawing tool, line thickness and colour, eraser size and magnifier
        /// settings. It then marks the matching toolbar check state, so the UI shows the restored
        /// tool as selected.
        /// </summary>
        private void InitToolBarParam()
        {
            // The saved draw type is applied only when it is not Select; a saved Select leaves the
            // current DrawType as it is.
            if (LastSettingHelper.ReadValue<DrawTypeEnum>("Visualizer_SelectBtn:Move") != DrawTypeEnum.Select)
            ToolBarParameter.DrawType = LastSettingHelper.ReadValue<DrawTypeEnum>("Visualizer_SelectBtn:Move");
            double thickness = LastSettingHelper.ReadValue<double>("Visualizer_LineWeight:5");
            LogHelper.LogInfo("Get thickness :" + thickness);
            // Thickness is capped at 30, so a saved 45 becomes 30 and a saved 12 stays 12. Smaller
            // values are not clamped.
            ToolBarParameter.ThicknessValue = thickness > 30 ? 30 : thickness;
            ToolBarParameter.ThickColor = LastSettingHelper.ReadValue<string>("Visualizer_LineColor:#FFFF0000");
            ToolBarParameter.LastSettingEraserSize = LastSettingHelper.ReadValue<double>("Visualizer_EraserWeight");
            ToolBarParameter.IsOpenMagnifier = LastSettingHelper.ReadValue<bool>("Visualizer_IsOpenMagnifier");
            var magnifierScale = LastSettingHelper.ReadValue<ThreeStatusScaleEnum>("Visualizer_MagnifierScale");
            SetMagnifierScale(magnifierScale);

            // Shape types share IsShapeChecked and are told apart by LSShapeType. Pen types share
            // IsPenChecked and are told apart by PenState. Select and values not listed set no
            // check state.
            switch (ToolBarParameter.DrawType)
            {
                case DrawTypeEnum.FigTrans:
                    ToolBarParameter.IsFigTransChecked = true;
                    break;
                case DrawTypeEnum.Move:
                    ToolBarParameter.IsMoveChecked = true;
                    break;
                case DrawTypeEnum.Select:
                    break;
                case DrawTypeEnum.Rectangle:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.Rect;

                    break;
                case DrawTypeEnum.SolidRect:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.SolidRect;

                    break;
                case DrawTypeEnum.Ellipse:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.Ellipse;

                    break;
                case DrawTypeEnum.SolidEllipse:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.SolidEllipse;

                    break;
                case DrawTypeEnum.SolidTriangle:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.SolidTriangle;

                    break;
                case DrawTypeEnum.Triangle:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.Triangle;

                    break;
                case DrawTypeEnum.StraightLine:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.StraightLine;

                    break;
                case DrawTypeEnum.VirtualLine:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.VirtualLine;

                    break;
                case DrawTypeEnum.TwoDirectionArrow:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.TwoDirectionArrow;

                    break;
                case DrawTypeEnum.Arrow:
                    ToolBarParameter.IsShapeChecked = true;
                    ToolBarParameter.LSShapeType = VPShapeTypeEnum.Arrow;

                    break;
                case DrawTypeEnum.Pencil:
                    ToolBarParameter.IsPenChecked = true;
                    ToolBarParameter.PenState = PenStateEnum.SmoothPen;
                    break;
                case DrawTypeEnum.DisppearPen:
                    ToolBarParameter.IsPenChecked = true;
                    ToolBarParameter.PenState = PenStateEnum.DisaperingInk;
                    break;
                case DrawTypeEnum.HighLighterPen:
                    ToolBarParameter.IsPenChecked = true;
                    ToolBarParameter.PenState = PenStateEnum.HighLightPen;
                    break;
                case DrawTypeEnum.InputText:
                    ToolBarParameter.IsInputChecked = true;
                    break;
                case DrawTypeEnum.Eraser:
                    ToolBarParameter.IsEraserChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Sets exactly one of the three magnifier flags true and clears the other two. An unlisted
        /// value changes none of them.
        /// </summary>
        private void SetMagnifierScale(ThreeStatusScaleEnum magnifierScale)
        {
            switch (magnifierScale)
            {
                case ThreeStatusScaleEnum.Mini:
                    ToolBarParameter.MinMagnifierScale = true;
                    ToolBarParameter.MidMagnifierScale = false;
                    ToolBarParameter.MaxMagnifierScale = false;
                    break;
                case ThreeStatusScaleEnum.Mid:
                    ToolBarParameter.MidMagnifierScale = true;
                    ToolBarParameter.MaxMagnifierScale = false;
                    ToolBarParameter.MinMagnifierScale = false;
                    break;
                case ThreeStatusScaleEnum.Max:
                    ToolBarParameter.MaxMagnifierScale = true;
                    ToolBarParameter.MinMagnifierScale = false;
                    ToolBarParameter.MidMagnifierScale = false;
                    break;
            }
        }

        /// <summary>
        /// Publishes the split-screen orientation change with no payload; subscribers decide the
        /// new layout.
        /// </summary>
        private void SwitchSplitScreen(object e)
        {
            EventAggregator<SplitSreenHVChangedEventArg>.Instance.Publish(this, null);
        }

        /// <summary>
        /// Called on the dispatcher thread because LightTimer is a DispatcherTimer.
        /// </summary>
        private void LightTimer_Tick(object sender, EventArgs e)
        {
            VisualizerNavigationViewModelService.ForLight(this);
        }

        /// <summary>
        /// The single-purpose capture handlers below each call Capture with an empty Int32Rect, so
        /// no area rectangle is passed for these types.
        /// </summary>
        private void CropScreenCapture(object e)
        {
            Capture(CaptureType.CropScreen, new Int32Rect());
        }

        private void StopMontionCapture(object e)
        {
            Capture(CaptureType.StopMotion, new Int32Rect());
        }

        /// <summary>
        /// Closes the capture popup, stores the chosen type for CanCapture and later manual
        /// captures, and publishes it. The command parameter must be a CaptureType value, because
        /// it is cast directly.
        /// </summary>
        private void CaptureTypeChangedClick(object e)
        {
            IsOpenMalCapture = false;
            var type = (CaptureType)e;
            // In auto-crop mode both detect types become DesktopDetect. Choosing ManualDetect
            // while IsCheckAutoCrop is true is stored and published as DesktopDetect.
            if (IsCheckAutoCrop && (type == CaptureType.DesktopDetect || type == CaptureType.ManualDetect))
            {
                type = CaptureType.DesktopDetect;
            }
            captureType = type;

            EventAggregator<CaptureTypeChangedEventArg>.Instance.Publish(this, new CaptureTypeChangedEventArg { CaptureType = type });
        }

        private void DesktopDetectCapture(object e)
        {
            Capture(CaptureType.DesktopDetect, new Int32Rect());
        }

        private void MagicWritingCapture(object e)
        {
            Capture(CaptureType.MagicWriting, new Int32Rect());
        }

        /// <summary>
        /// Multi-page mode collects pages via DetectMultiPage instead of producing a file per
        /// capture. Otherwise auto crop gives a DesktopDetect capture and manual crop a
        /// ManualDetect capture.
        /// </summary>
        private void MACropCapture(object e)
        {
            if (IsCheckedMultipleMode)
            {
                DetectMultiPage();
            }
            else
            {
                if (IsCheckAutoCrop)
                {
                    Capture(CaptureType.DesktopDetect, new Int32Rect());
                }
                else
                {
                    Capture(CaptureType.ManualDetect, new Int32Rect());
                }
            }
        }

        #region 折屏模式  

        /// <summary>
        /// Switches to auto crop. The crop button text becomes the manual-crop label, so the button
        /// names the other mode. A two-second status tip is shown, and DesktopDetect is published.
        /// IsEnableCropCapture is left for GetCropStatue_Event to set.
        /// </summary>
        private void AutoCropChecked(EventCommandParameter parameter)
        {
            CropTypeText = LanguageHelper.CurrentPackage["CUTMANUALKEY"];
            ShowCropStatueTip(LanguageHelper.CurrentPackage["Key_DisableManualCrop"]);
            EventAggregator<CaptureTypeChangedEventArg>
                .Instance
                .Publish(this,
                new CaptureTypeChangedEventArg
                {
                    CaptureType = CaptureType.DesktopDetect
                });
        }

        //手动截图操作  
        private void ManualDetectCapture(EventCommandParameter parameter)
        {
            // Manual crop always allows capturing, unlike auto crop, which waits for detected crop
            // rectangles. The button text switches to the auto-crop label.
            IsEnableCropCapture = true;
            CropTypeText = LanguageHelper.CurrentPackage["Key_AutoCropText"];
            ShowCropStatueTip(LanguageHelper.CurrentPackage["Key_EnableManualCrop"]);
            EventAggregator<CaptureTypeChangedEventArg>
               .Instance
               .Publish(this,
               new CaptureTypeChangedEventArg
               {
                   CaptureType = CaptureType.ManualDetect
               });
        }

        /// <summary>
        /// Shows the tip and arms the timer for 2000 ms. HideCropStatueTip disarms it on its first
        /// run, so the tip shows for about two seconds. Calling it again while a tip is showing
        /// restarts the two seconds.
        /// </summary>
        private void ShowCropStatueTip(string str)
        {
            CropStatueTip = str;
            IsShowCropStatue = true;
            CropStatueTimer.Change(2000, 2000);
        }

        #endregion

        //初始化命令
        protected override void InitializedCommand()
        {
            //折屏截图代码  
            ManualCropCheckedCommand = new DelegateCommand<EventCommandParameter>(ManualDetectCapture);

            // The crop-mode toggle commands take EventCommandParameter. The capture commands take
            // object, and DesktopDetectCaptureCommand, MagicWritingCaptureCommand and
            // CropScreenCommand share CanCapture.
            AutoCropCheckedCommand = new DelegateCommand<EventCommandParameter>(AutoCropChecked);

            MACropCaptureCommand = new DelegateCommand<object>(MACropCapture);
            DesktopDetectCaptureCommand = new DelegateCommand<object>(DesktopDetectCapture, CanCapture);
            MagicWritingCaptureCommand = new DelegateCommand<object>(MagicWritingCapture, CanCapture);
            CropScreenCommand = new DelegateCommand<object>(CropScreenCapture, CanCapture);
            CaptureTypeChangedCommand = new DelegateCommand<object>(CaptureTypeChangedClick);


            StopMontionCommand = new DelegateCommand<object>(StopMontionCapture);
            OutputFormatChangedCommand = new DelegateCommand<object>(OutputFormatChanged);
            OutputFormatChangedCommandForVideo = new DelegateCommand<object>(OutputFormatChangedForVideo);
            ImageSettingChangedCommand = new DelegateCommand<EventCommandParameter>(SelectedImageSettingChanged);
            FullScreenCommand = new DelegateCommand<object>(FullScreenClick, CanFullScreen);
            CaptureCommand = new DelegateCommand<object>(CaptureClick, CanCapture);
            StartVideoCommand = new DelegateCommand<object>(StartVideoClick, CanStartVideo);
            StopVideoCommand = new DelegateCommand<object>(StopVideoClick, CanStopVideo);
            WinMiniCommand = new DelegateCommand<EventCommandParameter>(WinMiniClick);
            // These full-screen variants run the same handlers as StartVideoCommand and
            // StopVideoCommand but have no can-execute check.
            FullScreenStartVideoCommand = new DelegateCommand<object>(StartVideoClick);
            FullScreenStopVideoCommand = new DelegateCommand<object>(StopVideoClick);
            SwitchSplitScreenCommand = new DelegateCommand<object>(SwitchSplitScreen, CanSwitchSplit);
            // Subscriptions for device visibility, licence changes, multi-record stop, crop status
            // and multi-page dialog close. No code in this class unsubscribes them.
            EventAggregator<VDeviceShowChangedEventArg>.Instance.Event += VDeviceShowChangedEvent;
            EventAggregator<VideoLecenseChangedArg>.Instance.Event += VideoLecenseChanged;
            EventAggregator<StopMultiRecordEventArgs>.Instance.Event += StopMultiRecordEvent;
            EventAggregator<GetCropStatueEvent>.Instance.Event += GetCropStatue_Event;
            EventAggregator<MultiPageDialogCloseEvent>.Instance.Event += MultiPageDialogClose_Event;
            SetMultipleCaptureCommand = new DelegateCommand<bool>(SetMultipleCapture);

            // The progress handlers are stored in fields, so the delegate passed to the OCR
            // service stays referenced by this view model.
            _progressCallBack = ProgressCallBack;
            _convertProcessCallBack = ConvertProgressCallBack;

        }

        /// <summary>
        /// Turning multi-page mode on empties the collected page list and shows a tip. Turning it
        /// off opens the multi-page export dialog when the visualizer reports pages, then clears
        /// the flag. Both cases publish the new mode.
        /// </summary>
        public void SetMultipleCapture(bool obj)
        {

            if (obj)
            {
                _multiPageFiles.Clear();
                ShowCropStatueTip(LanguageHelper.CurrentPackage["Key_MultiMode_Tip"]);

            }
            else
            {
                // The export dialog is shown modally, so the mode flag is cleared only after it
                // closes. Saving happens in MultiPageDialogClose_Event, which this dialog raises.
                if (ViewModelLocator.GetInstance().VisualizerViewModel.PageCount > 0)
                {
                    MultiPageOutputDialog dialog = new MultiPageOutputDialog();
                    ISubWindowShowDialog showDialog = IocContainer.Resolve<ISubWindowShowDialog>();
                    showDialog.ShowDialog(dialog);
                }
                IsCheckedMultipleMode = obj;

            }
            EventAggregator<SwitchMultiCaptureEvent>
                .Instance
                .Publish(this, new SwitchMultiCaptureEvent { IsMultiMode=obj});
        }

        /// <summary>
        /// Manual crop always enables crop capture. Auto crop enables it only when the event
        /// reports at least one detected crop rectangle, so zero rectangles disable it.
        /// </summary>
        private void GetCropStatue_Event(object arg1, GetCropStatueEvent arg2)
        {
            if (!IsCheckAutoCrop)
            {
                IsEnableCropCapture = true;

            }
            else
            {
                IsEnableCropCapture = arg2.CropRectCount > 0;

            }
        }

        /// <summary>
        /// Stops the white-border panel's recording only when the stop button is visible, so the
        /// event is ignored when no recording is shown.
        /// </summary>
        private void StopMultiRecordEvent(object sender, StopMultiRecordEventArgs e)
        {
            if (StopVideoVisibility == Visibility.Visible)
            {
                var basVM = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.WhiteBorderPanelViewModel;
                basVM.StopVideo(null);
            }
        }

        //禁用视频图片
        private void VideoLecenseChanged(object sender, VideoLecenseChangedArg e)
        {
            // An unlicensed video source turns the shade layer on; a licensed one turns it off.
            ShadeLayer = !e.IsLencense;
        }

        //显示摄像头设备是否可用的标志ImageVerior,使得红色禁用的标志显示或者不显示  
        private void VDeviceShowChangedEvent(object arg1, VDeviceShowChangedEventArg arg2)
        {
            // The event can arrive off the UI thread, so the flag is set through the dispatcher.
            // InvalidateRequerySuggested then makes WPF re-run the can-execute checks that depend
            // on IsDeviceEnabled.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                IsDeviceEnabled = arg2.IsShow;
                CommandManager.InvalidateRequerySuggested();
            }));
        }

        //截图相关代码
        public override bool BeforeCapture(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            // The three capture-pipeline hooks ignore pageModels and pass the ServiceModel and
            // this view model to the service.
            return VisualizerNavigationViewModelService.BeforeCapture(serviceModel, this);
        }

        public override bool CaptureM(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            return VisualizerNavigationViewModelService.CaptureM(serviceModel, this);
        }

        public override void AfterCapture(ServiceModel serviceModel, List<BasePageModel> pageModels)
        {
            VisualizerNavigationViewModelService.AfterCapture(serviceModel, this);
        }

        /// <summary>
        /// After the base copies parameters from another navigation view model, the resolution type
        /// is forced back to the visualizer type.
        /// </summary>
        public override void UpdateNavigationParameter(BaseNavigationViewModel srcVm)
        {
            base.UpdateNavigationParameter(srcVm);
            NavigationParameter.ResolutionType = ResolutionTypeEnum.VisualizerType;
        }

        /// <summary>
        /// Refreshes every localized text and the display names of the four option collections.
        /// CropTypeText starts with the manual-crop label, which matches auto crop being the
        /// default mode.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            ImageSettingName = LanguageSetHelper.GetLanguage("Key_ImageSettings");
            PrefixName = LanguageSetHelper.GetLanguage("Key_Prefix");
            AudioName = LanguageSetHelper.GetLanguage("Key_VideoNavigation_Audio");

            NameFormatName = LanguageSetHelper.GetLanguage("Key_NamedBy");
            CaptureButtonText = LanguageSetHelper.GetLanguage("Key_SnapshotText");
            StopVideoButtonText = LanguageSetHelper.GetLanguage("Key_Stop");
            VideoButtonText = LanguageSetHelper.GetLanguage("VIDEOFUNCTIONRECORDTKEY");
            SwitchSplitScreenText = LanguageSetHelper.GetLanguage("Key_SwitchSplitScreenText");
            DocumentText = LanguageSetHelper.GetLanguage("Key_NavigationBar_Document");
            StopMotionText = LanguageSetHelper.GetLanguage("Key_StopMotionText");
            StopMotionShotText = LanguageSetHelper.GetLanguage("StopMotionShotText");
            ExportText = LanguageSetHelper.GetLanguage("EXPORTTIPTITLEKEY");
            CropTypeText = LanguageSetHelper.GetLanguage("CUTMANUALKEY");
            AutoCropText = LanguageSetHelper.GetLanguage("Key_AutoCropText");
            ManualCropText = LanguageSetHelper.GetLanguage("CUTMANUALKEY");
            // The recording tip is read straight from the current language package instead of
            // through LanguageSetHelper like the other texts.
            RecordingTip= LanguageHelper.CurrentPackage["Key_Recording"];
            UpdateOptionDisplayName(OutputFormatOptionModels);
            UpdateOptionDisplayName(OutputFormatOptionModelsForVideo);
            UpdateOptionDisplayName(ImageSettingOptionModels);
            UpdateOptionDisplayName(NameFormatOptionModels);
        }

        /// <summary>
        /// Cancellation flag for the image-PDF export. The process window's cancel callback sets it
        /// from the UI side while SaveMultiPagas reads it on a worker thread, which is why it is
        /// volatile.
        /// </summary>
        private volatile bool _isCancelConvertToImagePDF = false;
        /// <summary>
        /// Paths of the pages collected in multi-page mode, in capture order. It is cleared when
        /// the mode starts, after a successful save and when the dialog closes without saving.
        /// </summary>
        private List<string> _multiPageFiles = new List<string>();
        /// <summary>
        /// Pages are captured into a MultiPages subfolder of the temp folder; DetectMultiPage
        /// creates it when missing.
        /// </summary>
        private string _path = Path.Combine(PathHelper.GetTempFolderPath(), "MultiPages");
        /// <summary>
        /// async void event handler. On save, it opens a progress window, registers a new
        /// in-progress folder item, builds the merged file on a worker task and then handles the
        /// result. Without saving, it only discards the collected pages.
        /// </summary>
        private async void MultiPageDialogClose_Event(object arg1, MultiPageDialogCloseEvent arg2)
        {
            if (arg2.IsSavedAction)
            {
                var dic = LanguageHelper.CurrentPackage;
                var viewModel = ViewModelLocator.GetInstance().MultiPageOutputDialogViewModel;
                // The chosen format decides both how cancellation works and which service
                // SaveMultiPagas uses: PDF goes through the convert service, any other format
                // through OCR recognition.
                OutputFormatEnum output = viewModel.CurrentOutputFormat.OutputFormatMode;

                IProcessWindowFactory processWindowFactory = IocContainer.Resolve<IProcessWindowFactory>();
                string showText = dic["EXPORTTIPTITLEKEY"] + "...";
                // Initial progress text, for example with five pages: "0", the EXPORTTIPMIDDLEKEY
                // text, then 5.
                string pageContent = "0" + dic["EXPORTTIPMIDDLEKEY"] + _multiPageFiles.Count;
                //创建费时进度窗口
                var processWindow = processWindowFactory.CreateProcessWindow(showText,
                    ViewModelLocator.MainViewInstance,
                    pageContent, () =>
                    {
                        // Cancellation follows the same split as saving: for PDF it sets the local
                        // flag and cancels the convert service, otherwise it cancels OCR
                        // recognition. Failures are logged, not rethrown.
                        try
                        {
                            if (output == OutputFormatEnum.PDF)
                            {
                                _isCancelConvertToImagePDF = true;
                                //设置PDF取消标志  
                                IocContainer.Resolve<ICmConvertService>().CancelConvert();
                            }
                            else
                            {
                                IocContainer.Resolve<IOcrService>().CancelRecognize();
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogError(ex);

                        }
                    }, false);
                processWindow.Show();
                // The output file gets the "PDF_" prefix with serial naming in the current folder.
                // The folder item is added under a fresh GUID key, which the begin and end process
                // events reuse.
                string path = PathHelper.CreateFileFullPath(ViewModelLocator.GetInstance().FolderViewModel.FolderParameter.CurrentFolderPath,
                        "PDF_", NameFormatEnum.Number, output, "pdf", false);
                string key = Guid.NewGuid().ToString();

                EventAggregator<FolderAddItemEventArg>
                      .Instance
                      .Publish(null, new FolderAddItemEventArg(key) { IsImage = false, ModelType = 0, IsProcess = true, ItemPath = path });

                //开始记录耗时时间
                EventAggregator<FolderBeginItemProcessEventArg>
                    .Instance
                    .Publish(null, new FolderBeginItemProcessEventArg(key));


                // res is set inside the task and read only after the await completes.
                int res = 0;
                //PDF采用后台进程，其他采用OCR；  
                await Task.Factory.StartNew(() =>
                {
                    res = SaveMultiPagas(path, output);
                });

                // 0 closes the progress window and keeps the file. 26 deletes the file but does
                // not close the window here. Any other value, including −1 from an exception,
                // deletes the file and closes the window. The end-process event is published in
                // all three cases.
                switch (res)
                {
                    case 0:
                        processWindow.Close();

                        break;
                    case 26:
                        //取消OCR 保存操作  
                        FileHelper.DeleteFile(path);
                        break;
                    default:
                        FileHelper.DeleteFile(path);
                        processWindow.Close();
                        break;
                }
                //显示耗时统计  
                EventAggregator<FolderEndItemProcessEventArg>
                   .Instance
                   .Publish(null, new FolderEndItemProcessEventArg(key, true));
            }
            else
            {
                // Closing without saving discards the collected paths; the captured image files
                // themselves are not deleted here.
                _multiPageFiles.Clear();
            }
        }

        /// <summary>
        /// Ensures the MultiPages folder exists, then captures one page in the current crop mode.
        /// Exceptions are logged and swallowed, so a failed page adds nothing to the list.
        /// </summary>
        private void DetectMultiPage()
        {
            try
            {
                if (!Directory.Exists(_path))
                {
                    Directory.CreateDirectory(_path);
                }
                if (IsCheckAutoCrop)
                {

                    CaputreMultiCropPage();
                }
                else
                {
                    CaputreManualCropPage();
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }


        /// <summary>
        /// Auto-crop multi-page capture: one detect call can produce several pages, each
        /// post-processed with the current colour mode and collected for the later merge.
        /// </summary>
        private void CaputreMultiCropPage()
        {
            // The builder is seeded with a GUID-named target path. After the call it is treated as
            // the result, a semicolon-separated list of page files.
            StringBuilder result = new StringBuilder(2048);
            result.Append(Path.Combine(_path, $"{Guid.NewGuid()}.jpg"));
            VisualizerNavigationViewModelService.PlayAudio();
            this.VideoManager.CaptureToDesktopDetect(result,
           DeviceListOps.Instance.CurSelectedDevice.CurrentDevice);

            if (result.Length > 0)
            {
                var filePaths = result.ToString().Split(';');
                foreach (string pageFilePath in filePaths)
                {
                    string tempPath = pageFilePath;
                    // Each page is colour-processed in its own background task while its path is
                    // queued at once, so the list follows capture order, not task completion
                    // order.
                    Task.Factory.StartNew(() =>
                    {
                        var src = CmImageHelper.mcvLoadImage(tempPath);
                        var viewModel = ViewModelLocator.GetInstance();
                        var com = viewModel.CommonMainViewModel;
                        // The colour mode comes from the settings panel's CurrentColorMode, not
                        // from VisualizerParameter.ColorMode used by single captures.
                        var mode = com.VisualMainViewModel.SetViewModel.CurrentColorMode.ImageSettingMode;
                        if (src != IntPtr.Zero)
                        {
                            // The processed image overwrites the page file at the same path. Both
                            // native images are released, and a zero handle at either step leaves
                            // the file as captured.
                            var dest = ImageProcessHelper.ImageSet(src, mode);
                            CmImageHelper.mcvReleaseImage(src);

                            if (dest != IntPtr.Zero)
                            {
                                CmImageHelper.mcvSaveImage(tempPath, dest, -1, -1, 75, false);
                                CmImageHelper.mcvReleaseImage(dest);
                            }
                        }
                    });
                    _multiPageFiles.Add(tempPath);
                    EventAggregator<MultiCaptureAddItemEvent>
                   .Instance
                   .Publish(null, null);
                }

            }
        }

        /// <summary>
        /// Manual-crop multi-page capture: it builds a document-style ServiceModel like Capture's
        /// ManualDetect branch, captures to a GUID-named file and processes it in the background.
        /// </summary>
        private void CaputreManualCropPage()
        {
            ServiceModel serviceModel = IocContainer.Resolve<IServiceModelFactory>().CreateServiceModel(
               NavigationEnum.Visualizer,
               VisualizerParameter, ToolBarParameter, string.Empty);

            serviceModel.captureType = captureType;
            serviceModel.CroppingModel.Cropping = CroppingEnum.AutomaticDesktop;
            serviceModel.OutputInfo.OutputFormat = VisualizerParameter.DocOutputFormat.OutputFormatMode;
            serviceModel.OutputInfo.ImageSetting = VisualizerParameter.ColorMode.ImageSettingMode;
            serviceModel.OutputInfo.Prefix = VisualizerParameter.PrefixForDoc;
            serviceModel.OutputInfo.NameFormat = VisualizerParameter.NameFormatDoc.NameFormatMode;
            serviceModel.Language = VisualizerParameter.SelectLanguageOption.DisplayKey;
            serviceModel.IsManualCropping = true;
            // SrcPath is set before capturing because the device writes straight to it and the
            // same path is then queued for the merge.
            serviceModel.SrcPath = Path.Combine(_path, $"{Guid.NewGuid()}.jpg");
            VisualizerNavigationViewModelService.PlayAudio();
            bool b = this.VideoManager.CaptureM(serviceModel.SrcPath,
                DeviceListOps.Instance.CurSelectedDevice.CurrentDevice);

            // Only a successful device capture queues the page. Cropping and image processing then
            // run on a background task while the path is added at once.
            if (b)
            {
                Task.Factory.StartNew(() =>
                {
                    UpdateServiceModel(ref serviceModel);
                    IocContainer.Resolve<IServiceModelFactory>().SetCroppingRect(serviceModel);
                    serviceModel.Src = CmImageHelper.mcvLoadImage(serviceModel.SrcPath, 0L, 0L);
                    // The DPI values are read from the native image header copied out of Src, so
                    // the processed page keeps the capture resolution.
                    MImage simg = (MImage)Marshal.PtrToStructure(serviceModel.Src, typeof(MImage));
                    serviceModel.xDPI = simg.xDPI;
                    serviceModel.yDPI = simg.yDPI;
                    VisualizerNavigationViewModelService.ProcessImage(serviceModel);
                });
                _multiPageFiles.Add(serviceModel.SrcPath);
                EventAggregator<MultiCaptureAddItemEvent>
               .Instance
               .Publish(null, null);
            }
        }

        /// <summary>
        /// Builds the merged file from _multiPageFiles and returns a status code: the service's
        /// result, 0 when the PDF merge is cancelled before conversion, or −1 after any exception.
        /// </summary>
        private int SaveMultiPagas(string path, OutputFormatEnum output)
        {
            try
            {
                var res = 0;
                // Reset at the start of each save, so a cancel from an earlier export does not
                // stop this one.
                _isCancelConvertToImagePDF = false;//重新保存  
                var commonMainViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;


                if (output == OutputFormatEnum.PDF)
                {
                    var compress = ImageCompressionEnum.Standard;
                    //convert to image pdf 串行处理 意味着牺牲性能为代价  
                    _multiPageFiles.ForEach(item =>
                    {
                        // Pages are handled one at a time. Each one has its orientation detected
                        // in place (input and output are the same path) with the selected OCR
                        // language, and progress is reported after it. Once cancelled, the
                        // remaining pages are skipped.
                        if (!_isCancelConvertToImagePDF)
                        {
                            var language = commonMainViewModel.VisualMainViewModel.NavigationViewModel.NavigationParameter.SelectLanguageOption.DisplayKey;
                            IocContainer.Resolve<IOcrService>().DetectOrientation(item, item, language);
                            // IndexOf gives the page's 1-based position, which is passed as both
                            // arguments. For example, the third of four pages gives 75 percent.
                            var p = _multiPageFiles.IndexOf(item) + 1;
                            ConvertProgressCallBack(p, p);
                        }
                    });

                    // Conversion runs only if nothing cancelled during the orientation pass, and
                    // always uses Standard image compression.
                    if (!_isCancelConvertToImagePDF)
                        res = IocContainer.Resolve<ICmConvertService>().ConvertToPdf(_multiPageFiles, path, compress);


                }
                else
                {
                    //PDF Searchable  
                    var appendOcrInformation = true;
                    // Non-PDF formats go through OCR. PDF_Text produces a plain PDF without
                    // appended OCR information; every other format produces a searchable PDF with
                    // it.
                    var outType = OutTypeEnum.PDFSearchable;

                    if (output == OutputFormatEnum.PDF_Text)
                    {
                        outType = OutTypeEnum.PDF;
                        appendOcrInformation = false;
                    }

                    var compression = CmOcrService.Enum.CompressionEnum.Standard;
                    // The OCR service reports progress through _progressCallBack, which can update
                    // up to four parallel progress rows.
                    res = IocContainer.Resolve<IOcrService>().Recognize(_multiPageFiles, path,
                        compression, commonMainViewModel.VisualMainViewModel.NavigationViewModel.NavigationParameter.SelectLanguageOption.DisplayKey,
                        outType, true, appendOcrInformation, _progressCallBack);
                }
                // The list is cleared only when no exception occurred, so after a failure the
                // pages stay queued.
                _multiPageFiles.Clear();
                return res;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return -1;
            }
        }

        /// <summary>
        /// OCR progress handler. It reacts only to the processing state and maps worker threads 0
        /// to 3 onto the window's four rows, making rows 2 to 4 visible on first use. Other thread
        /// indexes are ignored, and it always returns true.
        /// </summary>
        private bool ProgressCallBack(int pos, int page, int state, int nThreadIndex)
        {
            if (state == (int)CmOcrService.Enum.OcrState.State_Process)
            {
                var dic = LanguageHelper.CurrentPackage;
                var processWindowViewModel = ViewModelLocator.GetInstance().ProcessWindowViewModel;

                switch (nThreadIndex)
                {
                    case 0:
                        processWindowViewModel.PageContent = page + dic["EXPORTTIPMIDDLEKEY"] + _multiPageFiles.Count;
                        processWindowViewModel.ProgressValue = pos;
                        break;
                    case 1:
                        processWindowViewModel.SecondVisible = Visibility.Visible;
                        processWindowViewModel.SecondPageContent = page + dic["EXPORTTIPMIDDLEKEY"] + _multiPageFiles.Count;
                        processWindowViewModel.SecondProgressValue = pos;
                        break;
                    case 2:
                        processWindowViewModel.ThreeVisible = Visibility.Visible;
                        processWindowViewModel.ThreePageContent = page + dic["EXPORTTIPMIDDLEKEY"] + _multiPageFiles.Count;
                        processWindowViewModel.ThreeProgressValue = pos;
                        break;
                    case 3:
                        processWindowViewModel.FourVisible = Visibility.Visible;
                        processWindowViewModel.FourPageContent = page + dic["EXPORTTIPMIDDLEKEY"] + _multiPageFiles.Count;
                        processWindowViewModel.FourProgressValue = pos;
                        break;
                    default:
                        break;
                }
            }
            return true;
        }


        /// <summary>
        /// Shows the page text against the collected page count and sets the progress as pageCount
        /// divided by that count times 100, so 3 of 4 gives 75.
        /// </summary>
        private void ConvertProgressCallBack(int page, int pageCount)
        {

            var dic = LanguageHelper.CurrentPackage;
            var processWindowViewModel = ViewModelLocator.GetInstance().ProcessWindowViewModel;
            processWindowViewModel.PageContent = page + dic["EXPORTTIPMIDDLEKEY"] + _multiPageFiles.Count;
            processWindowViewModel.ProgressValue = (pageCount / (double)_multiPageFiles.Count) * 100d;
        }

        /// <summary>
        /// Both delegates are assigned in InitializedCommand; the OCR one is passed to Recognize in
        /// SaveMultiPagas.
        /// </summary>
        private CmOcrService.OcrProcessCallBack.ProgressCallBack _progressCallBack;
        private CmConvertService.ConvertProcessCallBack.ProgressCallBack _convertProcessCallBack;
    }
}
