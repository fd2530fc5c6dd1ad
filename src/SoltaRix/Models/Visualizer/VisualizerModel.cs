/*
 * Holds the bindable state of one cell in the visualizer panel and the device calls made for it.
 * The constructor builds six localized rotation and flip options and selects the first.
 * Device-parameter methods talk to the camera through CamSDKHelper using Key and skip the call
 * while Key is negative, its default. Rotation and flip only set bound properties, whereas zoom,
 * pan, freeze and the video rectangle are abstract and supplied by a subclass such as
 * SDLRenderVisualModel. ResetAllPTZ chains those calls in a fixed order, CopyFrom moves state
 * between cells, and Dispose releases frames down through SubItems.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MToolKit.MVVM.Framework;
using SoltaRix.Enums.VP;
using SoltaRix.Enums.VideoManager;
using SoltaRix.Helpers;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels.VideoManager;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 画视面板中的一格(视频流或图片)；行容器的 SubItems 为同一行的各格。
    /// 渲染相关的操作由 ImageRenderVisualModel(图片渲染)与 SDLRenderVisualModel(SDL2渲染)实现。
    /// </summary>
    public abstract class VisualizerModel : ObservableObject, IRenderVisualizer
    {
        #region 构造

        /// <summary>
        /// The rotation list is built in a fixed order and its first entry, Zero, becomes the
        /// current option, so CurRotate is not null when construction ends.
        /// </summary>
        protected VisualizerModel(string uid)
        {
            this.uid = uid;
            // The order here is the menu order: the four angles, then Flip (which sets VideoScaleY
            // to -1) and Mirror (which sets VideoScaleX to -1), each with its language-package
            // key.
            wRateModels = new ObservableCollection<P4WRateModel>()
            {
                new P4WRateModel() { RateEnum = P4WRateEnum.Zero, DisplayKey = "Key_Visualizer_Rotate0" },
                new P4WRateModel() { RateEnum = P4WRateEnum.Ninety, DisplayKey = "Key_Visualizer_Rotate90" },
                new P4WRateModel() { RateEnum = P4WRateEnum.HundredEighty, DisplayKey = "Key_Visualizer_Rotate180" },
                new P4WRateModel() { RateEnum = P4WRateEnum.TwoHundredSeventy, DisplayKey = "Key_Visualizer_Rotate270" },
                new P4WRateModel() { RateEnum = P4WRateEnum.Flip, DisplayKey = "Key_Visualizer_VFlipText" },
                new P4WRateModel() { RateEnum = P4WRateEnum.Mirror, DisplayKey = "Key_Visualizer_HFlipText" }
            };
            foreach (var rate in wRateModels)
            {
                string name;
                // A key missing from the current package shows the key itself, e.g. an absent
                // "Key_Visualizer_Rotate90" is displayed as that string rather than as empty text.
                // The lookup runs only here, so switching language later does not refresh these
                // names.
                rate.DisplayName = LanguageHelper.CurrentPackage.TryGetValue(rate.DisplayKey, out name) ? name : rate.DisplayKey;
            }
            curRotate = wRateModels[0];
        }

        #endregion

        #region 属性

        /// <summary>
        /// Passed to the constructor and copied again by CopyFrom, so a cell built by
        /// SDLRenderVisualModel.CreateByParent keeps the parent's identifier.
        /// </summary>
        private string uid;
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string Uid
        {
            get { return uid; }
            set
            {
                uid = value;
                RaisePropertyChanged("Uid");
            }
        }

        /// <summary>
        /// Starts at -1, and each CamSDKHelper call in this class is skipped while Key is negative,
        /// so a cell with no device never reaches the SDK.
        /// </summary>
        private int key = -1;
        /// <summary>
        /// 设备索引
        /// </summary>
        public int Key
        {
            get { return key; }
            set
            {
                key = value;
                RaisePropertyChanged("Key");
            }
        }

        private int row;
        /// <summary>
        /// 所在行
        /// </summary>
        public int Row
        {
            get { return row; }
            set
            {
                row = value;
                RaisePropertyChanged("Row");
            }
        }

        private int col;
        /// <summary>
        /// 所在列
        /// </summary>
        public int Col
        {
            get { return col; }
            set
            {
                col = value;
                RaisePropertyChanged("Col");
            }
        }

        /// <summary>
        /// A row container keeps its cells here, and Dispose walks this list recursively. It starts
        /// empty rather than null, though the setter accepts null, which Dispose checks for.
        /// </summary>
        private ObservableCollection<VisualizerModel> subItems = new ObservableCollection<VisualizerModel>();
        /// <summary>
        /// 同一行内的子项
        /// </summary>
        public ObservableCollection<VisualizerModel> SubItems
        {
            get { return subItems; }
            set
            {
                subItems = value;
                RaisePropertyChanged("SubItems");
            }
        }

        /// <summary>
        /// Together with a non-negative Key this gates SetLampState, GetFrequency and SetFrequency;
        /// the two filter methods check only Key.
        /// </summary>
        private bool isVideoModel;
        /// <summary>
        /// 是否视频流(否则为图片)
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

        private bool isSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private bool isEmpty;
        /// <summary>
        /// 是否空白格
        /// </summary>
        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                isEmpty = value;
                RaisePropertyChanged("IsEmpty");
            }
        }

        private string imagePath;
        /// <summary>
        /// 图片路径(图片项)
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                RaisePropertyChanged("ImagePath");
            }
        }

        private bool isImageDispose;
        /// <summary>
        /// 图片是否已释放
        /// </summary>
        public bool IsImageDispose
        {
            get { return isImageDispose; }
            set
            {
                isImageDispose = value;
                RaisePropertyChanged("IsImageDispose");
            }
        }

        /// <summary>
        /// OriginalWidth, OriginalHeight and IsOriginalSizeChanged are plain state; GetVideoRect
        /// takes the original size as arguments rather than reading these.
        /// </summary>
        private double originalWidth;
        /// <summary>
        /// 原始宽度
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

        private double originalHeight;
        /// <summary>
        /// 原始高度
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

        private bool isOriginalSizeChanged;
        /// <summary>
        /// 原始尺寸是否改变
        /// </summary>
        public bool IsOriginalSizeChanged
        {
            get { return isOriginalSizeChanged; }
            set
            {
                isOriginalSizeChanged = value;
                RaisePropertyChanged("IsOriginalSizeChanged");
            }
        }

        /// <summary>
        /// Set by RefreshView and cleared to null by Dispose.
        /// </summary>
        private ImageSource frameSource;
        /// <summary>
        /// 当前显示的画面
        /// </summary>
        public ImageSource FrameSource
        {
            get { return frameSource; }
            set
            {
                frameSource = value;
                RaisePropertyChanged("FrameSource");
            }
        }

        private string deviceVid;
        /// <summary>
        /// 设备VID
        /// </summary>
        public string DeviceVid
        {
            get { return deviceVid; }
            set
            {
                deviceVid = value;
                RaisePropertyChanged("DeviceVid");
            }
        }

        private string devicePid;
        /// <summary>
        /// 设备PID
        /// </summary>
        public string DevicePid
        {
            get { return devicePid; }
            set
            {
                devicePid = value;
                RaisePropertyChanged("DevicePid");
            }
        }

        private DeviceModel sDevie;
        /// <summary>
        /// 对应的设备
        /// </summary>
        public DeviceModel SDevie
        {
            get { return sDevie; }
            set
            {
                sDevie = value;
                RaisePropertyChanged("SDevie");
            }
        }

        /// <summary>
        /// Starts null, unlike SubItems; nothing in this class keeps CurResolution inside this
        /// list.
        /// </summary>
        private ObservableCollection<ResolutionModel> resolutions;
        /// <summary>
        /// 分辨率集合
        /// </summary>
        public ObservableCollection<ResolutionModel> Resolutions
        {
            get { return resolutions; }
            set
            {
                resolutions = value;
                RaisePropertyChanged("Resolutions");
            }
        }

        private ResolutionModel curResolution;
        /// <summary>
        /// 当前分辨率
        /// </summary>
        public ResolutionModel CurResolution
        {
            get { return curResolution; }
            set
            {
                curResolution = value;
                RaisePropertyChanged("CurResolution");
            }
        }

        /// <summary>
        /// Resolution and camera settings start enabled until something turns them off.
        /// </summary>
        private bool resolutionEnabled = true;
        /// <summary>
        /// 分辨率可否设置
        /// </summary>
        public bool ResolutionEnabled
        {
            get { return resolutionEnabled; }
            set
            {
                resolutionEnabled = value;
                RaisePropertyChanged("ResolutionEnabled");
            }
        }

        private bool cameraSetEnabled = true;
        /// <summary>
        /// 摄像头设置可否使用
        /// </summary>
        public bool CameraSetEnabled
        {
            get { return cameraSetEnabled; }
            set
            {
                cameraSetEnabled = value;
                RaisePropertyChanged("CameraSetEnabled");
            }
        }

        private bool subMenuChecked;
        /// <summary>
        /// 子菜单是否打开
        /// </summary>
        public bool SubMenuChecked
        {
            get { return subMenuChecked; }
            set
            {
                subMenuChecked = value;
                RaisePropertyChanged("SubMenuChecked");
            }
        }

        /// <summary>
        /// The lamp, brightness, backlight and focus controls start collapsed, while the fit-screen
        /// button starts visible.
        /// </summary>
        private Visibility lampVisible = Visibility.Collapsed;
        /// <summary>
        /// 补光灯设置是否显示
        /// </summary>
        public Visibility LampVisible
        {
            get { return lampVisible; }
            set
            {
                lampVisible = value;
                RaisePropertyChanged("LampVisible");
            }
        }

        /// <summary>
        /// Filled by SetLampState, which casts the integer level read from the device straight to
        /// this enum, so a level with no named member still becomes a LampState value.
        /// </summary>
        private LampState lampState;
        /// <summary>
        /// 补光灯档位
        /// </summary>
        public LampState LampState
        {
            get { return lampState; }
            set
            {
                lampState = value;
                RaisePropertyChanged("LampState");
            }
        }

        private string lampLevelText;
        /// <summary>
        /// 补光灯档位文字
        /// </summary>
        public string LampLevelText
        {
            get { return lampLevelText; }
            set
            {
                lampLevelText = value;
                RaisePropertyChanged("LampLevelText");
            }
        }

        private Visibility brightnessVisible = Visibility.Collapsed;
        /// <summary>
        /// 亮度设置是否显示
        /// </summary>
        public Visibility BrightnessVisible
        {
            get { return brightnessVisible; }
            set
            {
                brightnessVisible = value;
                RaisePropertyChanged("BrightnessVisible");
            }
        }

        private bool isOpenBrightness;
        /// <summary>
        /// 亮度设置是否打开
        /// </summary>
        public bool IsOpenBrightness
        {
            get { return isOpenBrightness; }
            set
            {
                isOpenBrightness = value;
                RaisePropertyChanged("IsOpenBrightness");
            }
        }

        /// <summary>
        /// Brightness and backlight each carry a value, default, minimum and maximum, all starting
        /// at 0; nothing in this class clamps the value into its range.
        /// </summary>
        private double brightnessValue;
        /// <summary>
        /// 亮度
        /// </summary>
        public double BrightnessValue
        {
            get { return brightnessValue; }
            set
            {
                brightnessValue = value;
                RaisePropertyChanged("BrightnessValue");
            }
        }

        private double defaultBrightness;
        /// <summary>
        /// 默认亮度
        /// </summary>
        public double DefaultBrightness
        {
            get { return defaultBrightness; }
            set
            {
                defaultBrightness = value;
                RaisePropertyChanged("DefaultBrightness");
            }
        }

        private double minBrightness;
        /// <summary>
        /// 最小亮度
        /// </summary>
        public double MinBrightness
        {
            get { return minBrightness; }
            set
            {
                minBrightness = value;
                RaisePropertyChanged("MinBrightness");
            }
        }

        private double maxBrightness;
        /// <summary>
        /// 最大亮度
        /// </summary>
        public double MaxBrightness
        {
            get { return maxBrightness; }
            set
            {
                maxBrightness = value;
                RaisePropertyChanged("MaxBrightness");
            }
        }

        private Visibility backLightVisible = Visibility.Collapsed;
        /// <summary>
        /// 背光设置是否显示
        /// </summary>
        public Visibility BackLightVisible
        {
            get { return backLightVisible; }
            set
            {
                backLightVisible = value;
                RaisePropertyChanged("BackLightVisible");
            }
        }

        private bool isOpenBacklight;
        /// <summary>
        /// 背光设置是否打开
        /// </summary>
        public bool IsOpenBacklight
        {
            get { return isOpenBacklight; }
            set
            {
                isOpenBacklight = value;
                RaisePropertyChanged("IsOpenBacklight");
            }
        }

        private double backlightValue;
        /// <summary>
        /// 背光
        /// </summary>
        public double BacklightValue
        {
            get { return backlightValue; }
            set
            {
                backlightValue = value;
                RaisePropertyChanged("BacklightValue");
            }
        }

        private double defaultBacklightValue;
        /// <summary>
        /// 默认背光
        /// </summary>
        public double DefaultBacklightValue
        {
            get { return defaultBacklightValue; }
            set
            {
                defaultBacklightValue = value;
                RaisePropertyChanged("DefaultBacklightValue");
            }
        }

        private double minBacklight;
        /// <summary>
        /// 最小背光
        /// </summary>
        public double MinBacklight
        {
            get { return minBacklight; }
            set
            {
                minBacklight = value;
                RaisePropertyChanged("MinBacklight");
            }
        }

        private double maxBacklight;
        /// <summary>
        /// 最大背光
        /// </summary>
        public double MaxBacklight
        {
            get { return maxBacklight; }
            set
            {
                maxBacklight = value;
                RaisePropertyChanged("MaxBacklight");
            }
        }

        /// <summary>
        /// Focus support is held both as a bool and as a Visibility, and neither setter updates the
        /// other.
        /// </summary>
        private bool isShowFous;
        /// <summary>
        /// 是否可对焦
        /// </summary>
        public bool IsShowFous
        {
            get { return isShowFous; }
            set
            {
                isShowFous = value;
                RaisePropertyChanged("IsShowFous");
            }
        }

        private Visibility focusVisibility = Visibility.Collapsed;
        /// <summary>
        /// 对焦按钮是否显示
        /// </summary>
        public Visibility FocusVisibility
        {
            get { return focusVisibility; }
            set
            {
                focusVisibility = value;
                RaisePropertyChanged("FocusVisibility");
            }
        }

        private Visibility fitScreenVisible = Visibility.Visible;
        /// <summary>
        /// 适应屏幕按钮是否显示
        /// </summary>
        public Visibility FitScreenVisible
        {
            get { return fitScreenVisible; }
            set
            {
                fitScreenVisible = value;
                RaisePropertyChanged("FitScreenVisible");
            }
        }

        private bool isDeviceScale;
        /// <summary>
        /// 是否设备(硬件)缩放
        /// </summary>
        public bool IsDeviceScale
        {
            get { return isDeviceScale; }
            set
            {
                isDeviceScale = value;
                RaisePropertyChanged("IsDeviceScale");
            }
        }

        /// <summary>
        /// DeviceScale and its bounds are plain values here; no method in this class reads or
        /// clamps them.
        /// </summary>
        private int deviceScale;
        /// <summary>
        /// 设备缩放值
        /// </summary>
        public int DeviceScale
        {
            get { return deviceScale; }
            set
            {
                deviceScale = value;
                RaisePropertyChanged("DeviceScale");
            }
        }

        private int minDeviceScale;
        /// <summary>
        /// 设备缩放最小值
        /// </summary>
        public int MinDeviceScale
        {
            get { return minDeviceScale; }
            set
            {
                minDeviceScale = value;
                RaisePropertyChanged("MinDeviceScale");
            }
        }

        private int maxDeviceScale;
        /// <summary>
        /// 设备缩放最大值
        /// </summary>
        public int MaxDeviceScale
        {
            get { return maxDeviceScale; }
            set
            {
                maxDeviceScale = value;
                RaisePropertyChanged("MaxDeviceScale");
            }
        }

        /// <summary>
        /// Scale and MinScale both start at 1, so a new cell begins at the minimum;
        /// SDLRenderVisualModel clamps every change between MinScale and 3 and resets to MinScale,
        /// not to 1, on a view reset.
        /// </summary>
        private double scale = 1;
        /// <summary>
        /// 软件缩放比例
        /// </summary>
        public double Scale
        {
            get { return scale; }
            set
            {
                scale = value;
                RaisePropertyChanged("Scale");
            }
        }

        private double minScale = 1;
        /// <summary>
        /// 最小缩放比例
        /// </summary>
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
        /// OffsetX and OffsetY accumulate pans made through OffsetView in SDLRenderVisualModel and
        /// go back to 0 through ResetLocaltionByKey.
        /// </summary>
        private double offsetX;
        /// <summary>
        /// 软件平移X
        /// </summary>
        public double OffsetX
        {
            get { return offsetX; }
            set
            {
                offsetX = value;
                RaisePropertyChanged("OffsetX");
            }
        }

        private double offsetY;
        /// <summary>
        /// 软件平移Y
        /// </summary>
        public double OffsetY
        {
            get { return offsetY; }
            set
            {
                offsetY = value;
                RaisePropertyChanged("OffsetY");
            }
        }

        private bool isSoftZoomDisabled;
        /// <summary>
        /// 是否禁用软件缩放
        /// </summary>
        public bool IsSoftZoomDisabled
        {
            get { return isSoftZoomDisabled; }
            set
            {
                isSoftZoomDisabled = value;
                RaisePropertyChanged("IsSoftZoomDisabled");
            }
        }

        private bool isOneToOne;
        /// <summary>
        /// 是否1:1显示
        /// </summary>
        public bool IsOneToOne
        {
            get { return isOneToOne; }
            set
            {
                isOneToOne = value;
                RaisePropertyChanged("IsOneToOne");
            }
        }

        private bool isOneToOneDisable;
        /// <summary>
        /// 1:1是否禁用
        /// </summary>
        public bool IsOneToOneDisable
        {
            get { return isOneToOneDisable; }
            set
            {
                isOneToOneDisable = value;
                RaisePropertyChanged("IsOneToOneDisable");
            }
        }

        /// <summary>
        /// Rotate holds the angle itself, while CurRotate is the selected menu option; SetAngle,
        /// Mirror and Flip change Rotate but leave CurRotate as it was.
        /// </summary>
        private int rotate;
        /// <summary>
        /// 旋转角度
        /// </summary>
        public int Rotate
        {
            get { return rotate; }
            set
            {
                rotate = value;
                RaisePropertyChanged("Rotate");
            }
        }

        private P4WRateModel curRotate;
        /// <summary>
        /// 当前旋转选项
        /// </summary>
        public P4WRateModel CurRotate
        {
            get { return curRotate; }
            set
            {
                curRotate = value;
                RaisePropertyChanged("CurRotate");
            }
        }

        /// <summary>
        /// CopyFrom replaces this with the parent's collection, so both cells then share the same
        /// option objects, and the copied CurRotate still points into that shared list.
        /// </summary>
        private ObservableCollection<P4WRateModel> wRateModels;
        /// <summary>
        /// 旋转选项
        /// </summary>
        public ObservableCollection<P4WRateModel> WRateModels
        {
            get { return wRateModels; }
            set
            {
                wRateModels = value;
                RaisePropertyChanged("WRateModels");
            }
        }

        private bool isDisableRotateSet;
        /// <summary>
        /// 旋转设置是否禁用
        /// </summary>
        public bool IsDisableRotateSet
        {
            get { return isDisableRotateSet; }
            set
            {
                isDisableRotateSet = value;
                RaisePropertyChanged("IsDisableRotateSet");
            }
        }

        /// <summary>
        /// VideoScaleX and VideoScaleY are set to 1 or -1 by SetAngle, Mirror and Flip; after any
        /// of those calls at most one of them is -1.
        /// </summary>
        private double videoScaleX = 1;
        /// <summary>
        /// 视频水平翻转(-1)
        /// </summary>
        public double VideoScaleX
        {
            get { return videoScaleX; }
            set
            {
                videoScaleX = value;
                RaisePropertyChanged("VideoScaleX");
            }
        }

        private double videoScaleY = 1;
        /// <summary>
        /// 视频垂直翻转(-1)
        /// </summary>
        public double VideoScaleY
        {
            get { return videoScaleY; }
            set
            {
                videoScaleY = value;
                RaisePropertyChanged("VideoScaleY");
            }
        }

        /// <summary>
        /// ImageScaleX/Y and IsChangeX/Y are plain state; SetAngle, Mirror and Flip change only the
        /// video pair.
        /// </summary>
        private double imageScaleX = 1;
        /// <summary>
        /// 图片水平翻转(-1)
        /// </summary>
        public double ImageScaleX
        {
            get { return imageScaleX; }
            set
            {
                imageScaleX = value;
                RaisePropertyChanged("ImageScaleX");
            }
        }

        private double imageScaleY = 1;
        /// <summary>
        /// 图片垂直翻转(-1)
        /// </summary>
        public double ImageScaleY
        {
            get { return imageScaleY; }
            set
            {
                imageScaleY = value;
                RaisePropertyChanged("ImageScaleY");
            }
        }

        private bool isChangeX;
        /// <summary>
        /// 是否已水平翻转
        /// </summary>
        public bool IsChangeX
        {
            get { return isChangeX; }
            set
            {
                isChangeX = value;
                RaisePropertyChanged("IsChangeX");
            }
        }

        private bool isChangeY;
        /// <summary>
        /// 是否已垂直翻转
        /// </summary>
        public bool IsChangeY
        {
            get { return isChangeY; }
            set
            {
                isChangeY = value;
                RaisePropertyChanged("IsChangeY");
            }
        }

        /// <summary>
        /// SetFreeZeen in SDLRenderVisualModel acts on the renderer and does not set this flag.
        /// </summary>
        private bool isFreenZeenVideo;
        /// <summary>
        /// 是否冻结画面(内存多副本)
        /// </summary>
        public bool IsFreenZeenVideo
        {
            get { return isFreenZeenVideo; }
            set
            {
                isFreenZeenVideo = value;
                RaisePropertyChanged("IsFreenZeenVideo");
            }
        }

        private bool isDisableFreeZeenBox;
        /// <summary>
        /// 冻结按钮是否禁用
        /// </summary>
        public bool IsDisableFreeZeenBox
        {
            get { return isDisableFreeZeenBox; }
            set
            {
                isDisableFreeZeenBox = value;
                RaisePropertyChanged("IsDisableFreeZeenBox");
            }
        }

        /// <summary>
        /// A new cell starts with filters disabled.
        /// </summary>
        private bool isDisableVideoFilter = true;
        /// <summary>
        /// 滤镜是否禁用
        /// </summary>
        public bool IsDisableVideoFilter
        {
            get { return isDisableVideoFilter; }
            set
            {
                isDisableVideoFilter = value;
                RaisePropertyChanged("IsDisableVideoFilter");
            }
        }

        /// <summary>
        /// Filled by GetFrequency and SetFrequency.
        /// </summary>
        private DeviceFrequency frequency;
        /// <summary>
        /// 电源频率
        /// </summary>
        public DeviceFrequency Frequency
        {
            get { return frequency; }
            set
            {
                frequency = value;
                RaisePropertyChanged("Frequency");
            }
        }

        private bool isSupportFrequency;
        /// <summary>
        /// 是否支持频率设置
        /// </summary>
        public bool IsSupportFrequency
        {
            get { return isSupportFrequency; }
            set
            {
                isSupportFrequency = value;
                RaisePropertyChanged("IsSupportFrequency");
            }
        }

        private Thickness toolBDMargin;
        /// <summary>
        /// 工具栏边距
        /// </summary>
        public Thickness ToolBDMargin
        {
            get { return toolBDMargin; }
            set
            {
                toolBDMargin = value;
                RaisePropertyChanged("ToolBDMargin");
            }
        }

        private ImageBrush popImageBrush = new ImageBrush();
        /// <summary>
        /// 子菜单弹出框背景
        /// </summary>
        public ImageBrush PopImageBrush
        {
            get { return popImageBrush; }
            set
            {
                popImageBrush = value;
                RaisePropertyChanged("PopImageBrush");
            }
        }

        /// <summary>
        /// The submenu popup opens below its target by default.
        /// </summary>
        private PlacementMode placement = PlacementMode.Bottom;
        /// <summary>
        /// 子菜单弹出位置
        /// </summary>
        public PlacementMode Placement
        {
            get { return placement; }
            set
            {
                placement = value;
                RaisePropertyChanged("Placement");
            }
        }

        private bool isSubMenuDisabled;
        /// <summary>
        /// 子菜单是否禁用(录像时)
        /// </summary>
        public bool IsSubMenuDisabled
        {
            get { return isSubMenuDisabled; }
            set
            {
                isSubMenuDisabled = value;
                RaisePropertyChanged("IsSubMenuDisabled");
            }
        }

        /// <summary>
        /// A new cell gets its own crop frame, but Clone and CopyFrom pass the same instance on, so
        /// after a copy moving one cell's crop corners moves the other's too.
        /// </summary>
        private VisualCroppingModel croppingModel = new VisualCroppingModel();
        /// <summary>
        /// 手动裁切框
        /// </summary>
        public VisualCroppingModel CroppingModel
        {
            get { return croppingModel; }
            set
            {
                croppingModel = value;
                RaisePropertyChanged("CroppingModel");
            }
        }

        private PointCollection desktopDetectPoints;
        /// <summary>
        /// 桌面检测到的四边形(图片渲染，预览画面的像素坐标)，未检测时为空
        /// </summary>
        public PointCollection DesktopDetectPoints
        {
            get { return desktopDetectPoints; }
            set
            {
                desktopDetectPoints = value;
                RaisePropertyChanged("DesktopDetectPoints");
            }
        }

        #endregion

        #region 设备参数

        /// <summary>
        /// 从设备读取补光灯档位
        /// </summary>
        public void SetLampState()
        {
            // The integer level written by the SDK call is cast straight to LampState with no
            // range check.
            if (!IsVideoModel || Key < 0) return;
            int level = 0;
            CamSDKHelper.camGetLamp(Key, ref level);
            LampState = (LampState)level;
        }

        /// <summary>
        /// 从设备读取电源频率(VideoProcAmp PowerLineFrequency=13)
        /// </summary>
        public void GetFrequency()
        {
            if (!IsVideoModel || Key < 0) return;
            int min = 0, max = 0, value = 0, def = 0, flag = 0;
            // Only the current value is used; the minimum, maximum, default and flag are read and
            // dropped, and the value is cast straight to DeviceFrequency.
            CamSDKHelper.camGetVideoParameter(Key, 0, 13, ref min, ref max, ref value, ref def, ref flag);
            Frequency = (DeviceFrequency)value;
        }

        /// <summary>
        /// 设置电源频率 1:50Hz 2:60Hz
        /// </summary>
        public void SetFrequency(DeviceFrequency frequency)
        {
            if (!IsVideoModel || Key < 0) return;
            CamSDKHelper.camSetVideoParameter(Key, 0, 13, (int)frequency, 2);
            Frequency = frequency;
            //设备重置后 DeviceListOps 以设备的 Frequency 恢复频率
            var device = DeviceListOps.Instance.DeviceList.FirstOrDefault(o => o.CurrentDevice?.Key == Key);
            // Only the first list entry whose CurrentDevice has this Key is updated; entries with
            // no CurrentDevice never match because of the null-conditional compare, and with no
            // match only this cell's Frequency changes.
            if (device != null) device.Frequency = (int)frequency;
        }

        /// <summary>
        /// 读取设备的辅助阅读(滤镜)模式
        /// </summary>
        public VideoFilterEnum GetVideoFilter()
        {
            // With a negative Key this returns (VideoFilterEnum)0, since type keeps its initial 0;
            // unlike the lamp and frequency methods it does not require IsVideoModel.
            int type = 0;
            if (Key >= 0)
            {
                CamSDKHelper.camGetAssistedReading(Key, ref type);
            }
            return (VideoFilterEnum)type;
        }

        /// <summary>
        /// 设置设备的辅助阅读(滤镜)模式
        /// </summary>
        public void SetVideoFilter(VideoFilterEnum filter)
        {
            if (Key < 0) return;
            CamSDKHelper.camSetAssistedReading(Key, (int)filter);
            // VideoFilter changes only here, since its setter is private; with a negative Key the
            // method returns before both the device call and this assignment.
            VideoFilter = filter;
        }

        /// <summary>
        /// 当前设置的滤镜(拍照时对图片做同样的处理)
        /// </summary>
        public VideoFilterEnum VideoFilter { get; private set; }

        /// <summary>
        /// 复位缩放与平移，保留旋转角度
        /// </summary>
        public void ResetAllPTZ(int devKey, int rotate)
        {
            // The order matters: the view reset runs first and SetAngle last, and SetAngle also
            // sets VideoScaleX and VideoScaleY back to 1, so a mirror or flip is cleared while the
            // passed rotate is applied. IsOneToOne is cleared here and again by
            // SetViewOrignal(false) in SDLRenderVisualModel.
            IsOneToOne = false;
            SetViewOrignal(devKey, false);
            ResetLocaltionByKey(devKey);
            SetAngle(devKey, rotate);
        }

        /// <summary>
        /// 全屏切换或分辨率变更后复位画面(不改变本格所选的设备 SDevie)
        /// </summary>
        /// <param name="device">主设备</param>
        /// <param name="isFullScreen">是否全屏</param>
        public void InitilizationSubCamera(MainDevice device, bool isFullScreen)
        {
            if (device == null || device.CurrentDevice == null) return;
            // Returns early when the device or its current device is null; otherwise resets scale
            // and offsets through SetViewOpmation with the current device's key, which in
            // SDLRenderVisualModel also calls SDL2_WindowResize.
            SetViewOpmation(device.CurrentDevice.Key);
        }

        #endregion

        #region 复制/释放

        /// <summary>
        /// 浅复制
        /// </summary>
        public VisualizerModel Clone()
        {
            // MemberwiseClone copies field values, so the copy keeps the runtime subclass type and
            // shares SubItems, Resolutions, the rotation options, CroppingModel, the brush and
            // FrameSource with the original.
            return (VisualizerModel)MemberwiseClone();
        }

        /// <summary>
        /// 从另一格复制属性
        /// </summary>
        protected void CopyFrom(VisualizerModel parent)
        {
            // typeof(VisualizerModel) fixes the property list to this class and its bases, so
            // properties added only in a subclass are not copied, while the parent may be of any
            // subclass. Each value goes through its setter, so every copied property raises its
            // change notification, and reference values such as SubItems and CroppingModel end up
            // shared.
            foreach (var property in typeof(VisualizerModel).GetProperties())
            {
                if (property.CanRead && property.CanWrite)
                {
                    property.SetValue(this, property.GetValue(parent));
                }
            }
        }

        /// <summary>
        /// 释放画面
        /// </summary>
        public virtual void Dispose()
        {
            // The frame is dropped and IsImageDispose set before the children are visited, so
            // listeners see this cell released first; each child in SubItems then disposes its own
            // children in turn.
            FrameSource = null;
            IsImageDispose = true;
            if (SubItems != null)
            {
                foreach (var item in SubItems)
                {
                    item.Dispose();
                }
            }
        }

        #endregion

        #region IRenderVisualizer

        public void SetAngle(int devKey, int angle)
        {
            // Both scale factors go back to 1 before the angle is stored, so rotating always
            // clears a mirror or flip; e.g. after Mirror, SetAngle(key, 90) leaves VideoScaleX 1
            // and Rotate 90. devKey is not used.
            VideoScaleX = 1;
            VideoScaleY = 1;
            Rotate = angle;
        }

        public void Mirror(int devKey)
        {
            // Mirror and Flip both reset Rotate to 0 and set only their own axis to -1, so they
            // exclude each other: Flip after Mirror leaves X at 1 and Y at -1, and repeating
            // Mirror does not undo it.
            Rotate = 0;
            VideoScaleY = 1;
            VideoScaleX = -1;
        }

        public void Flip(int devKey)
        {
            Rotate = 0;
            VideoScaleX = 1;
            VideoScaleY = -1;
        }

        /// <summary>
        /// 图片渲染显示帧；SDL 直接渲染设备画面，帧只留给鸟瞰图
        /// </summary>
        public void RefreshView(ImageSource imageSource)
        {
            FrameSource = imageSource;
        }

        public abstract double SoftZoom(int type, int devKey, ref double currentScale);

        public abstract Rectangle GetVideoRect(int devKey, double orignalWidth, double orignalHeight);

        public abstract void OffsetView(bool isMain, ref double offsetX, ref double offsetY);

        public abstract void SetFreeZeen(MainDevice dv, int winKey, bool isFreeZeen);

        public abstract void SetViewOrignal(int devKey, bool isOrignal);

        public abstract void ResetLocaltionByKey(int devKey);

        public abstract void SetViewOpmation(int devKey);

        public abstract P4WRateEnum GetCurrentAngleByKey(int devKey);

        public abstract void SetScaleByAnyCenter(int devKey, double centerX, double centerY, double scaleValue);

        #endregion
    }
}
