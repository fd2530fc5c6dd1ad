/*
 * Backs the visualizer settings window. It loads stored choices for photo, video, stop-motion and
 * document capture, interface and OCR language, save folder, microphone, aerial and Wi-Fi options,
 * and exposes them as bindable properties. Each user change is written straight into the shared
 * VisualizerParameter on the navigation view model, which is reached through ViewModelLocator.
 * InitializedAttribute builds the option lists and reads saved values, InitializedCommand wires
 * each command to a private handler, RegisterLanguageHandle refreshes every label, and Loaded
 * refreshes device, folder, aerial and codec-dependent state. Language loading and microphone
 * enumeration run on worker tasks and finish on the UI dispatcher, and Default resets every option
 * and pushes the whole set into the shared parameter in one pass.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.SubWindows;
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Helpers.Record;
using SoltaRix.Models;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.NavigationBar;
using SoltaRix.Models.SubWindows;
using SoltaRix.Models.Visualizer;
using SoltaRix.Models.VideoManager;
using SoltaRix.Services.HeaderBar;
using SoltaRix.ViewModels.NavigationBar;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Views.Visualizer;
using CmOcrService;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace SoltaRix.ViewModels.Visualizer
{
    /// <summary>
    /// Most properties in this class share one setter pattern: store the value, then raise
    /// PropertyChanged with the property name as a string literal. There is no equality check, so
    /// assigning the same value still notifies the view. IsLanguageEnabled is the only setter that
    /// returns early when the value is unchanged. Renaming a property means renaming its literal
    /// too, or bindings stop updating.
    /// </summary>
    public class VisualizerSetViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// InitAudios fills this with one entry per microphone name held by VRecordHelper. It stays
        /// empty until that enumeration finishes, and OpenMicroForRecordChecked tests for that
        /// state to show a waiting notice.
        /// </summary>
        private ObservableCollection<AudioDeviceModel> audioDeviceCollection = new ObservableCollection<AudioDeviceModel>();
        /// <summary>
        /// Starts as an empty model rather than null, so the refresh branch of InitAudios can read
        /// its Key before a real microphone has been chosen.
        /// </summary>
        private AudioDeviceModel currentAudioDevice = new AudioDeviceModel();
        /// <summary>
        /// Shared by video recording and stop motion: both CurVideoOutPutFormat and
        /// CurSMOutPutFormat pick their object from this one list, which InitailizedOutputFormat
        /// builds from the software model's video format collection.
        /// </summary>
        private ObservableCollection<OutputFormatOptionModel> outputFormatOptionModelsForVideo = new ObservableCollection<OutputFormatOptionModel>();
        /// <summary>
        /// The device table rows. LoadDeviceInfo clears and rebuilds them on each Loaded call, and
        /// AdvanceSetting indexes them with DeviceIndex.
        /// </summary>
        private ObservableCollection<SetDeviceModel> devices = new ObservableCollection<SetDeviceModel>();
        private ObservableCollection<LanguageItemModel> languageCollection = new ObservableCollection<LanguageItemModel>();
        private ObservableCollection<RecordRateModel> recordRateModels = new ObservableCollection<RecordRateModel>();
        private Visibility isShowAutoWiFiVisibility = Visibility.Visible;
        private string prefixForVideo = string.Empty;
        private string prefix = string.Empty;
        /// <summary>
        /// This and the video name format start as placeholder instances. InitVideoNameSetting
        /// replaces them with options looked up in NameFormatOptionModels, and Default resets them
        /// to the first option.
        /// </summary>
        private NameFormatOptionModel nameFormatForSM = new NameFormatOptionModel();
        private NameFormatOptionModel nameFormatForVideo = new NameFormatOptionModel();
        private ObservableCollection<NameFormatOptionModel> nameFormatOptionModels = new ObservableCollection<NameFormatOptionModel>();
        private ImageSettingOptionModel selectedImageSettingOptionModel = new ImageSettingOptionModel();
        /// <summary>
        /// The photo name format. InitPhtoNameSetting replaces this placeholder with the option
        /// saved under "Visualizer_Names".
        /// </summary>
        private NameFormatOptionModel nameFormat = new NameFormatOptionModel();
        private ObservableCollection<OutputFormatOptionModel> outputFormatOptionModel = new ObservableCollection<OutputFormatOptionModel>();
        private OutputFormatOptionModel outputFormat = new OutputFormatOptionModel();
        /// <summary>
        /// Backs IsOpenArial. It starts true, but InitializedAttribute overwrites it with the saved
        /// aerial flag.
        /// </summary>
        private bool isOpenAerial = true;
        /// <summary>
        /// Starts true while isCaptureWithAnnotation starts false. The two capture commands and
        /// Default always set the pair to opposite values, so each choice can bind to its own flag.
        /// </summary>
        private bool isCaptureWithoutAnnotation = true;
        private Visibility deviceIdVisible = Visibility.Visible;
        private Visibility deviceNameVisible = Visibility.Visible;

        #endregion

        /// <summary>
        /// Zero-based position in the OCR language list. The matching LanguagesDictionary key is
        /// always this value plus one, which is how OcrLanguageChanged and Default look up the
        /// display text.
        /// </summary>
        private int languageSelectIndex = 0;

        #region Command

        /// <summary>
        /// All commands are assigned in InitializedCommand. Most take an EventCommandParameter
        /// carrying the view event; the folder, default, close, advanced-setting, aerial and
        /// crop-mode commands take a plain object instead.
        /// </summary>
        public ICommand OpenAutoWiFiCommand { get; set; }
        public ICommand CloseAutoWiFiCommand { get; set; }
        public ICommand FolderBroswerCommand { get; set; }
        public ICommand DefaultCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand SwitchLanguageCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand VideoOutPutFormatChangedCommand { get; set; }
        public ICommand SMOutPutFormatChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the RecordCompressionChangedCommand. 录制压缩方式更改命令
        /// </summary>
        public ICommand RecordCompressionChangedCommand { get; set; }
        public ICommand AudioChangedCommand { get; set; }
        public ICommand OpenMicroForRecordCheckedCommand { get; set; }
        public ICommand OpenMicroForRecordUnCheckedCommand { get; set; }
        public ICommand PrefixTextChangedCommand { get; set; }

        public ICommand VdieoNameFormatChangedCommand { get; set; }
        public ICommand OutPutFormatChangedCommand { get; set; }
        public ICommand PhtoPrefixTextChangedCommand { get; set; }

        public ICommand DocPrefixTextChangedCommand { get; set; }
        public ICommand NameFormatChangedCommand { get; set; }
        public ICommand AdvanceSettingCommand { get; set; }
        public ICommand OpenAerialCommand { get; set; }
        public ICommand SMCompressionChangedCommand { get; set; }
        public ICommand SMNameFormatChangedCommand { get; set; }
        public ICommand SMPrefixTextChangedCommand { get; set; }
        /// <summary>
        /// Gets or sets the CaptureWithoutAnnotationCommand. 不带批注拍摄命令
        /// </summary>
        public ICommand CaptureWithoutAnnotationCommand { get; set; }
        /// <summary>
        /// Gets or sets the CaptureWithAnnotaionCommand.带批注拍摄命令
        /// </summary>
        public ICommand CaptureWithAnnotaionCommand { get; set; }

        /// <summary>
        /// Gets or sets the DocumentOutputFormatChanged. 文件输出格式改变
        /// </summary>
        public ICommand DocumentOutputFormatChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the ColorModeChangedCommand. 颜色模式改变
        /// </summary>
        public ICommand ColorModeChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the DocCompressionChangedCommand. 文档压缩方式改变
        /// </summary>
        public ICommand DocCompressionChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the PDFDocCompressionChangedCommand. PDF文档压缩方式改变
        /// </summary>
        public ICommand PDFDocCompressionChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the PDFSearchDocCompressionChangedCommand. PDF Search文档压缩方式改变
        /// </summary>
        public ICommand PDFSearchDocCompressionChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the DocNameFormatChangedCommand. 文档命名方式改变
        /// </summary>
        public ICommand DocNameFormatChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the OcrLanguageChangedCommand. ocr语言改变
        /// </summary>
        public ICommand OcrLanguageChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the SwitchDesktopCropModeCommand. 切换文档采集裁剪框模式
        /// </summary>
        public ICommand SwitchDesktopCropModeCommand { get; set; }

        #endregion

        #region Property

        private Visibility recordSettingVisibility;
        public Visibility RecordSettingVisibility
        {
            get { return recordSettingVisibility; }
            set
            {
                recordSettingVisibility = value;
                RaisePropertyChanged("RecordSettingVisibility");
            }
        }

        private Visibility showHandWritingVisibility;
        public Visibility ShowHandWritingVisibility
        {
            get
            {
                return showHandWritingVisibility;
            }
            set
            {
                showHandWritingVisibility = value;
                RaisePropertyChanged("ShowHandWritingVisibility");
            }
        }

        private Visibility showCaptureModeVisibility;
        public Visibility ShowCaptureModeVisibility
        {
            get
            {
                return showCaptureModeVisibility;
            }
            set
            {
                showCaptureModeVisibility = value;
                RaisePropertyChanged("ShowCaptureModeVisibility");
            }
        }

        /// <summary>
        /// LoadDeviceInfo sets this. It is Visible only when at least one device is listed and the
        /// app's device state is AP or STA; otherwise it is Collapsed.
        /// </summary>
        private Visibility advanceSettingVisible;
        public Visibility AdvanceSettingVisible
        {
            get { return advanceSettingVisible; }
            set
            {
                advanceSettingVisible = value;
                RaisePropertyChanged("AdvanceSettingVisible");
            }
        }

        /// <summary>
        /// Index into Devices used by AdvanceSetting. It must lie between 0 and Devices.Count - 1
        /// when that command runs, because the list is indexed directly.
        /// </summary>
        private int deviceIndex;
        public int DeviceIndex
        {
            get { return deviceIndex; }
            set
            {
                deviceIndex = value;
                RaisePropertyChanged("DeviceIndex");
            }
        }
        public ObservableCollection<AudioDeviceModel> AudioDeviceCollection { get => audioDeviceCollection; set { audioDeviceCollection = value; RaisePropertyChanged("AudioDeviceCollection"); } }
        /// <summary>
        /// AudioChanged hands this same AudioDeviceModel instance to VideoManagerViewModel, so both
        /// view models refer to one object after a change.
        /// </summary>
        public AudioDeviceModel CurrentAudioDevice { get => currentAudioDevice; set { currentAudioDevice = value; RaisePropertyChanged("CurrentAudioDevice"); } }
        public ObservableCollection<OutputFormatOptionModel> OutputFormatOptionModelsForVideo { get => outputFormatOptionModelsForVideo; set { outputFormatOptionModelsForVideo = value; RaisePropertyChanged("OutputFormatOptionModelsForVideo"); } }

        /// <summary>
        /// Chosen from OutputFormatOptionModelsForVideo. VideoOutPutFormatChanged and Default copy
        /// it into VisualizerParameter.OutputFormatForVideo.
        /// </summary>
        private OutputFormatOptionModel curVideoOutPutFormat;
        public OutputFormatOptionModel CurVideoOutPutFormat
        {
            get { return curVideoOutPutFormat; }
            set
            {
                curVideoOutPutFormat = value;
                RaisePropertyChanged("CurVideoOutPutFormat");
            }
        }

        public ObservableCollection<SetDeviceModel> Devices
        {
            get { return devices; }
            set
            {
                devices = value;
                RaisePropertyChanged("Devices");
            }
        }

        /// <summary>
        /// The About section's device detail. LoadDeviceInfo builds it as a new object from the
        /// device whose key is 0, or else from the first listed device. It is never one of the
        /// Devices rows.
        /// </summary>
        private SetDeviceModel curRunDevice;
        public SetDeviceModel CurRunDevice
        {
            get { return curRunDevice; }
            set
            {
                curRunDevice = value;
                RaisePropertyChanged("CurRunDevice");
            }
        }

        public ObservableCollection<LanguageItemModel> LanguageCollection { get => languageCollection; set { languageCollection = value; RaisePropertyChanged("LanguageCollection"); } }
        public ObservableCollection<RecordRateModel> RecordRateModels { get => recordRateModels; set { recordRateModels = value; RaisePropertyChanged("RecordRateModels"); } }

        /// <summary>
        /// Video recording compression, taken from the three entries in CompressionOptionModels. It
        /// is null when the saved value matches none of them.
        /// </summary>
        private CompressionOptionModel curRecordCompresstionModel;
        public CompressionOptionModel CurRecordCompresstionModel
        {
            get { return curRecordCompresstionModel; }
            set
            {
                curRecordCompresstionModel = value;
                RaisePropertyChanged("CurRecordCompresstionModel");
            }
        }

        /// <summary>
        /// Position of the interface language in LanguageCollection. SwitchLanguage reads the
        /// language key at this index, so the index must already hold the new selection when that
        /// handler runs.
        /// </summary>
        private int languageIndex;
        public int LanguageIndex
        {
            get { return languageIndex; }
            set
            {
                languageIndex = value;
                RaisePropertyChanged("LanguageIndex");
            }
        }

        /// <summary>
        /// Stays false until LoadLanguage has built LanguageCollection on the dispatcher and set
        /// the index. After that it is set true.
        /// </summary>
        private bool isLanguageEnabled;
        public bool IsLanguageEnabled
        {
            get { return isLanguageEnabled; }
            set
            {
                if (isLanguageEnabled == value) return;
                isLanguageEnabled = value;
                RaisePropertyChanged("IsLanguageEnabled");
            }
        }

        /// <summary>
        /// Mirrors FolderParameter.CurrentFolderPath on the navigation view model. LoadFolderPath
        /// reads it from there, and SetFolder writes both places.
        /// </summary>
        private string folderPath;
        public string FolderPath
        {
            get
            {
                return folderPath;
            }
            set
            {
                folderPath = value;
                RaisePropertyChanged("FolderPath");
            }
        }

        private string autoWiFiText;
        public string AutoWiFiText
        {
            get
            {
                return autoWiFiText;
            }
            set
            {
                autoWiFiText = value;
                RaisePropertyChanged("AutoWiFiText");
            }
        }

        /// <summary>
        /// InitializedAttribute loads this from saved settings. The open and close Wi-Fi commands
        /// write a literal true or false into VisualizerParameter and do not read or change this
        /// property.
        /// </summary>
        private bool isOpenAutoWiFi;
        public bool IsOpenAutoWiFi
        {
            get
            {
                return isOpenAutoWiFi;
            }
            set
            {
                isOpenAutoWiFi = value;
                RaisePropertyChanged("IsOpenAutoWiFi");
            }
        }

        public Visibility IsShowAutoWiFiVisibility { get => isShowAutoWiFiVisibility; set { isShowAutoWiFiVisibility = value; RaisePropertyChanged("IsShowAutoWiFiVisibility"); } }

        private BitmapImage logoImage;
        public BitmapImage LogoImage
        {
            get
            {
                return logoImage;
            }
            set
            {
                logoImage = value;
                RaisePropertyChanged("LogoImage");
            }
        }

        private BitmapImage subLogoImage;
        public BitmapImage SubLogoImage
        {
            get
            {
                return subLogoImage;
            }
            set
            {
                subLogoImage = value;
                RaisePropertyChanged("SubLogoImage");
            }
        }

        /// <summary>
        /// True only when the software model names a second sub-logo. In that case SubLogoImage is
        /// also loaded.
        /// </summary>
        private bool subLogoVisible;
        public bool SubLogoVisible
        {
            get
            {
                return subLogoVisible;
            }
            set
            {
                subLogoVisible = value;
                RaisePropertyChanged("SubLogoVisible");
            }
        }

        /// <summary>
        /// InitAudios sets this from VisualizerParameter.IsEnableMic. Both microphone check
        /// handlers copy it back into that field.
        /// </summary>
        private bool isOpenMicroForRecord;
        public bool IsOpenMicroForRecord
        {
            get
            {
                return isOpenMicroForRecord;
            }
            set
            {
                isOpenMicroForRecord = value;
                RaisePropertyChanged("IsOpenMicroForRecord");
            }
        }

        private string prefixForSM = string.Empty;
        public string PrefixForSM
        {
            get { return prefixForSM; }
            set { prefixForSM = value; RaisePropertyChanged("PrefixForSM"); }
        }

        public string PrefixForVideo { get => prefixForVideo; set { prefixForVideo = value; RaisePropertyChanged("PrefixForVideo"); } }
        public string Prefix { get => prefix; set { prefix = value; RaisePropertyChanged("Prefix"); } }
        /// <summary>
        /// LoadUI shows the microphone box only when the app's device state is USB, and collapses
        /// it for every other state.
        /// </summary>
        private Visibility microBoxVisible;
        public Visibility MicroBoxVisible
        {
            get
            {
                return microBoxVisible;
            }
            set
            {
                microBoxVisible = value;
                RaisePropertyChanged("MicroBoxVisible");
            }
        }

        public NameFormatOptionModel NameFormatForSM { get => nameFormatForSM; set { nameFormatForSM = value; RaisePropertyChanged("NameFormatForSM"); } }
        public NameFormatOptionModel NameFormatForVideo { get => nameFormatForVideo; set { nameFormatForVideo = value; RaisePropertyChanged("NameFormatForVideo"); } }

        public ObservableCollection<NameFormatOptionModel> NameFormatOptionModels { get => nameFormatOptionModels; set { nameFormatOptionModels = value; RaisePropertyChanged("NameFormatOptionModels"); } }

        /// <summary>
        /// The five colour modes built by InitImageSetting. CurrentColorMode is picked from this
        /// list, and Default needs it to contain ColorEnhance.
        /// </summary>
        private ObservableCollection<ImageSettingOptionModel> imageSettingOptionModels;
        public ObservableCollection<ImageSettingOptionModel> ImageSettingOptionModels
        {
            get
            {
                return imageSettingOptionModels;
            }
            set
            {
                imageSettingOptionModels = value;
                RaisePropertyChanged("ImageSettingOptionModels");
            }
        }
        public ImageSettingOptionModel SelectedImageSettingOptionModel
        {
            get
            {
                return selectedImageSettingOptionModel;
            }
            set
            {
                selectedImageSettingOptionModel = value;
                RaisePropertyChanged("SelectedImageSettingOptionModel");
            }
        }

        private string imageSettingText;
        public string ImageSettingText
        {
            get
            {
                return imageSettingText;
            }
            set
            {
                imageSettingText = value;
                RaisePropertyChanged("ImageSettingText");
            }
        }

        private string captureModeText;
        public string CaptureModeText
        {
            get
            {
                return captureModeText;
            }
            set
            {
                captureModeText = value;
                RaisePropertyChanged("CaptureModeText");
            }
        }

        public NameFormatOptionModel NameFormat { get => nameFormat; set { nameFormat = value; RaisePropertyChanged("NameFormat"); } }
        public ObservableCollection<OutputFormatOptionModel> OutputFormatOptionModels { get => outputFormatOptionModel; set { outputFormatOptionModel = value; RaisePropertyChanged("OutputFormatOptionModels"); } }
        public OutputFormatOptionModel OutputFormat { get => outputFormat; set { outputFormat = value; RaisePropertyChanged("OutputFormat"); } }

        /// <summary>
        /// The Standard, Low and High options. Video recording, stop motion, document capture and
        /// PDF image output all share these same objects; PDF searchable output uses its own list.
        /// </summary>
        private ObservableCollection<CompressionOptionModel> compressionOptionModels;
        public ObservableCollection<CompressionOptionModel> CompressionOptionModels
        {
            get { return compressionOptionModels; }
            set
            {
                compressionOptionModels = value;
                RaisePropertyChanged("CompressionOptionModels");
            }
        }

        /// <summary>
        /// Stop-motion compression, taken from CompressionOptionModels. SMCompressionChanged and
        /// Default push it into the shared parameter.
        /// </summary>
        private CompressionOptionModel curSMCompression;
        public CompressionOptionModel CurSMCompression
        {
            get { return curSMCompression; }
            set
            {
                curSMCompression = value;
                RaisePropertyChanged("CurSMCompression");
            }
        }

        private string generalText;
        public string GeneralText { get => generalText; set { generalText = value; RaisePropertyChanged("GeneralText"); } }

        private string snapshotText;
        public string SnapshotText { get => snapshotText; set { snapshotText = value; RaisePropertyChanged("SnapshotText"); } }

        private string recordingText;
        public string RecordingText { get => recordingText; set { recordingText = value; RaisePropertyChanged("RecordingText"); } }

        private string aboutText;
        public string AboutText { get => aboutText; set { aboutText = value; RaisePropertyChanged("AboutText"); } }


        private string deviceNameText;
        public string DeviceNameText { get => deviceNameText; set { deviceNameText = value; RaisePropertyChanged("DeviceNameText"); } }

        private string deviceIdText;
        public string DeviceIdText { get => deviceIdText; set { deviceIdText = value; RaisePropertyChanged("DeviceIdText"); } }

        private string snText;
        public string SNText { get => snText; set { snText = value; RaisePropertyChanged("SNText"); } }

        private string resolutionText;
        public string ResolutionText { get => resolutionText; set { resolutionText = value; RaisePropertyChanged("ResolutionText"); } }

        private string firmwareVersionText;
        public string FirmwareVersionText { get => firmwareVersionText; set { firmwareVersionText = value; RaisePropertyChanged("FirmwareVersionText"); } }

        private string outputformatText;
        public string OutPutFormatText { get => outputformatText; set { outputformatText = value; RaisePropertyChanged("OutPutFormatText"); } }

        private string videoQualityText;
        public string VideoQualityText { get => videoQualityText; set { videoQualityText = value; RaisePropertyChanged("VideoQualityText"); } }

        private string enableMicrophoneText;
        public string EnableMicrophoneText { get => enableMicrophoneText; set { enableMicrophoneText = value; RaisePropertyChanged("EnableMicrophoneText"); } }

        private string fileNameSettingsText;
        public string FileNameSettingsText { get => fileNameSettingsText; set { fileNameSettingsText = value; RaisePropertyChanged("FileNameSettingsText"); } }

        private string prefixText;
        public string PrefixText { get => prefixText; set { prefixText = value; RaisePropertyChanged("PrefixText"); } }

        private string snapshotTimerText;
        public string SnapshotTimerText { get => snapshotTimerText; set { snapshotTimerText = value; RaisePropertyChanged("SnapshotTimerText"); } }

        private string repeatSnapshotAutomatically;
        public string RepeatSnapshotAutomatically { get => repeatSnapshotAutomatically; set { repeatSnapshotAutomatically = value; RaisePropertyChanged("RepeatSnapshotAutomatically"); } }

        private string defaultText;
        public string DefaultText { get => defaultText; set { defaultText = value; RaisePropertyChanged("DefaultText"); } }

        private string closeText;
        public string CloseText { get => closeText; set { closeText = value; RaisePropertyChanged("CloseText"); } }

        private string fileSavingLocationText;
        public string FileSavingLocationText { get => fileSavingLocationText; set { fileSavingLocationText = value; RaisePropertyChanged("FileSavingLocationText"); } }

        private string broswerText;
        public string BroswerText { get => broswerText; set { broswerText = value; RaisePropertyChanged("BroswerText"); } }

        private string languageText;
        public string LanguageText { get => languageText; set { languageText = value; RaisePropertyChanged("LanguageText"); } }

        private string nameByText;
        public string NameByText { get => nameByText; set { nameByText = value; RaisePropertyChanged("NameByText"); } }

        private string cameraSettingText;
        public string CameraSettingText { get => cameraSettingText; set { cameraSettingText = value; RaisePropertyChanged("CameraSettingText"); } }

        private string noText;
        public string NoText { get => noText; set { noText = value; RaisePropertyChanged("NoText"); } }

        private string connectTypeText;
        public string ConnectTypeText { get => connectTypeText; set { connectTypeText = value; RaisePropertyChanged("ConnectTypeText"); } }

        private string macAddressText;
        public string MacAddressText { get => macAddressText; set { macAddressText = value; RaisePropertyChanged("MacAddressText"); } }

        private string statusText;
        public string StatusText { get => statusText; set { statusText = value; RaisePropertyChanged("StatusText"); } }


        private string documentText;
        public string DocumentText
        {
            get
            {
                return documentText;
            }
            set
            {
                documentText = value;
                RaisePropertyChanged("DocumentText");
            }
        }

        private string softWareVersion;
        public string SoftWareVersion { get => softWareVersion; set { softWareVersion = value; RaisePropertyChanged("SoftWareVersion"); } }

        private string copyrightTxt;
        /// <summary>
        /// Gets or sets the CopyrightTxt.版权声明
        /// </summary>
        public string CopyrightTxt { get => copyrightTxt; set { copyrightTxt = value; RaisePropertyChanged("CopyrightTxt"); } }
        private string softWareName;
        public string SoftWareName { get => softWareName; set { softWareName = value; RaisePropertyChanged("SoftWareName"); } }

        /// <summary>
        /// Driven only by the software model's IsShowSN flag: 1 shows the serial number row, and
        /// any other value hides it.
        /// </summary>
        private Visibility snVisible;
        public Visibility SNVisible { get => snVisible; set { snVisible = value; RaisePropertyChanged("SNVisible"); } }

        /// <summary>
        /// Backed by isOpenAerial. OpenAerial copies it inverted into AerialModel.IsDisableAerial
        /// and unchanged into VisualizerParameter.IsEnableAerial.
        /// </summary>
        public bool IsOpenArial { get => isOpenAerial; set { isOpenAerial = value; RaisePropertyChanged("IsOpenArial"); } }

        /// <summary>
        /// InitializedAttribute first sets this from the software model's IsDisableAerial.
        /// InitAerial then recomputes it from the device state on every Loaded call.
        /// </summary>
        private Visibility aerialSetVisible;
        public Visibility AerialSetVisible { get => aerialSetVisible; set { aerialSetVisible = value; RaisePropertyChanged("AerialSetVisible"); } }

        private string nameFormatText;
        public string NameFormatText { get => nameFormatText; set { nameFormatText = value; RaisePropertyChanged("NameFormatText"); } }

        private string aerialEnableText;
        public string AerialEnableText { get => aerialEnableText; set { aerialEnableText = value; RaisePropertyChanged("AerialEnableText"); } }

        /// <summary>
        /// Stop-motion output format. It is chosen from the same video format list as
        /// CurVideoOutPutFormat but is stored separately in
        /// VisualizerParameter.StopMotionOutputFormat.
        /// </summary>
        private OutputFormatOptionModel curSMOutPutFormat;
        public OutputFormatOptionModel CurSMOutPutFormat
        {
            get { return curSMOutPutFormat; }
            set
            {
                curSMOutPutFormat = value;
                RaisePropertyChanged("CurSMOutPutFormat");
            }
        }

        private string stopMotionText;
        public string StopMotionText { get => stopMotionText; set { stopMotionText = value; RaisePropertyChanged("StopMotionText"); } }

        private Visibility stopMotionSetVisible;
        public Visibility StopMotionSetVisible { get => stopMotionSetVisible; set { stopMotionSetVisible = value; RaisePropertyChanged("StopMotionSetVisible"); } }

        /// <summary>
        /// LoadUI sets this true when no usable device is selected or the selected one streams
        /// H264, compared case-insensitively after upper-casing.
        /// </summary>
        private bool videoQualityDisable;
        /// <summary>
        /// Gets or sets the VideoQualityDisable.视频质量不可用
        /// </summary>
        public bool VideoQualityDisable { get => videoQualityDisable; set { videoQualityDisable = value; RaisePropertyChanged("VideoQualityDisable"); } }

        /// <summary>
        /// InitializedAttribute reads this from saved settings. The capture commands keep it
        /// opposite to IsCaptureWithoutAnnotation, and only this flag is stored in the shared
        /// parameter.
        /// </summary>
        private bool isCaptureWithAnnotation;
        /// <summary>
        /// Gets or sets the IsCaptureWithAnnotation. 带批注采集
        /// </summary>
        public bool IsCaptureWithAnnotation { get => isCaptureWithAnnotation; set { isCaptureWithAnnotation = value; RaisePropertyChanged("IsCaptureWithAnnotation"); } }

        /// <summary>
        /// Gets or sets the IsCaptureWithoutAnnotation. 不带批注拍摄
        /// </summary>
        public bool IsCaptureWithoutAnnotation { get => isCaptureWithoutAnnotation; set { isCaptureWithoutAnnotation = value; RaisePropertyChanged("IsCaptureWithoutAnnotation"); } }

        private string captureWithoutAnnotationText;
        /// <summary>
        /// Gets or sets the CaptureWithoutAnnotationText. 不带批注拍摄文本
        /// </summary>
        public string CaptureWithoutAnnotationText { get => captureWithoutAnnotationText; set { captureWithoutAnnotationText = value; RaisePropertyChanged("CaptureWithoutAnnotationText"); } }

        private string captureWithAnnotationText;
        /// <summary>
        /// Gets or sets the CaptureWithAnnotationText.带批注拍摄文本
        /// </summary>
        public string CaptureWithAnnotationText { get => captureWithAnnotationText; set { captureWithAnnotationText = value; RaisePropertyChanged("CaptureWithAnnotationText"); } }

        /// <summary>
        /// Gets or sets the DeviceIdVisible.型号显示
        /// </summary>
        public Visibility DeviceIdVisible { get => deviceIdVisible; set { deviceIdVisible = value; RaisePropertyChanged("DeviceIdVisible"); } }

        /// <summary>
        /// Gets or sets the DeviceNameVisible. 系统显示
        /// </summary>
        public Visibility DeviceNameVisible { get => deviceNameVisible; set { deviceNameVisible = value; RaisePropertyChanged("DeviceNameVisible"); } }

        private string multiCropText;
        /// <summary>
        /// Gets or sets the MultiCropText. 多重采集文本
        /// </summary>
        public string MultiCropText
        {
            get
            {
                return multiCropText;
            }
            set
            {
                multiCropText = value;
                RaisePropertyChanged("MultiCropText");
            }
        }

        private string colorModeText;
        /// <summary>
        /// Gets or sets the ColorModeText. 颜色模式文本
        /// </summary>
        public string ColorModeText
        {
            get
            {
                return colorModeText;
            }
            set
            {
                colorModeText = value;
                RaisePropertyChanged("ColorModeText");
            }
        }

        private string qualityText;
        /// <summary>
        /// Gets or sets the QualityText. 压缩文本
        /// </summary>
        public string QualityText
        {
            get
            {
                return qualityText;
            }
            set
            {
                qualityText = value;
                RaisePropertyChanged("QualityText");
            }
        }

        private string ocrLanguageText;
        /// <summary>
        /// Gets or sets the OcrLanguageText. Ocr语言文本
        /// </summary>
        public string OcrLanguageText
        {
            get
            {
                return ocrLanguageText;
            }
            set
            {
                ocrLanguageText = value;
                RaisePropertyChanged("OcrLanguageText");
            }
        }

        private string pdfText;
        /// <summary>
        /// Gets or sets the PDFText. PDF文本
        /// </summary>
        public string PDFText
        {
            get
            {
                return pdfText;
            }
            set
            {
                pdfText = value;
                RaisePropertyChanged("PDFText");
            }
        }

        private string pdfSearchText;
        /// <summary>
        /// Gets or sets the PDFSearchText. PDFSearch 文本
        /// </summary>
        public string PDFSearchText
        {
            get
            {
                return pdfSearchText;
            }
            set
            {
                pdfSearchText = value;
                RaisePropertyChanged("PDFSearchText");
            }
        }

        /// <summary>
        /// OCR languages from IOcrService, keyed by integer. InitializedAttribute removes key 0
        /// after matching the saved choice, and a zero-based LanguageSelectIndex n always refers to
        /// key n + 1.
        /// </summary>
        private Dictionary<int, string> languagesDictionary;
        /// <summary>
        /// Gets or sets the LanguagesDictionary.支持语言的集合
        /// </summary>
        public Dictionary<int, string> LanguagesDictionary
        {
            get
            {
                return languagesDictionary;
            }
            set
            {
                languagesDictionary = value;
                RaisePropertyChanged("LanguagesDictionary");
            }
        }

        /// <summary>
        /// Gets or sets the LanguageSelectIndex. 语言选中项索引
        /// </summary>
        public int LanguageSelectIndex
        {
            get
            {
                return languageSelectIndex;
            }
            set
            {
                languageSelectIndex = value;
                RaisePropertyChanged("LanguageSelectIndex");
            }
        }

        private string prefixForDoc = string.Empty;
        public string PrefixForDoc
        {
            get { return prefixForDoc; }
            set { prefixForDoc = value; RaisePropertyChanged("PrefixForDoc"); }
        }

        /// <summary>
        /// Document name format. Unlike the other name formats it has no initializer, so it stays
        /// null until InitDocumentNameSetting runs.
        /// </summary>
        private NameFormatOptionModel nameFormatForDocument;
        public NameFormatOptionModel NameFormatForDocument { get => nameFormatForDocument; set { nameFormatForDocument = value; RaisePropertyChanged("NameFormatForDocument"); } }

        private CompressionOptionModel curDocCompression;
        public CompressionOptionModel CurDocCompression
        {
            get { return curDocCompression; }
            set
            {
                curDocCompression = value;
                RaisePropertyChanged("CurDocCompression");
            }
        }

        /// <summary>
        /// PDF searchable compression, picked from CompressionForPDFSearchOptionModels. Its object
        /// therefore never equals any instance in CompressionOptionModels.
        /// </summary>
        private CompressionOptionModel curPDFSearchDocCompression;
        public CompressionOptionModel CurPDFSearchDocCompression
        {
            get { return curPDFSearchDocCompression; }
            set
            {
                curPDFSearchDocCompression = value;
                RaisePropertyChanged("CurPDFSearchDocCompression");
            }
        }

        private CompressionOptionModel curPDFDocCompression;
        public CompressionOptionModel CurPDFDocCompression
        {
            get { return curPDFDocCompression; }
            set
            {
                curPDFDocCompression = value;
                RaisePropertyChanged("CurPDFDocCompression");
            }
        }

        private ObservableCollection<CompressionOptionModel> compressionForPDFSearchOptionModels;
        public ObservableCollection<CompressionOptionModel> CompressionForPDFSearchOptionModels
        {
            get { return compressionForPDFSearchOptionModels; }
            set { compressionForPDFSearchOptionModels = value; RaisePropertyChanged("CompressionForPDFSearchOptionModels"); }
        }

        private ObservableCollection<OutputFormatOptionModel> outputFormatOptionModelsForDoc;
        public ObservableCollection<OutputFormatOptionModel> OutputFormatOptionModelsForDoc
        {
            get
            {
                return outputFormatOptionModelsForDoc;
            }
            set
            {
                outputFormatOptionModelsForDoc = value;
                RaisePropertyChanged("OutputFormatOptionModelsForDoc");
            }
        }

        /// <summary>
        /// Document output format, picked from OutputFormatOptionModelsForDoc. Default resets it to
        /// PDF and DocumentOutputFormatChanged pushes it into VisualizerParameter.DocOutputFormat.
        /// </summary>
        private OutputFormatOptionModel currentOutputFormatForDoc;
        /// <summary>
        /// Gets or sets the CurrentOutputFormatForDoc.当前文档格式
        /// </summary>
        public OutputFormatOptionModel CurrentOutputFormatForDoc
        {
            get
            {
                return currentOutputFormatForDoc;
            }
            set
            {
                currentOutputFormatForDoc = value;
                RaisePropertyChanged("CurrentOutputFormatForDoc");
            }
        }

        private ImageSettingOptionModel currentColorMode;
        /// <summary>
        /// Gets or sets the CurrentColorMode.当前颜色模式
        /// </summary>
        public ImageSettingOptionModel CurrentColorMode
        {
            get
            {
                return currentColorMode;
            }
            set
            {
                currentColorMode = value;
                RaisePropertyChanged("CurrentColorMode");
            }
        }

        private bool isShowDocumentMode;
        /// <summary>
        /// Gets or sets the IsShowDocumentMode. 是否显示文档模式
        /// </summary>
        public bool IsShowDocumentMode
        {
            get
            {
                return isShowDocumentMode;
            }
            set
            {
                isShowDocumentMode = value;
                RaisePropertyChanged("IsShowDocumentMode");
            }
        }

        /// <summary>
        /// Multi-crop choice for document capture, read from saved settings. SwitchDesktopCropMode
        /// pushes it to VisualizerParameter.IsMultiMode and announces it with a
        /// SwitchCropTypeEvent.
        /// </summary>
        private bool isCheckedMulti;
        /// <summary>
        /// Gets or sets the IsCheckedMulit. 是否选中了多重采集
        /// </summary>
        public bool IsCheckedMulit
        {
            get
            {
                return isCheckedMulti;
            }
            set
            {
                isCheckedMulti = value;
                RaisePropertyChanged("IsCheckedMulit");
            }
        }

        private bool isShowPDFCompression;
        public bool IsShowPDFCompression { get => isShowPDFCompression; set { isShowPDFCompression = value; RaisePropertyChanged("IsShowPDFCompression"); } }

        #endregion
        /// <summary>
        /// Builds the initial state in a fixed order. Language loading starts first, then the
        /// output format and compression lists, then name formats, colour modes and OCR languages,
        /// then saved flags and branding. Several later lookups depend on lists built by earlier
        /// calls.
        /// </summary>
        protected override void InitializedAttribute()
        {
            // LoadLanguage returns at once and fills LanguageCollection later on the dispatcher,
            // so nothing after this line can rely on that collection being ready.
            this.LoadLanguage();
            // Builds the photo, video, stop-motion and document format lists and picks each saved
            // choice. Default and the format handlers need these lists to exist.
            this.InitailizedOutputFormat();
            this.InitCompression();

            //NameFormat
            this.InitPhtoNameSetting();
            // Must follow InitPhtoNameSetting, which adds the Number and DateTime options that the
            // video, stop-motion and document name lookups search. If CommonMainViewModel is null,
            // that method returns before adding them, and these lookups search an empty list.
            this.InitVideoNameSetting();
            // Builds the colour modes and resolves their display names from the language package
            // that is current at this point.
            this.InitImageSetting();
            this.InitDocumentNameSetting();

            IsShowPDFCompression = true;

            // OCR语言
            Dictionary<int, string> pDictionary_language = MToolKit.MVVM.Framework.IocContainer.Resolve<IOcrService>().GetSupportLanguage();
            // The returned dictionary is stored as is, so the Remove below changes this same
            // instance.
            LanguagesDictionary = pDictionary_language;
            // The OCR language is saved by its display value, not its key. The loop therefore
            // matches on Value and converts the matching key to a zero-based index. For example, a
            // saved value found under key 5 gives LanguageSelectIndex 4. With no match, the index
            // keeps its current value, 0 on first build.
            string StrLanguage = SoltaRix.Helpers.LastSettingHelper.ReadValue<string>("Visualizer", "Visualizer_DocumentSetting_OCRLanguage");
            foreach (var item in languagesDictionary)
            {
                if (item.Value == StrLanguage)
                {
                    LanguageSelectIndex = item.Key - 1;
                    break;
                }
            }

            // Key 0 is removed only after the saved language has been matched. The dictionary the
            // view sees then lacks that entry, while index-to-key lookups keep using index + 1.
            LanguagesDictionary.Remove(0);

            IsShowDocumentMode = true;
            // These three flags come from the "Visualizer" section. The multi-crop,
            // capture-annotation and aerial choices therefore survive between runs.
            IsCheckedMulit = SoltaRix.Helpers.LastSettingHelper.ReadValue<bool>("Visualizer", "Visualizer_DocumentSetting_IsMultiMode");
            this.IsCaptureWithAnnotation = SoltaRix.Helpers.LastSettingHelper.ReadValue<bool>("Visualizer", "Visualizer_IsCaptureWithAnnotation");
            this.IsOpenArial = SoltaRix.Helpers.LastSettingHelper.ReadValue<bool>("Visualizer", "Visualizer_IsEnableAerial");

            // Read from the "lastsetting" section under this exact key string. The value is then
            // copied into VisualizerParameter so the shared setting matches the checkbox before
            // any Wi-Fi command runs.
            this.IsOpenAutoWiFi = SoltaRix.Helpers.LastSettingHelper.ReadValue<bool>("lastsetting", "Key_IsCloseAutoWiFiConnection:True");
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsAutoWiFiConnection = this.IsOpenAutoWiFi;
            this.ShowHandWritingVisibility = Visibility.Visible;
            this.ShowCaptureModeVisibility = Visibility.Collapsed;
            this.IsShowAutoWiFiVisibility = Visibility.Visible;

            this.RecordSettingVisibility = Visibility.Visible;

            // Turns the software model's relative resource path into a pack URI inside the
            // application's resources.
            this.LogoImage = new BitmapImage(new Uri($"pack://application:,,,{App.SoftwareModel.AboutIcon}", UriKind.RelativeOrAbsolute));
            // A second logo is shown only when the software model supplies a path for it.
            // Otherwise it is hidden and SubLogoImage is left unset.
            if (!string.IsNullOrEmpty(App.SoftwareModel.SubLogoIcon2))
            {
                this.SubLogoVisible = true;
                this.SubLogoImage = new BitmapImage(new Uri($"pack://application:,,,{App.SoftwareModel.SubLogoIcon2}", UriKind.RelativeOrAbsolute));
            }
            else
            {
                this.SubLogoVisible = false;
            }

            this.SoftWareVersion = App.SoftwareModel.VersionLabelText;

            // Only 1 shows the serial number; any other value hides it.
            if (App.SoftwareModel.IsShowSN == 1)
                this.SNVisible = Visibility.Visible;
            else
                this.SNVisible = Visibility.Collapsed;

            // The logic is inverted here: 0 shows the aerial option and any other value hides it.
            // InitAerial may still hide it later on Loaded.
            if (App.SoftwareModel.IsDisableAerial == 0)
                this.AerialSetVisible = Visibility.Visible;
            else
                this.AerialSetVisible = Visibility.Collapsed;

            // The stop-motion section is visible only when IsVisibleStopMotion is 1.
            if (App.SoftwareModel.IsVisibleStopMotion == 1)
                this.StopMotionSetVisible = Visibility.Visible;
            else
                this.StopMotionSetVisible = Visibility.Collapsed;

            // The check compares against a fixed software-name literal. Both rows already start
            // Visible from their field initializers, so this branch sets them Visible again and
            // re-raises their notifications.
            if (App.SoftwareModel.Soft_Name == "在PERSONA CAM")
            {
                this.DeviceNameVisible = Visibility.Visible;
                this.DeviceIdVisible = Visibility.Visible;
            }
        }
        /// <summary>
        /// Each command wraps one private handler. Handlers typed to EventCommandParameter receive
        /// the view event and its arguments, which SwitchLanguage and MouseLeftButtonDown inspect;
        /// most other handlers ignore the parameter and read bound properties instead.
        /// </summary>
        protected override void InitializedCommand()
        {
            this.OpenAutoWiFiCommand = new DelegateCommand<EventCommandParameter>(this.OpenAutoWiFiAction);
            this.CloseAutoWiFiCommand = new DelegateCommand<EventCommandParameter>(this.CloseAutoWiFiAction);
            this.FolderBroswerCommand = new DelegateCommand<object>(this.BroswerFolder);
            this.SwitchLanguageCommand = new DelegateCommand<EventCommandParameter>(SwitchLanguage);
            this.CloseCommand = new DelegateCommand<object>(Close);
            this.MouseLeftButtonDownCommand = new DelegateCommand<EventCommandParameter>(MouseLeftButtonDown);
            this.VideoOutPutFormatChangedCommand = new DelegateCommand<EventCommandParameter>(VideoOutPutFormatChanged);
            this.RecordCompressionChangedCommand = new DelegateCommand<EventCommandParameter>(RecordCompressionChanged);
            this.AudioChangedCommand = new DelegateCommand<EventCommandParameter>(AudioChanged);
            this.OpenMicroForRecordUnCheckedCommand = new DelegateCommand<EventCommandParameter>(this.OpenMicroForRecordUnChecked);
            this.OpenMicroForRecordCheckedCommand = new DelegateCommand<EventCommandParameter>(this.OpenMicroForRecordChecked);
            this.PrefixTextChangedCommand = new DelegateCommand<EventCommandParameter>(this.PrefixTextChanged);
            this.VdieoNameFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.VdieoNameFormatChanged);
            this.OutPutFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.OutPutFormatChanged);
            this.PhtoPrefixTextChangedCommand = new DelegateCommand<EventCommandParameter>(this.PhtoPrefixTextChanged);
            this.NameFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.NameFormatChanged);
            this.DefaultCommand = new DelegateCommand<object>(this.Default);
            this.AdvanceSettingCommand = new DelegateCommand<object>(this.AdvanceSetting);
            this.OpenAerialCommand = new DelegateCommand<object>(this.OpenAerial);
            this.SMOutPutFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.SMOutPutFormatChanged);
            this.SMCompressionChangedCommand = new DelegateCommand<EventCommandParameter>(this.SMCompressionChanged);
            this.SMNameFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.SMNameFormatChanged);
            this.SMPrefixTextChangedCommand = new DelegateCommand<EventCommandParameter>(this.SMPrefixTextChanged);
            this.CaptureWithoutAnnotationCommand = new DelegateCommand<EventCommandParameter>(this.CaptureWithoutAnnotation);
            this.CaptureWithAnnotaionCommand = new DelegateCommand<EventCommandParameter>(this.CaptureWithAnnotaion);
            this.DocPrefixTextChangedCommand = new DelegateCommand<EventCommandParameter>(DocPrefixTextChanged);
            this.DocumentOutputFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.DocumentOutputFormatChanged);
            this.ColorModeChangedCommand = new DelegateCommand<EventCommandParameter>(DocColorModeChanged);
            this.DocCompressionChangedCommand = new DelegateCommand<EventCommandParameter>(this.DocCompressionChanged);
            this.PDFDocCompressionChangedCommand = new DelegateCommand<EventCommandParameter>(this.PDFDocCompressionChanged);
            this.PDFSearchDocCompressionChangedCommand = new DelegateCommand<EventCommandParameter>(this.PDFSearchDocCompressionChanged);
            this.DocNameFormatChangedCommand = new DelegateCommand<EventCommandParameter>(this.DocNameFormatChanged);
            this.OcrLanguageChangedCommand = new DelegateCommand<EventCommandParameter>(this.OcrLanguageChanged);
            this.SwitchDesktopCropModeCommand = new DelegateCommand<object>(this.SwitchDesktopCropMode);

        }

        #region Private Method

        /// <summary>
        /// The shared parameter is set before the event is published. Any subscriber that reads
        /// VisualizerParameter.IsMultiMode while handling SwitchCropTypeEvent therefore already
        /// sees the new value. Default calls this directly with null, which works because obj is
        /// not used.
        /// </summary>
        private void SwitchDesktopCropMode(object obj)
        {
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsMultiMode = IsCheckedMulit;
            EventAggregator<SwitchCropTypeEvent>.Instance.Publish(this, new SwitchCropTypeEvent() { IsMulti = IsCheckedMulit });
        }

        /// <summary>
        /// Builds a new LanguageOptionModel. LanguageKey keeps the zero-based index, while
        /// DisplayKey comes from the dictionary entry at index plus one. For example, index 2
        /// stores LanguageKey 2 and the text under key 3. If that key is missing, the dictionary
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private void OcrLanguageChanged(EventCommandParameter obj)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.SelectLanguageOption = new LanguageOptionModel() { LanguageKey = LanguageSelectIndex, DisplayKey = LanguagesDictionary[LanguageSelectIndex + 1] };
        }

        /// <summary>
        /// Reapplies every localised string. First each option list is passed to the navigation
        /// view model's UpdateOptionDisplayName, then every label is read from
        /// LanguageHelper.CurrentPackage by key. The method ends by rebuilding the microphone list.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            // Each list is refreshed separately, because the PDF-search compression list and the
            // document format list are distinct collections from the general ones even where
            // entries share a display key.
            vNavigationViewModel.UpdateOptionDisplayName(OutputFormatOptionModelsForVideo);
            vNavigationViewModel.UpdateOptionDisplayName(RecordRateModels);
            vNavigationViewModel.UpdateOptionDisplayName(NameFormatOptionModels);
            vNavigationViewModel.UpdateOptionDisplayName(OutputFormatOptionModels);
            vNavigationViewModel.UpdateOptionDisplayName(CompressionOptionModels);
            vNavigationViewModel.UpdateOptionDisplayName(CompressionForPDFSearchOptionModels);
            vNavigationViewModel.UpdateOptionDisplayName(ImageSettingOptionModels);
            vNavigationViewModel.UpdateOptionDisplayName(OutputFormatOptionModelsForDoc);

            // Every label reads its text from the current package by key. Calling this method
            // again after a language switch replaces all of them.
            this.AboutText = LanguageHelper.CurrentPackage["Key_HeaderBar_About"];
            this.RecordingText = LanguageHelper.CurrentPackage["VIDEOFUNCTIONRECORDTKEY"];
            this.GeneralText = LanguageHelper.CurrentPackage["Key_GeneralText"];
            this.SnapshotText = LanguageHelper.CurrentPackage["Key_SnapshotText"];

            this.FirmwareVersionText = LanguageHelper.CurrentPackage["Key_About_FirmwareVerTitle"];
            this.ResolutionText = LanguageHelper.CurrentPackage["Key_About_MaxResolutionTitle"];
            this.SNText = LanguageHelper.CurrentPackage["Key_About_SerialNumberTitle"];
            this.DeviceIdText = LanguageHelper.CurrentPackage["Key_About_CameraModelTitle"];
            this.DeviceNameText = LanguageHelper.CurrentPackage["Key_About_DeviceNameTitle"];
            // OutPutFormatText and FileNameSettingsText are assigned again further down with the
            // OCR-settings keys. Those later values are the ones left after this method returns.
            this.OutPutFormatText = LanguageHelper.CurrentPackage["Key_OutputFormat"];
            this.VideoQualityText = LanguageHelper.CurrentPackage["Key_VideoQualityText"];
            this.EnableMicrophoneText = LanguageHelper.CurrentPackage["Key_EnableMicrophoneText"];
            this.AutoWiFiText = LanguageHelper.CurrentPackage["Key_AutoWiFiText"];
            this.FileNameSettingsText = LanguageHelper.CurrentPackage["Key_FileNameSettingsText"];
            this.PrefixText = LanguageHelper.CurrentPackage["Key_Prefix"];
            this.SnapshotTimerText = LanguageHelper.CurrentPackage["Key_SnapshotTimerText"];
            this.RepeatSnapshotAutomatically = LanguageHelper.CurrentPackage["Key_RepeatSnapshotAutomatically"];
            this.DefaultText = LanguageHelper.CurrentPackage["Key_Default"];
            this.CloseText = LanguageHelper.CurrentPackage["CLOSEKEY"];
            this.BroswerText = LanguageHelper.CurrentPackage["CHOICEFOLDERKEY"];
            this.FileSavingLocationText = LanguageHelper.CurrentPackage["Key_FileSavingLocationText"];
            this.LanguageText = LanguageHelper.CurrentPackage["Key_InterfaceLanguage"];
            this.NameByText = LanguageHelper.CurrentPackage["Key_NamedBy"];
            this.CameraSettingText = LanguageHelper.CurrentPackage["Key_CameraSettingText"];
            this.NoText = LanguageHelper.CurrentPackage["PICTURENUMBERKEY"];
            this.ConnectTypeText = LanguageHelper.CurrentPackage["Key_ConnectTypeText"];
            this.MacAddressText = LanguageHelper.CurrentPackage["Key_MacAddressText"];
            this.StatusText = LanguageHelper.CurrentPackage["Key_StatusText"];
            this.DocumentText = LanguageHelper.CurrentPackage["Key_NavigationBar_Document"];


            if (string.IsNullOrEmpty(App.SoftwareModel.SoftwareRightText))
                this.CopyrightTxt = "";
            else
                this.CopyrightTxt = App.SoftwareModel.SoftwareRightText;

            // A name supplied by the software model takes priority. The localised default is used
            // only when that name is null or empty.
            if (string.IsNullOrEmpty(App.SoftwareModel.Soft_Name))
                this.SoftWareName = LanguageHelper.CurrentPackage["Key_VisualCamText"];
            else
                this.SoftWareName = App.SoftwareModel.Soft_Name;

            this.AerialEnableText = LanguageHelper.CurrentPackage["Key_AerialEnableText"];
            this.StopMotionText = LanguageHelper.CurrentPackage["Key_StopMotionText"];
            this.CaptureWithAnnotationText = LanguageHelper.CurrentPackage["Key_CaptureWithAnnotationText"];
            this.CaptureWithoutAnnotationText = LanguageHelper.CurrentPackage["Key_CaptureWithoutAnnotationText"];

            this.ImageSettingText = LanguageHelper.CurrentPackage["Key_ImageSettings"];
            this.CaptureModeText = LanguageHelper.CurrentPackage["Key_CaptureMode"];
            this.MultiCropText = LanguageHelper.CurrentPackage["Key_OCRSettings_EnableMulitCrop"];
            this.ColorModeText = LanguageHelper.CurrentPackage["Key_OCRSettings_ColorMode"];
            // This second assignment replaces the output-format label set above with the
            // OCR-settings text.
            this.OutPutFormatText = LanguageHelper.CurrentPackage["Key_OCRSettings_Output"];
            this.QualityText = LanguageHelper.CurrentPackage["Key_OCRSettings_Quality"];
            this.OcrLanguageText = LanguageHelper.CurrentPackage["Key_OCRSettings_OCR_Language"];
            this.FileNameSettingsText = LanguageHelper.CurrentPackage["Key_OCRSettings_FileNameSettings"];
            this.PDFText = LanguageHelper.CurrentPackage["Key_OutputFormat_PDFImage"];
            this.PDFSearchText = LanguageHelper.CurrentPackage["Key_OutputFormat_PDFSearchable"];

            // Runs last so the "Auto" microphone entry is rebuilt in the new language. The refresh
            // branch of InitAudios keeps the selected microphone by its key.
            this.InitAudios();
        }

        /// <summary>
        /// Sets the two local flags as opposites and writes true to the shared parameter. The
        /// parameter stores only the with-annotation flag; the other is derived here.
        /// </summary>
        private void CaptureWithAnnotaion(EventCommandParameter parameter)
        {
            this.IsCaptureWithAnnotation = true;
            this.IsCaptureWithoutAnnotation = false;
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsCaptureWithAnnotation = true;
        }

        /// <summary>
        /// The mirror of CaptureWithAnnotaion: it clears the with-annotation flag locally and in
        /// the shared parameter.
        /// </summary>
        private void CaptureWithoutAnnotation(EventCommandParameter parameter)
        {
            this.IsCaptureWithAnnotation = false;
            this.IsCaptureWithoutAnnotation = true;
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsCaptureWithAnnotation = false;
        }

        /// <summary>
        /// Like the other change handlers, this reads the bound property rather than the event
        /// argument. It therefore relies on the binding having written the new prefix before the
        /// command runs. When CommonMainViewModel is null, the change stays local.
        /// </summary>
        private void SMPrefixTextChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.PrefixForSM = this.PrefixForSM;
        }

        /// <summary>
        /// Passes the selected CompressionOptionModel instance itself, so the shared parameter and
        /// this view model refer to the same object.
        /// </summary>
        private void SMCompressionChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.CurSMCompression = this.CurSMCompression;
        }

        /// <summary>
        /// Builds the compression choices and selects each capture kind's saved value with
        /// FirstOrDefault. A property is left null when its stored value matches no entry.
        /// </summary>
        private void InitCompression()
        {
            CompressionOptionModels = new ObservableCollection<CompressionOptionModel>();
            CompressionOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.Standard, DisplayKey = "Key_Setting_StandardCompression" });
            CompressionOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.Low, DisplayKey = "Key_Setting_LowCompression" });
            CompressionOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.High, DisplayKey = "Key_Setting_HighCompression" });

            //停格动画
            var smValue = SoltaRix.Helpers.LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_StopMotion_Quality");
            // For example, a stored stop-motion quality of High selects the third entry as
            // CurSMCompression.
            CurSMCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == smValue);

            //录制视频
            var recordVlaue = SoltaRix.Helpers.LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_CompressionVideo");
            // Video recording reads its own saved key but selects from the same three shared
            // option objects.
            CurRecordCompresstionModel = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == recordVlaue);

            //文档采集
            var docVlaue = SoltaRix.Helpers.LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_DocumentSetting_Compression");
            // Document capture compression uses the shared three-entry list as well.
            CurDocCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == docVlaue);

            //for pdf search

            CompressionForPDFSearchOptionModels = new ObservableCollection<CompressionOptionModel>();
            // The PDF searchable list repeats the three levels as new objects and adds
            // Disable_IHQC as a fourth choice. It is the only list offering that value.
            CompressionForPDFSearchOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.Standard, DisplayKey = "Key_Setting_StandardCompression" });
            CompressionForPDFSearchOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.Low, DisplayKey = "Key_Setting_LowCompression" });
            CompressionForPDFSearchOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.High, DisplayKey = "Key_Setting_HighCompression" });
            CompressionForPDFSearchOptionModels.Add(new CompressionOptionModel() { CompressionType = CompressionEnum.Disable_IHQC, DisplayKey = "Key_Setting_DisableCompression" });
            // Default resets this selection to Disable_IHQC rather than Standard.
            var pdfSearchDocVlaue = SoltaRix.Helpers.LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_DocumentSetting_PDFSearchCompression");
            CurPDFSearchDocCompression = CompressionForPDFSearchOptionModels.FirstOrDefault(o => o.CompressionType == pdfSearchDocVlaue);

            // PDF image output selects from the three-entry list, not the PDF-search one.
            var pdfDocVlaue = SoltaRix.Helpers.LastSettingHelper.ReadValue<CompressionEnum>("Visualizer_DocumentSetting_PDFCompression");
            CurPDFDocCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == pdfDocVlaue);
        }

        /// <summary>
        /// Copies the stop-motion format object into VisualizerParameter.StopMotionOutputFormat.
        /// This is a separate field from the video format, even though both come from one option
        /// list.
        /// </summary>
        private void SMOutPutFormatChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.StopMotionOutputFormat = this.CurSMOutPutFormat;
        }

        /// <summary>
        /// Decides on each load whether the aerial option is shown. It hides the option when no
        /// devices are listed, or when the device state is AP or STA, or when the selected device
        /// is scaled. Otherwise it shows the option.
        /// </summary>
        private void InitAerial()
        {
            try
            {
                // With no listed devices the option is hidden at once, before any view model is
                // touched.
                if (DeviceListOps.Instance.DeviceList == null || !(DeviceListOps.Instance.DeviceList.Count > 0))
                {
                    this.AerialSetVisible = Visibility.Collapsed;
                    return;
                }

                CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;

                if (cViewModel == null) return;

                MainDevice currentMaindevice = cViewModel.VisualMainViewModel.VisualizerViewModel.GetSelectedDev();
                // If no device is selected, the method returns and the visibility keeps its
                // earlier value.
                if (currentMaindevice == null) return;
                // The double negation reduces to "state is AP or STA". For example, USB with an
                // unscaled device shows the option, while STA, or any state with IsDeviceScale
                // true, hides it.
                if (!(App.DevieStateEnum != DevieStateEnum.AP && App.DevieStateEnum != DevieStateEnum.STA) || currentMaindevice.IsDeviceScale)
                    this.AerialSetVisible = Visibility.Collapsed;
                else
                    this.AerialSetVisible = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged. AerialSetVisible keeps whatever value it had
                // before the failure.
                LogHelper.LogError("InitAerial error:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Updates three places in order: the static AerialModel flag, which stores the disabled
        /// state and so takes the inverse; the shared parameter; and finally an
        /// ArialStatusChangedEventArg carrying the new open state.
        /// </summary>
        private void OpenAerial(object obj)
        {
            AerialModel.IsDisableAerial = !this.IsOpenArial;
            ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsEnableAerial = this.IsOpenArial;
            EventAggregator<ArialStatusChangedEventArg>.Instance.Publish(this, new ArialStatusChangedEventArg() { IsOpen = this.IsOpenArial });
        }

        /// <summary>
        /// 高级设置
        /// </summary>
        /// <param name="e"></param>
        private void AdvanceSetting(object e)
        {
            // Opens the device's advanced dialog only when devices are listed. It uses
            // Devices[DeviceIndex], so DeviceIndex must be in range.
            if (this.Devices != null && Devices.Count > 0)
            {
                SetDeviceModel device = Devices[DeviceIndex];
                string url = "http://" + device.Ip;
                SetDeviceSSIDViewModel viewModel = new SetDeviceSSIDViewModel(url);
                SetDeviceSSIDView view = new SetDeviceSSIDView();
                view.DataContext = viewModel;
                // ShowDialog is modal, so this handler blocks until the dialog closes.
                view.ShowDialog();
                return;
            }
        }

        /// <summary>
        /// 恢复默认
        /// </summary>
        /// <param name="e"></param>
        private void Default(object e)
        {
            // Resets the interface language index to en-us. If en-us is missing, IndexOf(null)
            // yields -1.
            if (this.LanguageCollection.Count > 0)
            {
                this.LanguageIndex = this.LanguageCollection.IndexOf(this.LanguageCollection.FirstOrDefault(o => o.Key == "en-us"));
            }

            //Quality
            CurRecordCompresstionModel = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == CompressionEnum.Standard);
            // Document, PDF image and stop-motion compression reset to Standard from the shared
            // list, while PDF searchable resets to Disable_IHQC from its own list.
            CurDocCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == CompressionEnum.Standard);
            CurPDFDocCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == CompressionEnum.Standard);
            CurPDFSearchDocCompression = CompressionForPDFSearchOptionModels.FirstOrDefault(o => o.CompressionType == CompressionEnum.Disable_IHQC);

            // Photo defaults to JPG, and video and stop motion default to MP4. FirstOrDefault
            // gives null when the software model's format list lacks those modes.
            OutputFormat = OutputFormatOptionModels.FirstOrDefault(o => o.OutputFormatMode == OutputFormatEnum.JPG);
            CurVideoOutPutFormat = OutputFormatOptionModelsForVideo.FirstOrDefault(o => o.OutputFormatMode == OutputFormatEnum.MP4);
            CurSMCompression = CompressionOptionModels.FirstOrDefault(o => o.CompressionType == CompressionEnum.Standard);
            CurSMOutPutFormat = OutputFormatOptionModelsForVideo.FirstOrDefault(o => o.OutputFormatMode == OutputFormatEnum.MP4);

            // First throws InvalidOperationException when nothing matches. These two defaults
            // therefore need ColorEnhance among the colour modes and PDF among the document
            // formats.
            CurrentColorMode = ImageSettingOptionModels.First(x => x.ImageSettingMode == ImageSettingEnum.ColorEnhance);
            CurrentOutputFormatForDoc = OutputFormatOptionModelsForDoc.First(x => x.OutputFormatMode == OutputFormatEnum.PDF);

            // Every name format resets to the first option, which is Number because
            // InitPhtoNameSetting adds it first.
            NameFormat = NameFormatOptionModels.FirstOrDefault();
            NameFormatForSM = NameFormatOptionModels.FirstOrDefault();
            NameFormatForVideo = NameFormatOptionModels.FirstOrDefault();
            NameFormatForDocument = NameFormatOptionModels.FirstOrDefault();

            // The default folder is created if missing before SetFolder stores it and publishes
            // the folder change.
            string path = BaseNavigationViewModel.DefaultFolderPath;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            SetFolder(path);
            // Unlike OpenAerial, this sets the aerial flag and AerialModel directly and publishes
            // no aerial status event. The shared parameter receives the flag at the end of this
            // method.
            this.IsOpenArial = true;
            this.IsCaptureWithoutAnnotation = true;
            this.IsCaptureWithAnnotation = false;
            this.IsOpenMicroForRecord = true;
            this.IsOpenAutoWiFi = false;
            AerialModel.IsDisableAerial = !this.IsOpenArial;
            this.IsCheckedMulit = true;
            // Turns multi-crop on and publishes SwitchCropTypeEvent through the same path the
            // command uses.
            SwitchDesktopCropMode(null);


            // Video and stop motion share the default prefix "VIDEO_"; photos and documents get
            // their own.
            PrefixForVideo = "VIDEO_";
            PrefixForSM = "VIDEO_";
            Prefix = "IMG_";
            PrefixForDoc = "DOC_";

            // The assignments above do not invoke the individual change handlers. From here on,
            // every reset value is therefore copied into the shared parameter in one pass.
            var visualizerParameter = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter;

            if (LanguagesDictionary != null)
            {
                // First throws when no entry has the value "English". The found key minus one
                // becomes the zero-based index, and the option is rebuilt exactly as in
                // OcrLanguageChanged.
                LanguageSelectIndex = LanguagesDictionary.First(x => x.Value == "English").Key - 1;
                visualizerParameter.SelectLanguageOption = new LanguageOptionModel() { LanguageKey = LanguageSelectIndex, DisplayKey = LanguagesDictionary[LanguageSelectIndex + 1] };
            }

            visualizerParameter.CurRecordCompresstionModel = CurRecordCompresstionModel;
            visualizerParameter.DocCompression = CurDocCompression;
            visualizerParameter.DocPDFCompression = CurPDFDocCompression;
            visualizerParameter.DocPDFSearchCompression = CurPDFSearchDocCompression;

            // The photo format is looked up in the navigation view model's own list by mode, as
            // OutPutFormatChanged does. The shared parameter thus gets that list's object rather
            // than this one's, and OutputFormat must not be null here.
            visualizerParameter.OutputFormat = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.OutputFormatOptionModels.FirstOrDefault(o => o.OutputFormatMode == OutputFormat.OutputFormatMode);
            visualizerParameter.OutputFormatForVideo = CurVideoOutPutFormat;
            visualizerParameter.CurSMCompression = CurSMCompression;
            visualizerParameter.StopMotionOutputFormat = CurSMOutPutFormat;
            visualizerParameter.ColorMode = CurrentColorMode;
            visualizerParameter.DocOutputFormat = CurrentOutputFormatForDoc;

            visualizerParameter.NameFormat = NameFormat;
            visualizerParameter.NameFormatForSM = this.NameFormatForSM;
            visualizerParameter.RecordNameFormat = this.NameFormatForVideo;
            visualizerParameter.NameFormatDoc = this.NameFormatForDocument;

            visualizerParameter.Prefix = this.Prefix;
            visualizerParameter.PrefixForVideo = this.PrefixForVideo;
            visualizerParameter.PrefixForSM = this.PrefixForSM;
            visualizerParameter.PrefixForDoc = this.PrefixForDoc;
            visualizerParameter.IsCaptureWithAnnotation = this.IsCaptureWithAnnotation;
            visualizerParameter.IsEnableMic = this.IsOpenMicroForRecord;
            visualizerParameter.IsAutoWiFiConnection = this.IsOpenAutoWiFi;
            visualizerParameter.IsEnableAerial = this.IsOpenArial;
            visualizerParameter.IsMultiMode = this.IsCheckedMulit;
        }

        /// <summary>
        /// Copies the photo name format into VisualizerParameter.NameFormat. The other name formats
        /// have separate handlers and fields.
        /// </summary>
        private void NameFormatChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.NameFormat = this.NameFormat;

        }

        /// <summary>
        /// Copies the photo prefix into VisualizerParameter.Prefix.
        /// </summary>
        private void PhtoPrefixTextChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.Prefix = this.Prefix;
        }

        /// <summary>
        /// Copies the document prefix into VisualizerParameter.PrefixForDoc.
        /// </summary>
        private void DocPrefixTextChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.PrefixForDoc = this.PrefixForDoc;
        }

        /// <summary>
        /// Copies the colour mode chosen for document capture into VisualizerParameter.ColorMode.
        /// </summary>
        private void DocColorModeChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.ColorMode = this.CurrentColorMode;
        }

        /// <summary>
        /// Copies the document name format into VisualizerParameter.NameFormatDoc.
        /// </summary>
        private void DocNameFormatChanged(EventCommandParameter obj)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.NameFormatDoc = this.NameFormatForDocument;
        }

        /// <summary>
        /// Copies the general document compression into VisualizerParameter.DocCompression. PDF and
        /// PDF-search compression go through their own handlers below.
        /// </summary>
        private void DocCompressionChanged(EventCommandParameter obj)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.DocCompression = this.CurDocCompression;
        }

        /// <summary>
        /// Copies the PDF image compression, chosen from the shared three-entry list, into
        /// VisualizerParameter.DocPDFCompression.
        /// </summary>
        private void PDFDocCompressionChanged(EventCommandParameter obj)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.DocPDFCompression = this.CurPDFDocCompression;
        }

        /// <summary>
        /// Copies the PDF searchable compression, which may be Disable_IHQC, into
        /// VisualizerParameter.DocPDFSearchCompression.
        /// </summary>
        private void PDFSearchDocCompressionChanged(EventCommandParameter obj)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.DocPDFSearchCompression = this.CurPDFSearchDocCompression;
        }

        /// <summary>
        /// Unlike the other handlers, this does not pass its own object. It maps the selected mode
        /// onto the navigation view model's OutputFormatOptionModels and stores that list's entry,
        /// or null when the mode is not there.
        /// </summary>
        private void OutPutFormatChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.OutputFormat = vNavigationViewModel.OutputFormatOptionModels.FirstOrDefault(o => o.OutputFormatMode == this.OutputFormat.OutputFormatMode);
        }

        /// <summary>
        /// Copies the video name format into VisualizerParameter.RecordNameFormat.
        /// </summary>
        private void VdieoNameFormatChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.RecordNameFormat = this.NameFormatForVideo;
        }

        /// <summary>
        /// Copies the stop-motion name format into VisualizerParameter.NameFormatForSM.
        /// </summary>
        private void SMNameFormatChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.NameFormatForSM = this.NameFormatForSM;
        }

        /// <summary>
        /// The command is named generically, but it updates only the video prefix, PrefixForVideo.
        /// Photo, stop-motion and document prefixes have their own handlers.
        /// </summary>
        private void PrefixTextChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.PrefixForVideo = this.PrefixForVideo;
        }

        /// <summary>
        /// 初始化图片命名设置
        /// </summary>
        private void InitPhtoNameSetting()
        {
            // The photo prefix comes from the shared parameter, while the name format is matched
            // from saved settings by NavigationHelper.
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;

            //图片前缀
            this.Prefix = vNavigationViewModel.VisualizerParameter.Prefix;

            // Adds the two naming options in a fixed order. Number comes first, which is what
            // Default selects with FirstOrDefault.
            NameFormatOptionModels.Add(new NameFormatOptionModel() { NameFormatMode = NameFormatEnum.Number, DisplayKey = "Key_NamedBy_Serial" });
            NameFormatOptionModels.Add(new NameFormatOptionModel() { NameFormatMode = NameFormatEnum.DateTime, DisplayKey = "Key_NamedBy_DateTime" });
            NameFormat = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels, "Visualizer_Names");
        }

        /// <summary>
        /// 初始化录制视频命名设设置
        /// </summary>
        private void InitVideoNameSetting()
        {
            // The video and stop-motion prefixes come from the shared parameter, and the two name
            // formats are matched in the list filled by InitPhtoNameSetting.
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;

            this.PrefixForVideo = vNavigationViewModel.VisualizerParameter.PrefixForVideo;
            this.PrefixForSM = vNavigationViewModel.VisualizerParameter.PrefixForSM;
            this.NameFormatForVideo = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels, "Visualizer_RecordNames");
            this.NameFormatForSM = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels, "Visualizer_StopMotion_NameFormat");
        }

        /// <summary>
        /// Reads the document prefix from the shared parameter and matches the saved document name
        /// format in the shared naming list.
        /// </summary>
        private void InitDocumentNameSetting()
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            this.PrefixForDoc = vNavigationViewModel.VisualizerParameter.PrefixForDoc;

            this.NameFormatForDocument = NavigationHelper.GetNameFormatOptionByKey(NameFormatOptionModels, "Visualizer_DocumentSetting_NameFormat");
        }

        /// <summary>
        /// 初始化图片设置
        /// </summary>
        private void InitImageSetting()
        {
            // A new collection replaces any earlier one. Each display name is resolved from the
            // current package now, and RegisterLanguageHandle refreshes it later.
            ImageSettingOptionModels = new ObservableCollection<ImageSettingOptionModel>();
            ImageSettingOptionModels.Add(new ImageSettingOptionModel() { DisplayKey = "Key_OCRSettings_Color", ImageSettingMode = ImageSettingEnum.FullColor, DisplayName = LanguageHelper.CurrentPackage["Key_OCRSettings_Color"] });
            ImageSettingOptionModels.Add(new ImageSettingOptionModel() { DisplayKey = "Key_OCRSettings_Color_Enhanced", ImageSettingMode = ImageSettingEnum.ColorEnhance, DisplayName = LanguageHelper.CurrentPackage["Key_OCRSettings_Color_Enhanced"] });
            ImageSettingOptionModels.Add(new ImageSettingOptionModel() { DisplayKey = "Key_OCRSettings_GrayScale", ImageSettingMode = ImageSettingEnum.GrayColor, DisplayName = LanguageHelper.CurrentPackage["Key_OCRSettings_GrayScale"] });
            ImageSettingOptionModels.Add(new ImageSettingOptionModel() { DisplayKey = "Key_OCRSettings_BaclkAndWhite", ImageSettingMode = ImageSettingEnum.BlackAndWhite, DisplayName = LanguageHelper.CurrentPackage["Key_OCRSettings_BaclkAndWhite"] });
            ImageSettingOptionModels.Add(new ImageSettingOptionModel() { DisplayKey = "Key_OCRSettings_BaclkAndWhite_Document", ImageSettingMode = ImageSettingEnum.BlackAndWhiteDocument, DisplayName = LanguageHelper.CurrentPackage["Key_OCRSettings_BaclkAndWhite_Document"] });

            // The saved colour mode is matched by NavigationHelper under the document-setting key.
            CurrentColorMode = NavigationHelper.GetImageSettingOptionByKey(ImageSettingOptionModels, "Visualizer_DocumentSetting_ColorMode");
        }

        /// <summary>
        /// Stores the microphone flag first, so the setting takes effect even while devices are
        /// still being enumerated. When no microphones are known yet, it shows an auto-closing
        /// notice.
        /// </summary>
        private void OpenMicroForRecordChecked(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.IsEnableMic = this.IsOpenMicroForRecord;

            if (this.AudioDeviceCollection.Count > 0) return;
            // The window title comes from the language package, but the message itself is a fixed
            // English string.
            ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], "Initializing audio, please wait!");
        }

        /// <summary>
        /// Copies the cleared flag into the shared parameter. No notice is shown when unchecking.
        /// </summary>
        private void OpenMicroForRecordUnChecked(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.IsEnableMic = this.IsOpenMicroForRecord;

        }

        /// <summary>
        /// Writes a literal true instead of reading IsOpenAutoWiFi.
        /// </summary>
        private void OpenAutoWiFiAction(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;
            cViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsAutoWiFiConnection = true;
        }

        /// <summary>
        /// Writes a literal false into the shared parameter.
        /// </summary>
        private void CloseAutoWiFiAction(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;
            cViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsAutoWiFiConnection = false;
        }


        /// <summary>
        /// Goes straight to VideoManagerViewModel instead of the shared VisualizerParameter.
        /// Nothing happens when that view model is null.
        /// </summary>
        private void AudioChanged(EventCommandParameter parameter)
        {
            VideoManagerViewModel viewModel = ViewModelLocator.GetInstance().VideoManagerViewModel;
            if (viewModel != null)
                viewModel.CurrentAudioDevice = this.CurrentAudioDevice;
        }

        /// <summary>
        /// Copies the video recording compression object into
        /// VisualizerParameter.CurRecordCompresstionModel.
        /// </summary>
        private void RecordCompressionChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.CurRecordCompresstionModel = CurRecordCompresstionModel;
        }

        /// <summary>
        /// Copies the video format object into VisualizerParameter.OutputFormatForVideo.
        /// </summary>
        private void VideoOutPutFormatChanged(EventCommandParameter parameter)
        {
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.OutputFormatForVideo = CurVideoOutPutFormat;
        }

        /// <summary>
        /// 文件格式改变处理
        /// </summary>
        /// <param name="parameter"></param>
        private void DocumentOutputFormatChanged(EventCommandParameter parameter)
        {
            // Pushes the chosen document format into the shared parameter. Nothing happens when
            // CommonMainViewModel is null.
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            VisualizerNavigationViewModel vNavigationViewModel = cViewModel.VisualMainViewModel.NavigationViewModel;
            vNavigationViewModel.VisualizerParameter.DocOutputFormat = CurrentOutputFormatForDoc;
        }

        /// <summary>
        /// Lets the borderless window be dragged. The command parameter must be the Window itself;
        /// any other value is ignored.
        /// </summary>
        private void MouseLeftButtonDown(EventCommandParameter parameter)
        {
            Window window = parameter.Parameter as Window;
            if (window != null)
                window.DragMove();
        }


        /// <summary>
        /// Expects the owning Window as the command parameter.
        /// </summary>
        private void Close(object e)
        {
            var window = e as Window;
            window.Close();
        }

        /// <summary>
        /// Switches the interface language when the selection changes from one language to another.
        /// It loads the package, moves the IsChecked mark to the new entry, and keeps the key in a
        /// static field.
        /// </summary>
        private void SwitchLanguage(EventCommandParameter parameter)
        {
            if (this.LanguageCollection == null) return;

            // Only selection-change events act. Any other event argument is ignored.
            if (parameter.EventArgs is SelectionChangedEventArgs)
            {
                if (((SelectionChangedEventArgs)parameter.EventArgs).AddedItems.Count == 0)
                    return;
                // Requiring a removed item skips a selection made when nothing was selected
                // before. Only a real switch from one language to another reloads the package.
                if (((SelectionChangedEventArgs)parameter.EventArgs).RemovedItems.Count == 0)
                    return;

                // The new key is read through LanguageIndex, which the selection has already
                // updated.
                var targetLanauage = this.LanguageCollection[this.LanguageIndex].Key;
                LanguageHelper.LoadLanguage(targetLanauage);

                foreach (var item in this.LanguageCollection.Where(e => !e.Key.Equals(targetLanauage)))
                    item.IsChecked = false;

                // The key came from this same collection, so FirstOrDefault finds an entry here.
                this.LanguageCollection.Where(e => e.Key.Equals(targetLanauage)).FirstOrDefault().IsChecked = true;

                // Stored statically, so a later instance's LoadLanguage restores this choice
                // instead of re-reading saved settings.
                languageKey = targetLanauage;
            }
        }

        /// <summary>
        /// Both members are static and shared by every instance. isLoadedLanguge becomes true after
        /// the first LoadLanguage completes on the dispatcher.
        /// </summary>
        private static bool isLoadedLanguge { get; set; }
        private static string languageKey { get; set; }
        /// <summary>
        /// Builds LanguageCollection and selects the current language. The language cache is read
        /// on a worker thread, and the collection is built on the UI dispatcher because it feeds
        /// bound properties.
        /// </summary>
        private void LoadLanguage()
        {
            Task.Factory.StartNew(() =>
            {
                // The cache is read only once per process, because the flag is static.
                if (!isLoadedLanguge)
                    LanguageHelper.ReadCache();

                // Invoke blocks the worker until the UI work has finished.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ILanguageFilter languageFilter = MToolKit.MVVM.Framework.IocContainer.Resolve<ILanguageFilter>();
                    LanguageCollection = new ObservableCollection<LanguageItemModel>(languageFilter.GetLanguageCollection(true));

                    string lanKey = string.Empty;
                    // The first load takes the saved key and records it in the static field. Later
                    // loads reuse the static key, which SwitchLanguage may have changed.
                    if (!isLoadedLanguge)
                    {
                        lanKey = LastSettingHelper.ReadValue<string>("Key_SelectedLanguageKey");
                        languageKey = lanKey;
                    }
                    else
                    {
                        lanKey = languageKey;
                    }

                    // An unknown or empty key falls back to the en-us entry.
                    LanguageItemModel curSupportLanguageModel = LanguageCollection.Where(args => args.Key == lanKey).FirstOrDefault();
                    if (curSupportLanguageModel != null)
                        curSupportLanguageModel.IsChecked = true;
                    else
                        curSupportLanguageModel = LanguageCollection.Where(args => args.Key == "en-us").FirstOrDefault();

                    curSupportLanguageModel.IsChecked = true;
                    // For example, with en-us as the third entry the index becomes 2.
                    // IsLanguageEnabled is set only afterwards, so the list is enabled once a
                    // selection exists.
                    LanguageIndex = LanguageCollection.IndexOf(curSupportLanguageModel);

                    this.IsLanguageEnabled = true;

                    isLoadedLanguge = true;

                });
            });
        }

        /// <summary>
        /// Rebuilds the device rows and the About-section detail from DeviceListOps. It also sets
        /// the advanced-setting visibility, which is collapsed whenever no devices are listed.
        /// </summary>
        private void LoadDeviceInfo()
        {
            this.Devices.Clear();
            ObservableCollection<MainDevice> deviceList = DeviceListOps.Instance.DeviceList;
            if (deviceList != null && deviceList.Count > 0)
            {
                for (int i = 0; i < deviceList.Count; i++)
                {
                    // Num is one-based, so the third device gets Num 3. IsConnected and
                    // IsWifiDevice come from the global device state, so every row gets the same
                    // values, and DeviceModelText is that enum's name.
                    SetDeviceModel item = new SetDeviceModel()
                    {
                        Num = i + 1,
                        DeviceName = deviceList[i].CurrentDevice.DeviceName,
                        DeviceId = deviceList[i].CurrentDevice.CameraModel,
                        IsConnected = (App.DevieStateEnum == DevieStateEnum.AP || App.DevieStateEnum == DevieStateEnum.STA) ? true : false,
                        MacAddress = deviceList[i].CurrentDevice.MacAddess,
                        IsWifiDevice = (App.DevieStateEnum == DevieStateEnum.AP || App.DevieStateEnum == DevieStateEnum.STA) ? true : false,
                        DeviceModelText = App.DevieStateEnum.ToString()
                    };

                    IntPtr pDevAddressIp = CamSDKHelper.camGetDevIpAddress(deviceList[i].CurrentDevice.Key); ;
                    if (pDevAddressIp != IntPtr.Zero)
                    {
                        item.Ip = Marshal.PtrToStringAnsi(pDevAddressIp);
                        LogHelper.LogInfo("wifi device ip:" + item.Ip);
                    }

                    // When the SDK reports a MAC address, it replaces the value copied from the
                    // device model above.
                    IntPtr pMacAddress = CamSDKHelper.camGetDevMacAddress(deviceList[i].CurrentDevice.Key);
                    if (pMacAddress != IntPtr.Zero)
                    {
                        item.MacAddress = Marshal.PtrToStringAnsi(pMacAddress);
                        LogHelper.LogInfo("wifi device mac:" + item.MacAddress);
                    }

                    this.Devices.Add(item);
                }

                // The device with key 0 is preferred. Otherwise the first listed device is used.
                MainDevice dev = deviceList.FirstOrDefault(o => o.CurrentDevice.Key == 0);
                if (dev == null)
                    dev = deviceList.FirstOrDefault();

                if (dev == null) return;

                DeviceModel dm = dev.CurrentDevice;
                CurRunDevice = new SetDeviceModel();
                CurRunDevice.DeviceName = dm.DeviceName;
                CurRunDevice.SerialNumber = dm.SN;
                CurRunDevice.DeviceId = dm.CameraModel;
                // Shows the first resolution's Description, or null when the device lists no
                // resolutions.
                CurRunDevice.MaxResolution = dev.ResolutionCollection.FirstOrDefault() == null ? null : dev.ResolutionCollection.FirstOrDefault().Description;
                CurRunDevice.FirmwareVer = dm.FirmwareVersion;

                // With devices present, the advanced setting is shown only in AP or STA state.
                if (App.DevieStateEnum == DevieStateEnum.AP || App.DevieStateEnum == DevieStateEnum.STA)
                    AdvanceSettingVisible = Visibility.Visible;
                else
                    AdvanceSettingVisible = Visibility.Collapsed;

            }
            else
            {
                AdvanceSettingVisible = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Reads the current save folder from the navigation view model's FolderParameter. It does
        /// nothing when CommonMainViewModel is null.
        /// </summary>
        private void LoadFolderPath()
        {

            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            this.FolderPath = cViewModel.VisualMainViewModel.NavigationViewModel.FolderParameter.CurrentFolderPath;
        }

        /// <summary>
        /// 控制UI的显示
        /// </summary>
        public void LoadUI()
        {
            // Shows the microphone box only for USB devices. It then decides whether video quality
            // can be changed, based on the selected device's stream format.
            if (App.DevieStateEnum == DevieStateEnum.USB)
            {
                this.MicroBoxVisible = Visibility.Visible;
            }
            else
            {
                this.MicroBoxVisible = Visibility.Collapsed;
            }

            MainDevice currentSelectedDevice = DeviceListOps.Instance.CurSelectedDevice;
            //多个设备接入时，如果未能自动获取CurSelectedDevice，取已打开且非H264格式的设备
            if (currentSelectedDevice == null && DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
            {
                // When no device is selected, opened devices are scanned. The loop has no break,
                // so the last opened non-H264 device in list order wins. For example, with opened
                // devices MJPG, H264, YUY2 in that order, YUY2 is used.
                var dev = DeviceListOps.Instance.DeviceList.Where(x => x.IsDeviceOpened);
                foreach (var item in dev)
                {
                    if (!item.CurrentFormat.FormatName.ToUpper().Equals("H264"))
                    {
                        currentSelectedDevice = item;
                    }
                }
            }

            // Video quality is disabled when no device qualifies or the chosen one streams H264.
            if (currentSelectedDevice == null || currentSelectedDevice.CurrentFormat.FormatName.ToUpper().Equals("H264"))
                this.VideoQualityDisable = true;
            else
                this.VideoQualityDisable = false;
        }

        /// <summary>
        /// Refreshes device rows, folder, aerial visibility and codec-dependent UI in that order. A
        /// single try block covers all four, so an exception in an early step skips the later ones,
        /// and only the message is logged.
        /// </summary>
        public void Loaded(object parameter)
        {
            try
            {
                this.LoadDeviceInfo();
                this.LoadFolderPath();
                this.InitAerial();
                this.LoadUI();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Uses the Windows Forms folder dialog. Only an OK result changes the folder; cancel
        /// leaves everything as it was.
        /// </summary>
        private void BroswerFolder(object e)
        {
            var folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = true;
            var result = folderBrowser.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                SetFolder(folderBrowser.SelectedPath);
            }
        }

        /// <summary>
        /// Sets the local path first, then the shared FolderParameter, then publishes
        /// VSetFolderChangedEventArg. When CommonMainViewModel is null, only the local path changes
        /// and no event is sent.
        /// </summary>
        private void SetFolder(string path)
        {
            FolderPath = path;
            CommonMainViewModel cViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (cViewModel == null) return;

            cViewModel.VisualMainViewModel.NavigationViewModel.FolderParameter.CurrentFolderPath = path;
            EventAggregator<VSetFolderChangedEventArg>.Instance.Publish(this, new VSetFolderChangedEventArg() { FolderPath = path });

        }

        /// <summary>
        /// 输出格式初始化
        /// </summary>
        private void InitailizedOutputFormat()
        {
            // Each list is built from a format collection on the software model. The saved choice
            // is matched by NavigationHelper under its own key.
            OutputFormatOptionModels = ContextMenuHelper.GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(App.SoftwareModel.OutputFormatCollectionForVisualizer);
            OutputFormat = NavigationHelper.GetOutputOptionByKey(OutputFormatOptionModels, "Visualizer_OutPut");

            OutputFormatOptionModelsForVideo = ContextMenuHelper.GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(App.SoftwareModel.OutputFormatCollectionForVisualizerVideo);
            // Video and stop motion select from the same list but use different saved keys, so
            // they can hold different formats.
            CurVideoOutPutFormat = NavigationHelper.GetOutputOptionByKey(OutputFormatOptionModelsForVideo, "Visualizer_OutputVideo");
            CurSMOutPutFormat = NavigationHelper.GetOutputOptionByKey(OutputFormatOptionModelsForVideo, "Visualizer_StopMotion_Output");


            // Document formats come from a separate collection and default to PDF in Default.
            OutputFormatOptionModelsForDoc = ContextMenuHelper.GetContextMenuCollection<OutputFormatOptionModel, OutputFormatEnum>(App.SoftwareModel.OutputFormatCollectionForDocument);
            CurrentOutputFormatForDoc = NavigationHelper.GetOutputOptionByKey(OutputFormatOptionModelsForDoc, "Visualizer_DocumentSetting_OutputFormat");

        }

        private void InitializeDocCaptureSetting()
        {
        }

        /// <summary>
        /// Builds AudioDeviceModel entries whose keys start at -1 and rise with each name. For
        /// example, names "Auto" and a second microphone get keys -1 and 0, and "Auto" is shown
        /// with the localised text.
        /// </summary>
        public void InitAudios()
        {
            int index = -1; //默认是-1
            // When no names are known yet, enumeration runs on a worker task and the list is
            // filled on the dispatcher. This branch adds entries without clearing the collection
            // first.
            if (VRecordHelper.g_vectorAudioMDeviceList.Count <= 0)
            {
                Task.Factory.StartNew(() =>
                {
                    LogHelper.LogInfo("Init audio devices");
                    VRecordHelper.Instance.GetAllMicrophoneName();

                }).ContinueWith(r =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        VideoManagerViewModel viewModel = ViewModelLocator.GetInstance().VideoManagerViewModel;
                        // Entries are added only when VideoManagerViewModel exists and enumeration
                        // found at least one name. Otherwise the list stays empty.
                        if (viewModel != null)
                            if (VRecordHelper.g_vectorAudioMDeviceList.Count > 0)
                            {
                                foreach (var item in VRecordHelper.g_vectorAudioMDeviceList)
                                {
                                    if (item == "Auto")
                                    {
                                        AudioDeviceCollection.Add(new AudioDeviceModel { DisplayName = LanguageHelper.CurrentPackage["Key_Mic_Auto"], Key = index });
                                    }
                                    else
                                    {
                                        AudioDeviceCollection.Add(new AudioDeviceModel { DisplayName = item, Key = index });
                                    }
                                    index++;
                                }
                                // After enumeration, the first entry is selected.
                                CurrentAudioDevice = AudioDeviceCollection.FirstOrDefault();
                            }
                    });
                });
            }
            else//【*】编辑语言时，重新读取，使用之前的索引获取显示内容
            {
                // On a refresh, such as a language switch, the previous selection's key is kept.
                // The list is rebuilt, and that key is reselected or the first entry is used
                // instead.
                int currentAudioIndex = -1;
                if (CurrentAudioDevice != null)
                {
                    currentAudioIndex = CurrentAudioDevice.Key;
                }
                AudioDeviceCollection.Clear();
                foreach (var item in VRecordHelper.g_vectorAudioMDeviceList)
                {
                    if (item == "Auto")
                    {
                        AudioDeviceCollection.Add(new AudioDeviceModel { DisplayName = LanguageHelper.CurrentPackage["Key_Mic_Auto"], Key = index });
                    }
                    else
                    {
                        AudioDeviceCollection.Add(new AudioDeviceModel { DisplayName = item, Key = index });
                    }
                    index++;
                }
                CurrentAudioDevice = AudioDeviceCollection.Where(x => x.Key == currentAudioIndex).FirstOrDefault() ?? AudioDeviceCollection.FirstOrDefault();
            }

            // Runs at once, before any background enumeration has finished, so the microphone flag
            // always reflects the shared parameter.
            this.IsOpenMicroForRecord = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsEnableMic;
        }
        #endregion
    }
}
