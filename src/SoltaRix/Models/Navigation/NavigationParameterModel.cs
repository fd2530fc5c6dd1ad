/*
 * Gathers the capture and output settings into one observable object: resolution, crop, image,
 * output format, naming, paper, timing, scan and language options, plus flags and numbers for book
 * capture, cleanup and speech. Each setter stores its value and passes the property's name as a
 * string literal to RaisePropertyChanged, so those literals must follow any rename. The
 * constructor writes defaults into the option objects that the field initialisers create. Clone
 * builds a fresh instance and copies every public property across, and the option objects end up
 * shared, not duplicated.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.NavigationBar;
using SoltaRix.Models.VideoManager;
using MToolKit.MVVM.Framework;
using System.Windows;


namespace SoltaRix.Models.Navigation
{
    public class NavigationParameterModel : ObservableObject
    {
        /// <summary>
        /// Has no initialiser, so it holds the enum's default until the constructor sets Normal.
        /// </summary>
        private ResolutionTypeEnum resolutionType;
        private Visibility nameFormatVisibility = Visibility.Visible;
        /// <summary>
        /// Set to NoSubCameraPhoto here, and again through the property in the constructor.
        /// </summary>
        private SubCameraMode isHaveSubCamera = SubCameraMode.NoSubCameraPhoto;
        /// <summary>
        /// These option objects are created eagerly so the constructor can write their modes with
        /// no null check; Clone later replaces them with the source's instances.
        /// </summary>
        private CroppingOptionModel cropping = new CroppingOptionModel();
        private ImageSettingOptionModel imageSetting = new ImageSettingOptionModel();
        private OutputFormatOptionModel outputFormat = new OutputFormatOptionModel();
        /// <summary>
        /// Starts as an empty string, not null, although the setter will store a null if one is
        /// assigned.
        /// </summary>
        private string prefix = string.Empty;
        /// <summary>
        /// Backing field for IsCaptureWithAnnotation, spelled differently from the property; it
        /// starts false.
        /// </summary>
        private bool IscaptureWithAnnotation;
        /// <summary>
        /// NameFormat and RecordNameFormat start as two separate instances, so a change to one does
        /// not touch the other.
        /// </summary>
        private NameFormatOptionModel nameFormat = new NameFormatOptionModel();
        private NameFormatOptionModel recordNameFormat = new NameFormatOptionModel();
        /// <summary>
        /// Every bool setting in this class starts false, whether written out or left to the
        /// default.
        /// </summary>
        private bool edgeRestore = false;
        private bool punchHoleRemovalIsChecked = false;
        private PaperOptionModel paper = new PaperOptionModel();
        private TimingOptionModel timing = new TimingOptionModel();
        private bool removeFinger = false;
        private ScanOptionModel scan = new ScanOptionModel();
        private bool autoRotate = false;
        private bool isOpenTTS = false;
        /// <summary>
        /// Neither an initialiser nor the constructor sets this, so it holds the enum's default
        /// value.
        /// </summary>
        private BookCaptureModeEnum bookCaptureMode;
        /// <summary>
        /// This first instance is thrown away when the constructor replaces it with the Auto
        /// option.
        /// </summary>
        private LanguageOptionModel selectLanguageOption = new LanguageOptionModel();
        /// <summary>
        /// Starts as a newly built AudioDeviceModel instead of null.
        /// </summary>
        private AudioDeviceModel currentAudioDevice = new AudioDeviceModel();
        /// <summary>
        /// CenterLine and BookAngle are plain ints that start at 0.
        /// </summary>
        private int centerLine;
        private int bookAngle;
        private bool isUseBookDoubleStretch = false;
        private bool isNeedEnhancement = false;

        #region 构造函数

        public NavigationParameterModel()
        {
            // These writes land on the instances made by the field initialisers, which in C# run
            // before the constructor body, so the objects already exist here.
            cropping.CroppingMode = CroppingEnum.None;
            scan.ScanMode = ScanEnum.Single;
            timing.TimingMode = TimingEnum.Manual;
            paper.PaperMode = PaperEnum.BlackAndWhite;
            resolutionType = ResolutionTypeEnum.Normal;
            // Goes through the property, so unlike the field writes around it this raises a
            // notification; the value is the same as the field initialiser's.
            IsHaveSubCamera = SubCameraMode.NoSubCameraPhoto;
            // Replaces the initialiser's option with one keyed 0 and named Auto; DisplayName is
            // inherited through BaseOptionModel.
            selectLanguageOption = new LanguageOptionModel() { LanguageKey = 0, DisplayName = "Auto" };
        }

        #endregion 构造函数

        #region 界面参数
        /// <summary>
        /// 名称格式选项Visibility
        /// </summary>
        public Visibility NameFormatVisibility
        {
            get { return nameFormatVisibility; }
            // Like most setters here, this notifies on every assignment even when the value is the
            // same; only PunchHoleRemovalIsChecked skips equal values.
            set
            {
                nameFormatVisibility = value;
                RaisePropertyChanged("NameFormatVisibility");
            }
        }

        /// <summary>
        /// 解析度大小
        /// </summary>
        public ResolutionTypeEnum ResolutionType
        {
            get { return resolutionType; }
            set
            {
                resolutionType = value;
                RaisePropertyChanged("ResolutionType");
            }
        }

        /// <summary>
        /// 当前所选的摄像头的类型
        /// </summary>
        public SubCameraMode IsHaveSubCamera
        {
            get { return isHaveSubCamera; }
            set
            {
                isHaveSubCamera = value;
                RaisePropertyChanged("IsHaveSubCamera");
            }
        }

        /// <summary>
        /// 裁切导航栏参数
        /// </summary>
        public CroppingOptionModel Cropping
        {
            get { return cropping; }
            // Replacing the object raises a notification for Cropping, while changes to
            // CroppingMode inside it are raised by the option object under its own name.
            set
            {
                cropping = value;
                RaisePropertyChanged("Cropping");
            }
        }

        /// <summary>
        /// 影像导航栏参数
        /// </summary>
        public ImageSettingOptionModel ImageSetting
        {
            get { return imageSetting; }
            set
            {
                imageSetting = value;
                RaisePropertyChanged("ImageSetting");
            }
        }

        /// <summary>
        /// 输出格式导航栏参数
        /// </summary>
        public OutputFormatOptionModel OutputFormat
        {
            get { return outputFormat; }
            set
            {
                outputFormat = value;
                RaisePropertyChanged("OutputFormat");
            }
        }

        /// <summary>
        /// 文件前缀
        /// </summary>
        public string Prefix
        {
            get { return prefix; }
            // Stored as given, with no trimming and no null check.
            set
            {
                prefix = value;
                RaisePropertyChanged("Prefix");
            }
        }
        /// <summary>
        /// 图片中是否带有标注
        /// </summary>
        public bool IsCaptureWithAnnotation
        {
            get { return IscaptureWithAnnotation; }
            // The notified name is the property's, IsCaptureWithAnnotation, not the field's.
            set
            {
                IscaptureWithAnnotation = value;
                RaisePropertyChanged("IsCaptureWithAnnotation");
            }
        }

        /// <summary>
        /// 命名格式导航栏参数
        /// </summary>
        public NameFormatOptionModel NameFormat
        {
            get { return nameFormat; }
            set
            {
                nameFormat = value;
                RaisePropertyChanged("NameFormat");
            }
        }
        /// <summary>
        /// 录像名称格式
        /// </summary>
        public NameFormatOptionModel RecordNameFormat
        {
            get { return recordNameFormat; }
            set
            {
                recordNameFormat = value;
                RaisePropertyChanged("RecordNameFormat");
            }
        }

        /// <summary>
        /// 文档边缘修复
        /// </summary>
        public bool EdgeRestore
        {
            get { return edgeRestore; }
            set
            {
                edgeRestore = value;
                RaisePropertyChanged("EdgeRestore");
            }
        }
        /// <summary>
        /// 穿孔取出
        /// </summary>
        public bool PunchHoleRemovalIsChecked
        {
            get { return punchHoleRemovalIsChecked; }
            set
            {
                // Returns before notifying when nothing changes; for example, setting false on a
                // new instance raises nothing, and so does a false value copied by Clone.
                if (punchHoleRemovalIsChecked == value) return;
                punchHoleRemovalIsChecked = value;
                RaisePropertyChanged("PunchHoleRemovalIsChecked");

            }
        }
        /// <summary>
        /// 纸张类型导航栏
        /// </summary>
        public PaperOptionModel Paper
        {
            get { return paper; }
            set
            {
                paper = value;
                RaisePropertyChanged("Paper");
            }
        }

        /// <summary>
        /// 定时拍摄导航栏
        /// </summary>
        public TimingOptionModel Timing
        {
            get { return timing; }
            set
            {
                timing = value;
                RaisePropertyChanged("Timing");
            }
        }

        /// <summary>
        /// 移除手指
        /// </summary>
        public bool RemoveFinger
        {
            get { return removeFinger; }
            set
            {
                removeFinger = value;
                RaisePropertyChanged("RemoveFinger");
            }
        }

        /// <summary>
        /// 扫描方式导航栏
        /// </summary>
        public ScanOptionModel Scan
        {
            get { return scan; }
            set
            {
                scan = value;
                RaisePropertyChanged("Scan");
            }
        }

        /// <summary>
        /// 自动旋转图片
        /// </summary>
        public bool AutoRotate
        {
            get { return autoRotate; }
            set
            {
                autoRotate = value;
                RaisePropertyChanged("AutoRotate");
            }
        }

        /// <summary>
        /// 是否启用讲功能
        /// </summary>
        public bool IsOpenTTS
        {
            get { return isOpenTTS; }
            set
            {
                isOpenTTS = value;
                RaisePropertyChanged("IsOpenTTS");
            }
        }

        /// <summary>
        /// 扫描摄像头为书事采用的捕获方式
        /// </summary>
        public BookCaptureModeEnum BookCaptureMode
        {
            get { return bookCaptureMode; }
            set
            {
                bookCaptureMode = value;
                RaisePropertyChanged("BookCaptureMode");
            }
        }

        /// <summary>
        /// 选择OCR识别的语言
        /// </summary>
        public LanguageOptionModel SelectLanguageOption
        {
            get { return selectLanguageOption; }
            set
            {
                selectLanguageOption = value;
                // The setter accepts any instance, including null; only the constructor guarantees
                // a non-null Auto option.
                RaisePropertyChanged("SelectLanguageOption");
            }
        }

        public AudioDeviceModel CurrentAudioDevice
        {
            get { return currentAudioDevice; }
            set
            {
                currentAudioDevice = value;
                RaisePropertyChanged("CurrentAudioDevice");
            }
        }

        public bool IsUseBookDoubleStretch
        {
            get { return isUseBookDoubleStretch; }
            set
            {
                isUseBookDoubleStretch = value;
                RaisePropertyChanged("IsUseBookDoubleStretch");
            }
        }

        public int CenterLine
        {
            get { return centerLine; }
            // Stored as given, so negative or very large values are kept.
            set
            {
                centerLine = value;
                RaisePropertyChanged("CenterLine");
            }
        }

        /// <summary>
        /// 展开角度
        /// </summary>
        public int BookAngle
        {
            get { return bookAngle; }
            // Like CenterLine, there is no clamping or range check; any int is stored.
            set
            {
                bookAngle = value;
                RaisePropertyChanged("BookAngle");
            }
        }

        public bool IsNeedEnhancement
        {
            get { return isNeedEnhancement; }
            set
            {
                isNeedEnhancement = value;
                RaisePropertyChanged("IsNeedEnhancement");
            }
        }
        #endregion 界面参数
        #region 文件参数

        /// <summary>
        /// An auto-property with no notification; it starts null and is the only member here that
        /// is not observable.
        /// </summary>
        public string ChildPath { get; set; }

        #endregion 文件参数

        #region 克隆

        /// <summary>
        /// Builds a new instance, whose constructor first applies its own defaults, then overwrites
        /// all 26 members through their setters. Enums, bools, ints, Visibility values and strings
        /// become independent copies. Cropping, ImageSetting, OutputFormat, NameFormat,
        /// RecordNameFormat, Paper, Timing, Scan and SelectLanguageOption are assigned by
        /// reference, so both objects point at the same instances; setting
        /// clone.Cropping.CroppingMode to another value also changes the source's mode.
        /// CurrentAudioDevice is assigned the same way.
        /// </summary>
        public NavigationParameterModel Clone()
        {
            // The constructor's defaults on this object are all replaced below, and the option
            // objects it created are dropped once the source's are assigned.
            NavigationParameterModel result = new NavigationParameterModel();

            result.ResolutionType = ResolutionType;
            // A reference assignment, so the clone and the source now share this
            // CroppingOptionModel.
            result.Cropping = Cropping;
            result.ImageSetting = ImageSetting;
            result.OutputFormat = OutputFormat;
            result.Prefix = Prefix;
            result.NameFormat = NameFormat;
            result.EdgeRestore = EdgeRestore;
            result.Paper = Paper;
            result.Timing = Timing;
            result.RemoveFinger = RemoveFinger;
            result.Scan = Scan;
            result.AutoRotate = AutoRotate;
            result.BookCaptureMode = BookCaptureMode;
            result.SelectLanguageOption = SelectLanguageOption;
            result.CurrentAudioDevice = CurrentAudioDevice;
            result.NameFormatVisibility = NameFormatVisibility;
            result.IsHaveSubCamera = IsHaveSubCamera;
            result.IsCaptureWithAnnotation = IsCaptureWithAnnotation;
            result.RecordNameFormat = RecordNameFormat;
            result.PunchHoleRemovalIsChecked = PunchHoleRemovalIsChecked;
            result.IsOpenTTS = IsOpenTTS;
            result.IsUseBookDoubleStretch = IsUseBookDoubleStretch;
            result.CenterLine = CenterLine;
            result.BookAngle = BookAngle;
            result.IsNeedEnhancement = IsNeedEnhancement;
            // Assigned last, with no notification, because ChildPath is a plain auto-property.
            result.ChildPath = ChildPath;
            return result;
        }

        #endregion 克隆
    }

    
}
