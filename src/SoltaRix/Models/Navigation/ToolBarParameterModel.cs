/*
 * Holds the bindable state of a toolbar: visibility and enabled flags for its buttons, the current
 * drawing, mask, text and pen settings, and a few layout values. Each property writes its private
 * field and then raises a change notification through the inherited RaisePropertyChanged. Most
 * setters notify on every assignment, but SubCameraEnable, ChangA3A4Visibility and the five
 * magnifier properties return early when the value is unchanged. ThicknessValue clamps its input,
 * and several setters reach outside the model: IsCheckedMask updates the visualizer's IsCanvasEdit
 * through ViewModelLocator, CurDisappearinTime calls SetPen on the ToolBarViewModel, and the five
 * font setters publish a DarwTypeEventArg through EventAggregator. The mask setter reads DrawType,
 * so when both change together, set DrawType before clearing the mask.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models.ExecuteModel;
using SoltaRix.Models.Visualizer;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.ToolBar;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    /// <summary>
    /// 工具栏参数模型
    /// </summary>
    public class ToolBarParameterModel : ObservableObject
    {
        #region private property

        /// <summary>
        /// Backing field for Navigation. It has no initializer, so it starts at the enum's zero
        /// value until a caller assigns it.
        /// </summary>
        private NavigationEnum navigation;

        /// <summary>
        /// Backing field for FigTransVisible. It starts Collapsed, so that toolbar element is
        /// hidden until something sets it to Visible.
        /// </summary>
        private Visibility figTransVisible = Visibility.Collapsed;

        /// <summary>
        /// Backing field for IsOpenMouseByFigTrans. It starts true, unlike most of the boolean
        /// flags in this class, which start false.
        /// </summary>
        private bool isOpenMouseByFigTrans = true;

        /// <summary>
        /// 工具条背影
        /// </summary>
        private Visibility mainVisibility = Visibility.Collapsed;

        /// <summary>
        /// 底光
        /// </summary>
        private Visibility lightCtrlVisible = Visibility.Visible;

        /// <summary>
        /// 左转
        /// </summary>
        private Visibility leftRotateVisibility = Visibility.Visible;

        /// <summary>
        /// 右转
        /// </summary>
        private Visibility rightRotateVisibility = Visibility.Visible;

        /// <summary>
        /// 缩小
        /// </summary>
        private Visibility zoomOutVisibility = Visibility.Visible;

        /// <summary>
        /// 放大
        /// </summary>
        private Visibility zoomInVisibility = Visibility.Visible;

        /// <summary>
        /// 水印
        /// </summary>
        private Visibility watermarkVisibility = Visibility.Visible;

        /// <summary>
        /// 最大化按钮
        /// </summary>
        private Visibility fullWindowVisibility = Visibility.Collapsed;

        /// <summary>
        /// 最大化按钮是否可用
        /// </summary>
        private bool fullWindowEnable = true;

        /// <summary>
        /// 副相机开关，允许打开为True，不允许打开为False
        /// </summary>
        private bool subCameraEnable;

        /// <summary>
        /// 条码
        /// </summary>
        private Visibility barcodeVisibility = Visibility.Collapsed;

        /// <summary>
        /// 手工裁剪
        /// </summary>
        private Visibility manualCroppingVisibility = Visibility.Collapsed;

        /// <summary>
        /// 是否进行手动抠边
        /// </summary>
        private bool isManualCropping = false;

        /// <summary>
        /// 条形码：参数控制按钮显示  For UCM1289 20161216
        /// </summary>
        private bool isShowRegScanBtn = false;

        /// <summary>
        /// 条形码：参数控制按钮显示  For UCM1289 20161216
        /// </summary>
        private bool isChekcedRegScan = false;

        /// <summary>
        /// 底光
        /// </summary>
        private bool isOpenLightCrt = false;

        /// <summary>
        /// A3,A4切换是否可用
        /// </summary>
        private bool isA3OrA4 = true;

        /// <summary>
        /// 图书抠边
        /// </summary>
        private Visibility changA3A4Visibility;

        /// <summary>
        /// 图书抠边
        /// </summary>
        private Visibility bookManualCropingVisibility = Visibility.Collapsed;

        /// <summary>
        /// 图像马赛克
        /// </summary>
        private Visibility addMosaicVisibility = Visibility.Collapsed;

        /// <summary>
        /// 马赛克按钮可用
        /// </summary>
        private bool isMosaicEnabled = true;

        /// <summary>
        /// 副相机展板是否开启
        /// </summary>
        private bool isOpenSubCamera = false;

        /// <summary>
        /// 显示副相机展板
        /// </summary>
        private bool isCanShowSubCamera = false;

        /// <summary>
        /// 副相机按钮的显示隐藏，兼职控制，不想动XAML中样式的显示和隐藏，因为会被触发事件覆盖[NullReferenceException]
        /// </summary>
        private Visibility subCameraVisibility;

        /// <summary>
        /// 副相机按钮，用于控制副相机开启关闭的按钮显示隐藏
        /// </summary>
        private Visibility subCameraSettingVisibility = Visibility.Collapsed;

        /// <summary>
        /// 导航参数
        /// </summary>
        private NavigationParameterModel navigationParameterModel = new NavigationParameterModel();

        /// <summary>
        /// 水印
        /// </summary>
        private WatermarkParameterModel watermark = new WatermarkParameterModel();

        /// <summary>
        /// 旋转角度
        /// </summary>
        private double angle = 0;

        /// <summary>
        /// 图书抠边是否选中
        /// </summary>
        private bool bookManualCropingChecked = false;

        /// <summary>
        /// 是否开启网格线
        /// </summary>
        private bool isOpenGirdLines;

        /// <summary>
        /// 当前幕模式，增加时就不能出现时那个
        /// </summary>
        private CurTainType curTainType;

        /// <summary>
        /// 冻结影像
        /// </summary>
        private Visibility freezeVideoVisibility = Visibility.Collapsed;

        /// <summary>
        /// 解冻影像
        /// </summary>
        private Visibility unFreezeVideoVisibility = Visibility.Collapsed;

        /// <summary>
        /// 放大镜
        /// </summary>
        private Visibility magnifierVisibility = Visibility.Collapsed;

        /// <summary>
        /// 是否开启放大镜
        /// </summary>
        private bool isOpenMagnifier;

        /// <summary>
        /// 放大镜窗体是否开启
        /// </summary>
        private bool isOpenMagnifierPopup;

        /// <summary>
        /// 放大镜最小
        /// </summary>
        private bool minMagnifierScale;

        /// <summary>
        /// 放大镜中等
        /// </summary>
        private bool midMagnifierScale;

        /// <summary>
        /// 放大镜最大
        /// </summary>
        private bool maxMagnifierScale;

        /// <summary>
        /// 长方形标注
        /// </summary>
        private Visibility rectangleVisibility = Visibility.Collapsed;

        /// <summary>
        /// 直线标注
        /// </summary>
        private Visibility straightLineVisibility = Visibility.Collapsed;

        /// <summary>
        /// 箭头标注
        /// </summary>
        private Visibility arrowVisibility = Visibility.Collapsed;

        /// <summary>
        /// 画笔标注
        /// </summary>
        private Visibility pencilVisibility = Visibility.Collapsed;

        /// <summary>
        /// 输入文本
        /// </summary>
        private Visibility inputTextVisibility = Visibility.Collapsed;

        /// <summary>
        /// 橡皮擦
        /// </summary>
        private Visibility eraserVisibility = Visibility.Collapsed;

        /// <summary>
        /// 回滚
        /// </summary>
        private Visibility backVisibility = Visibility.Collapsed;

        /// <summary>
        /// 画中画按钮可见
        /// </summary>
        private Visibility pipBtnVisible = Visibility.Collapsed;

        /// <summary>
        /// 分屏
        /// </summary>
        private Visibility screenSplitBtnVisible;

        /// <summary>
        /// 标注工具栏是否可用
        /// </summary>
        private bool isCanvasSelectEnable = false;

        /// <summary>
        /// 当前标注类型
        /// </summary>
        private DrawTypeEnum drawType;

        /// <summary>
        /// 上次设置橡皮擦大小
        /// </summary>
        private double lastSettingEraserSize;

        /// <summary>
        /// 上次选中图形变换
        /// </summary>
        private bool isFigTransChecked;

        /// <summary>
        /// 上次选中移动
        /// </summary>
        private bool isMoveChecked;

        /// <summary>
        /// 上次选中选择
        /// </summary>
        private bool isSelectChecked;

        /// <summary>
        /// 上次选中矩形
        /// </summary>
        private bool isRectChecked;

        /// <summary>
        /// 上次选中箭头
        /// </summary>
        private bool isArrowChecked;

        /// <summary>
        /// 上次选中画笔
        /// </summary>
        private bool isPenChecked;

        /// <summary>
        /// 上次选中输入文本
        /// </summary>
        private bool isInputChecked;

        /// <summary>
        /// 上次选中橡皮擦
        /// </summary>
        private bool isEraserChecked;

        /// <summary>
        /// 缩放区域
        /// </summary>
        private GridLength gridLength = new GridLength(1, GridUnitType.Star);

        /// <summary>
        /// 中心对齐
        /// </summary>
        private VerticalAlignment gridVerticalAlignment = VerticalAlignment.Stretch;

        /// <summary>
        /// 工具栏背景色
        /// </summary>
        private SolidColorBrush toolbarGridBrush = Brushes.Silver;

        /// <summary>
        /// 是否开启可视化模式
        /// </summary>
        private bool isVisual = false;

        /// <summary>
        /// 是否开启画中画
        /// </summary>
        private bool isOpenPIP;

        /// <summary>
        /// 判断分割控件是否选中
        /// </summary>
        private bool isVisualSplitChecked;

        /// <summary>
        /// 可视化布局方式
        /// </summary>
        private VisualPreviewEnum lSVisualPreviewStyle = VisualPreviewEnum.LeftRightSplit;

        /// <summary>
        /// 幕模式是否选中
        /// </summary>
        private bool isCurTain;

        /// <summary>
        /// 遮蔽
        /// </summary>
        private bool isCheckedMask;

        /// <summary>
        /// 遮蔽类型
        /// </summary>
        private MaskEnum maskType = MaskEnum.RectMask;

        /// <summary>
        /// 画线类型
        /// </summary>
        private VPLineTypeEnum lSLineType = VPLineTypeEnum.Line;

        /// <summary>
        /// 图形模式
        /// </summary>
        private VPShapeTypeEnum lSShapeType = VPShapeTypeEnum.Rect;

        /// <summary>
        /// 是否开启图形模式
        /// </summary>
        private bool isShapeChecked;

        /// <summary>
        /// 粗细值
        /// </summary>
        private double thicknessValue = 5;

        /// <summary>
        /// 是否开启选择粗细
        /// </summary>
        private bool isThickSizeChecked;

        /// <summary>
        /// 是否开启选择颜色
        /// </summary>
        private bool isThickColorChecked;

        /// <summary>
        /// 粗细颜色
        /// </summary>
        private string thickColor = "#FFFF0000";

        /// <summary>
        /// 笔状态
        /// </summary>
        private PenStateEnum penState;

        /// <summary>
        /// 当前选择画笔主题，用于控制保存数据Enum下的Int[笔主题已提前保存]
        /// </summary>
        private DisappearinTimeModel curDisappearinTime;

        /// <summary>
        /// 更改当前字体，是否为常用字体
        /// </summary>
        private FontFamilyModel curFontFamily = new FontFamilyModel(System.Windows.Media.Fonts.SystemFontFamilies.FirstOrDefault(c => c.Source == "Microsoft YaHei") ?? new FontFamily("Microsoft YaHei"));

        /// <summary>
        /// 当前文本大小，用于输入文本[默认36.0]
        /// </summary>
        private FontSizeModel curFontSize = new FontSizeModel(36);

        /// <summary>
        /// 是否加粗
        /// </summary>
        private bool isFontBold;

        /// <summary>
        /// 是否斜体
        /// </summary>
        private bool isFontItalics;

        /// <summary>
        /// 是否下划线
        /// </summary>
        private bool isFontUnderLine;

        /// <summary>
        /// 分割工具栏数量【小X小】
        /// </summary>
        private int splitGridNum;

        /// <summary>
        /// 分割工具栏显示的行小标
        /// </summary>
        private int splitGridIndex;

        /// <summary>
        /// 分割栏是否可见
        /// </summary>
        private Visibility splitGirdVisible;

        /// <summary>
        /// 电子白板辅助按钮状态
        /// </summary>
        private WhiteBorderStateEnum whiteBorderState;

        #endregion

        public Visibility FigTransVisible
        {
            // Returns the stored value as is; nothing is computed on read.
            get { return this.figTransVisible; }
            // Stores the value and notifies without an equality check, so assigning the current
            // value still raises a notification.
            set
            {

                this.figTransVisible = value;
                RaisePropertyChanged(() => this.FigTransVisible);
            }
        }
        /// <summary>
        /// 选择图形变换时，是否显示可操作矩形
        /// </summary>
        public bool IsOpenMouseByFigTrans
        {
            get
            {
                // Reads the backing field directly. The default is true because of the field
                // initializer.
                return isOpenMouseByFigTrans;
            }
            // Has no equality guard. Bound views are notified even when the flag is reassigned the
            // same value.
            set
            {
                isOpenMouseByFigTrans = value;
                RaisePropertyChanged(() => this.IsOpenMouseByFigTrans);
            }
        }
        /// <summary>
        /// 导航
        /// </summary>
        public NavigationEnum Navigation
        {
            get
            {
                return this.navigation;
            }

            // Stores the navigation value and notifies. This setter does nothing else, such as
            // changing the visibility properties below; any reaction to a navigation change must
            // come from a listener.
            set
            {
                this.navigation = value;
                this.RaisePropertyChanged(() => this.Navigation);
            }
        }

        /// <summary>
        /// 工具条背影
        /// </summary>
        public Visibility MainVisibility
        {
            get
            {
                return this.mainVisibility;
            }

            // The toolbar background starts Collapsed, so it stays hidden until this property is
            // set to Visible.
            set
            {
                this.mainVisibility = value;
                this.RaisePropertyChanged(() => this.MainVisibility);
            }
        }

        /// <summary>
        /// 底光
        /// </summary>
        public Visibility LightCtrlVisible
        {
            get
            {
                return this.lightCtrlVisible;
            }

            // Starts Visible. It is independent of IsOpenLightCrt, which holds whether the light
            // is on, so showing the button does not turn the light on.
            set
            {
                this.lightCtrlVisible = value;
                this.RaisePropertyChanged(() => this.LightCtrlVisible);
            }
        }

        /// <summary>
        /// 左转
        /// </summary>
        public Visibility LeftRotateVisibility
        {
            get
            {
                return this.leftRotateVisibility;
            }

            // Starts Visible. It is independent of Angle, so hiding the button leaves the stored
            // rotation angle unchanged.
            set
            {
                this.leftRotateVisibility = value;
                this.RaisePropertyChanged(() => this.LeftRotateVisibility);
            }
        }

        /// <summary>
        /// 右转
        /// </summary>
        public Visibility RightRotateVisibility
        {
            get
            {
                return this.rightRotateVisibility;
            }

            // Starts Visible, like the left-rotate button. The two rotate visibilities are
            // separate fields, so one can be hidden while the other stays shown.
            set
            {
                this.rightRotateVisibility = value;
                this.RaisePropertyChanged(() => this.RightRotateVisibility);
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        public Visibility ZoomOutVisibility
        {
            get
            {
                return this.zoomOutVisibility;
            }

            // Starts Visible. The zoom-out and zoom-in visibilities are stored separately and are
            // not linked by this class.
            set
            {
                this.zoomOutVisibility = value;
                this.RaisePropertyChanged(() => this.ZoomOutVisibility);
            }
        }

        /// <summary>
        /// 放大
        /// </summary>
        public Visibility ZoomInVisibility
        {
            get
            {
                return this.zoomInVisibility;
            }

            // Starts Visible. Nothing here changes GridLength or GridVerticalAlignment when this
            // visibility changes.
            set
            {
                this.zoomInVisibility = value;
                this.RaisePropertyChanged(() => this.ZoomInVisibility);
            }
        }

        /// <summary>
        /// 水印
        /// </summary>
        public Visibility WatermarkVisibility
        {
            get
            {
                return this.watermarkVisibility;
            }

            // Only shows or hides the watermark button. The watermark settings themselves are in
            // the separate Watermark object, which this setter does not touch.
            set
            {
                this.watermarkVisibility = value;
                this.RaisePropertyChanged(() => this.WatermarkVisibility);
            }
        }

        /// <summary>
        /// 最大化按钮
        /// </summary>
        public Visibility FullWindowVisibility
        {
            get
            {
                return this.fullWindowVisibility;
            }

            // Starts Collapsed, while FullWindowEnable starts true, so the button is enabled but
            // hidden until this is set to Visible.
            set
            {
                this.fullWindowVisibility = value;
                this.RaisePropertyChanged(() => this.FullWindowVisibility);
            }
        }

        /// <summary>
        /// 最大化按钮是否可用
        /// </summary>
        public bool FullWindowEnable
        {
            // FullWindowEnable defaults to true. It controls whether the button is usable, not
            // whether it is shown.
            get { return this.fullWindowEnable; }
            // Stores and notifies on every assignment, with no equality check, unlike
            // SubCameraEnable below.
            set
            {
                this.fullWindowEnable = value;
                RaisePropertyChanged(() => this.FullWindowEnable);
            }
        }

        /// <summary>
        /// 副相机开关，允许打开为True，不允许打开为False
        /// </summary>
        public bool SubCameraEnable
        {
            get
            {
                return this.subCameraEnable;
            }
            // Defaults to false because the field has no initializer. For example, assigning false
            // again hits the guard and raises nothing, while assigning true stores the value and
            // notifies once.
            set
            {
                // The early return skips both the store and the notification when the value is
                // unchanged, so repeated assignments of the same value cause no binding updates.
                if (this.subCameraEnable == value) return;
                this.subCameraEnable = value;
                this.RaisePropertyChanged(() => this.SubCameraEnable);
            }
        }

        /// <summary>
        /// 条码
        /// </summary>
        public Visibility BarcodeVisibility
        {
            get
            {
                return this.barcodeVisibility;
            }

            // The barcode button starts Collapsed. It is independent of IsShowRegScanBtn and
            // IsCheckedRegScan, which are separate flags.
            set
            {
                this.barcodeVisibility = value;
                this.RaisePropertyChanged(() => this.BarcodeVisibility);
            }
        }

        /// <summary>
        /// 手工裁剪
        /// </summary>
        public Visibility ManualCroppingVisibility
        {
            get
            {
                return this.manualCroppingVisibility;
            }

            // Starts Collapsed. It only controls visibility; whether manual cropping is active is
            // held separately in IsManualCropping.
            set
            {
                this.manualCroppingVisibility = value;
                this.RaisePropertyChanged(() => this.ManualCroppingVisibility);
            }
        }

        /// <summary>
        /// 是否进行手动抠边
        /// </summary>
        public bool IsManualCropping
        {
            get
            {
                return this.isManualCropping;
            }

            // Defaults to false. No other property here changes when this flag changes.
            set
            {
                this.isManualCropping = value;
                this.RaisePropertyChanged(() => this.IsManualCropping);
            }
        }

        /// <summary>
        /// 条形码：参数控制按钮显示  For UCM1289 20161216
        /// </summary>
        public bool IsShowRegScanBtn
        {
            get
            {
                return this.isShowRegScanBtn;
            }

            // Defaults to false. It is separate from BarcodeVisibility, so both may need setting
            // to show the scan control.
            set
            {
                this.isShowRegScanBtn = value;
                this.RaisePropertyChanged(() => this.IsShowRegScanBtn);
            }
        }

        /// <summary>
        /// 条形码：参数控制按钮显示  For UCM1289 20161216
        /// </summary>
        public bool IsCheckedRegScan
        {
            get
            {
                return this.isChekcedRegScan;
            }

            // The backing field is spelled isChekcedRegScan; it is the only field this property
            // reads and writes.
            set
            {
                this.isChekcedRegScan = value;
                this.RaisePropertyChanged(() => this.IsCheckedRegScan);
            }
        }

        /// <summary>
        /// 底光
        /// </summary>
        public bool IsOpenLightCrt
        {
            get
            {
                return this.isOpenLightCrt;
            }

            // Defaults to false even though LightCtrlVisible starts Visible, so the control is
            // shown in the off state at first.
            set
            {
                this.isOpenLightCrt = value;
                this.RaisePropertyChanged(() => this.IsOpenLightCrt);
            }
        }

        /// <summary>
        /// A3,A4切换是否可用
        /// </summary>
        public bool IsA3OrA4
        {
            get
            {
                return this.isA3OrA4;
            }

            // Starts true. It is separate from ChangA3A4Visibility, so the switch can be enabled
            // while hidden, or the other way round.
            set
            {
                this.isA3OrA4 = value;
                this.RaisePropertyChanged(() => this.IsA3OrA4);
            }
        }

        /// <summary>
        /// 图书抠边
        /// </summary>
        public Visibility ChangA3A4Visibility
        {
            get
            {
                // The field has no initializer, so it starts as Visibility.Visible, the enum's
                // zero value, not Collapsed like most buttons here.
                return this.changA3A4Visibility;
            }
            set
            {
                // Equality guard: assigning the current visibility returns before storing or
                // notifying.
                if (this.changA3A4Visibility == value) return;
                this.changA3A4Visibility = value;
                this.RaisePropertyChanged(() => this.ChangA3A4Visibility);
            }
        }

        /// <summary>
        /// 图书抠边
        /// </summary>
        public Visibility BookManualCropingVisibility
        {
            get
            {
                return this.bookManualCropingVisibility;
            }

            // Starts Collapsed. Whether book cropping is selected is held separately in
            // BookManualCropingChecked.
            set
            {
                this.bookManualCropingVisibility = value;
                this.RaisePropertyChanged(() => this.BookManualCropingVisibility);
            }
        }

        /// <summary>
        /// 图像马赛克
        /// </summary>
        public Visibility AddMosaicVisibility
        {
            get
            {
                return this.addMosaicVisibility;
            }

            // Starts Collapsed. Whether the button can be clicked is held separately in
            // IsMosaicEnabled, which starts true.
            set
            {
                this.addMosaicVisibility = value;
                this.RaisePropertyChanged(() => this.AddMosaicVisibility);
            }
        }

        /// <summary>
        /// 马赛克按钮可用
        /// </summary>
        public bool IsMosaicEnabled
        {
            get
            {
                return this.isMosaicEnabled;
            }

            // Defaults to true. Setting false does not change AddMosaicVisibility.
            set
            {
                this.isMosaicEnabled = value;
                this.RaisePropertyChanged(() => this.IsMosaicEnabled);
            }
        }

        /// <summary>
        /// 副相机展板是否开启
        /// </summary>
        public bool IsOpenSubCamera
        {
            get
            {
                return this.isOpenSubCamera;
            }

            // Defaults to false. It is set independently of SubCameraEnable; this class does not
            // prevent the panel flag being true while SubCameraEnable is false.
            set
            {
                this.isOpenSubCamera = value;
                this.RaisePropertyChanged(() => this.IsOpenSubCamera);
            }
        }

        /// <summary>
        /// 显示副相机展板
        /// </summary>
        public bool IsCanShowSubCamera
        {
            get
            {
                return this.isCanShowSubCamera;
            }

            // Defaults to false. It is a separate flag from IsOpenSubCamera, and neither setter
            // updates the other.
            set
            {
                this.isCanShowSubCamera = value;
                this.RaisePropertyChanged(() => this.IsCanShowSubCamera);
            }
        }

        /// <summary>
        /// 副相机按钮的显示隐藏，兼职控制，不想动XAML中样式的显示和隐藏，因为会被触发事件覆盖[NullReferenceException]
        /// </summary>
        public Visibility SubCameraVisibility
        {
            get
            {
                // The field has no initializer, so this returns Visibility.Visible until something
                // assigns it. It is the only sub-camera visibility that starts visible.
                return this.subCameraVisibility;
            }
            // Stores and notifies without an equality guard; for example, setting Collapsed twice
            // raises two notifications.
            set
            {
                this.subCameraVisibility = value;
                this.RaisePropertyChanged(() => this.SubCameraVisibility);
            }
        }

        /// <summary>
        /// 副相机按钮
        /// </summary>
        public Visibility SubCameraSettingVisibility
        {
            get
            {
                return this.subCameraSettingVisibility;
            }

            // Starts Collapsed through its initializer. It is independent of SubCameraVisibility.
            set
            {
                this.subCameraSettingVisibility = value;
                this.RaisePropertyChanged(() => this.SubCameraSettingVisibility);
            }
        }

        /// <summary>
        /// 导航参数
        /// </summary>
        public NavigationParameterModel NavigationParameterModel
        {
            get
            {
                // Returns the instance created by the field initializer unless a caller has
                // replaced it, so it is never null unless null is assigned.
                return this.navigationParameterModel;
            }

            // Replaces the whole object. A notification is raised only when the reference is
            // swapped here; edits made to the existing object's members do not go through this
            // setter.
            set
            {
                this.navigationParameterModel = value;
                this.RaisePropertyChanged(() => this.NavigationParameterModel);
            }
        }

        /// <summary>
        /// 水印
        /// </summary>
        public WatermarkParameterModel Watermark
        {
            get
            {
                // Starts as a new WatermarkParameterModel from the field initializer, so callers
                // can read its members without a null check unless null has been assigned.
                return this.watermark;
            }

            // Like NavigationParameterModel, this notifies only when the reference is replaced,
            // not when members of the current object change.
            set
            {
                this.watermark = value;
                this.RaisePropertyChanged(() => this.Watermark);
            }
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public double Angle
        {
            get
            {
                return this.angle;
            }

            // Stores the angle without normalizing it. For example, 450 stays 450 and -90 stays
            // -90; any wrapping into a range is up to the caller.
            set
            {
                this.angle = value;
                this.RaisePropertyChanged(() => this.Angle);
            }
        }

        /// <summary>
        /// 图书抠边是否选中
        /// </summary>
        public bool BookManualCropingChecked
        {
            get
            {
                return this.bookManualCropingChecked;
            }

            // Defaults to false. It does not change BookManualCropingVisibility.
            set
            {
                this.bookManualCropingChecked = value;
                this.RaisePropertyChanged(() => this.BookManualCropingChecked);
            }
        }
        /// <summary>
        /// 是否开启网格线
        /// </summary>
        public bool IsOpenGridLines
        {
            get
            {
                // The backing field is spelled isOpenGirdLines, while the property is
                // IsOpenGridLines.
                return this.isOpenGirdLines;
            }

            // Defaults to false. It stores the flag and notifies with no other effect.
            set
            {
                this.isOpenGirdLines = value;
                this.RaisePropertyChanged(() => this.IsOpenGridLines);
            }
        }

        /// <summary>
        /// 当前幕模式，增加时就不能出现时那个
        /// </summary>
        public CurTainType CurTainType
        {
            get
            {
                return this.curTainType;
            }

            // Has no initializer, so it starts at the CurTainType zero value. It is independent of
            // IsCurTain, which holds whether curtain mode is selected.
            set
            {
                this.curTainType = value;
                this.RaisePropertyChanged(() => this.CurTainType);
            }
        }

        /// <summary>
        /// 冻结影像
        /// </summary>
        public Visibility FreezeVideoVisibility
        {
            get
            {
                return this.freezeVideoVisibility;
            }

            // Starts Collapsed. The freeze and unfreeze visibilities are separate fields, and this
            // class does not keep them as opposites.
            set
            {
                this.freezeVideoVisibility = value;
                this.RaisePropertyChanged(() => this.FreezeVideoVisibility);
            }
        }

        /// <summary>
        /// 解冻影像
        /// </summary>
        public Visibility UnFreezeVideoVisibility
        {
            get
            {
                return this.unFreezeVideoVisibility;
            }

            // Starts Collapsed, like the freeze button, so both are hidden until a caller sets one
            // of them.
            set
            {
                this.unFreezeVideoVisibility = value;
                this.RaisePropertyChanged(() => this.UnFreezeVideoVisibility);
            }

        }
        /// <summary>
        /// 放大镜
        /// </summary>
        public Visibility MagnifierVisibility
        {
            get
            {
                return this.magnifierVisibility;
            }

            // Starts Collapsed. Unlike the other magnifier properties, this setter has no equality
            // guard.
            set
            {
                this.magnifierVisibility = value;
                this.RaisePropertyChanged(() => this.MagnifierVisibility);
            }
        }
        /// <summary>
        /// 是否開啓放大鏡
        /// </summary>
        public bool IsOpenMagnifier
        {
            get
            {
                return this.isOpenMagnifier;
            }

            // Guarded: an unchanged value returns before the store. It is independent of
            // MagnifierVisibility and IsOpenMagnifierPopup.
            set
            {
                if (this.isOpenMagnifier == value) return;
                this.isOpenMagnifier = value;
                this.RaisePropertyChanged(() => this.IsOpenMagnifier);
            }
        }
        /// <summary>
        /// 放大鏡窗體是否開啓
        /// </summary>
        public bool IsOpenMagnifierPopup
        {
            get
            {
                return isOpenMagnifierPopup;
            }

            // Guarded in the same way. Opening the popup does not set IsOpenMagnifier, and the
            // reverse is also true.
            set
            {
                if (this.isOpenMagnifierPopup == value) return;
                this.isOpenMagnifierPopup = value;
                this.RaisePropertyChanged(() => this.IsOpenMagnifierPopup);
            }
        }
        /// <summary>
        /// 放大鏡最小
        /// </summary>
        public bool MinMagnifierScale
        {
            get
            {
                return this.minMagnifierScale;
            }

            // Guarded setter. The three scale flags are stored independently, so setting this one
            // true does not clear MidMagnifierScale or MaxMagnifierScale.
            set
            {
                if (this.minMagnifierScale == value) return;
                this.minMagnifierScale = value;
                this.RaisePropertyChanged(() => this.MinMagnifierScale);
            }
        }
        /// <summary>
        /// 放大鏡中等
        /// </summary>
        public bool MidMagnifierScale
        {
            get
            {
                return this.midMagnifierScale;
            }

            // Guarded setter for the middle scale. Keeping only one scale flag true is left to
            // whoever assigns them.
            set
            {
                if (this.midMagnifierScale == value) return;
                this.midMagnifierScale = value;
                this.RaisePropertyChanged(() => this.MidMagnifierScale);
            }
        }
        /// <summary>
        /// 放大鏡最大
        /// </summary>
        public bool MaxMagnifierScale
        {
            get
            {
                return this.maxMagnifierScale;
            }

            // Guarded setter for the largest scale. All three scale flags default to false, so no
            // scale is selected at first.
            set
            {
                if (this.maxMagnifierScale == value) return;
                this.maxMagnifierScale = value;
                this.RaisePropertyChanged(() => this.MaxMagnifierScale);
            }
        }

        /// <summary>
        /// 长方形标注
        /// </summary>
        public Visibility RectangleVisibility
        {
            get
            {
                return this.rectangleVisibility;
            }

            // The rectangle annotation button starts Collapsed, as do all the annotation tool
            // visibilities below.
            set
            {
                this.rectangleVisibility = value;
                this.RaisePropertyChanged(() => this.RectangleVisibility);
            }
        }

        /// <summary>
        /// 直线标注
        /// </summary>
        public Visibility StraightLineVisibility
        {
            get
            {
                return this.straightLineVisibility;
            }
            // Starts Collapsed. It only controls visibility; the line style is held in LSLineType.
            set
            {
                this.straightLineVisibility = value;
                this.RaisePropertyChanged(() => this.StraightLineVisibility);
            }
        }

        /// <summary>
        /// 箭头标注
        /// </summary>
        public Visibility ArrowVisibility
        {
            get
            {
                return this.arrowVisibility;
            }

            // Starts Collapsed. It is independent of IsArrowChecked, which records whether the
            // arrow tool was last selected.
            set
            {
                this.arrowVisibility = value;
                this.RaisePropertyChanged(() => this.ArrowVisibility);
            }
        }

        /// <summary>
        /// 画笔标注
        /// </summary>
        public Visibility PencilVisibility
        {
            get
            {
                return this.pencilVisibility;
            }

            // Starts Collapsed. Pen appearance is held in ThicknessValue, ThickColor, PenState and
            // CurDisappearinTime, which this setter does not change.
            set
            {
                this.pencilVisibility = value;
                this.RaisePropertyChanged(() => this.PencilVisibility);
            }
        }

        /// <summary>
        /// 输入文本
        /// </summary>
        public Visibility InputTextVisibility
        {
            get
            {
                return this.inputTextVisibility;
            }

            // Starts Collapsed. Text styling is held in the font properties below, which publish
            // events when set; this visibility does not.
            set
            {
                this.inputTextVisibility = value;
                this.RaisePropertyChanged(() => this.InputTextVisibility);
            }
        }

        /// <summary>
        /// 橡皮擦
        /// </summary>
        public Visibility EraserVisibility
        {
            get
            {
                return this.eraserVisibility;
            }

            // Starts Collapsed. It is separate from LastSettingEraserSize and IsEraserChecked.
            set
            {
                this.eraserVisibility = value;
                this.RaisePropertyChanged(() => this.EraserVisibility);
            }
        }

        /// <summary>
        /// 回滚
        /// </summary>
        public Visibility BackVisibility
        {
            get
            {
                return this.backVisibility;
            }

            // The undo button starts Collapsed. It stores and notifies with no other effect.
            set
            {
                this.backVisibility = value;
                this.RaisePropertyChanged(() => this.BackVisibility);
            }
        }

        /// <summary>
        /// 分屏
        /// </summary>
        public Visibility ScreenSplitBtnVisible
        {
            get
            {
                // The field has no initializer, so the split-screen button starts Visible, while
                // the picture-in-picture button starts Collapsed.
                return this.screenSplitBtnVisible;
            }

            // Stores and notifies on every assignment. It does not change IsVisualSplitChecked or
            // LSVisualPreviewStyle.
            set
            {
                this.screenSplitBtnVisible = value;
                this.RaisePropertyChanged(() => this.ScreenSplitBtnVisible);
            }

        }

        /// <summary>
        /// 画中画按钮可见
        /// </summary>
        public Visibility PIPBtnVisible
        {
            get
            {
                return this.pipBtnVisible;
            }
            // Starts Collapsed. It is independent of IsOpenPIP, which holds whether
            // picture-in-picture is on.
            set
            {
                this.pipBtnVisible = value;
                this.RaisePropertyChanged(() => this.PIPBtnVisible);
            }
        }

        /// <summary>
        /// 标注工具栏是否可用
        /// </summary>
        public bool IsCanvasSelectEnable
        {
            get
            {
                return this.isCanvasSelectEnable;
            }

            // Defaults to false, so the annotation toolbar starts disabled until something enables
            // it.
            set
            {
                this.isCanvasSelectEnable = value;
                this.RaisePropertyChanged(() => this.IsCanvasSelectEnable);
            }
        }

        /// <summary>
        /// 当前标注类型
        /// </summary>
        public DrawTypeEnum DrawType
        {
            get
            {
                return this.drawType;
            }

            // DrawType is read by the IsCheckedMask setter when the mask is turned off. Changing
            // DrawType alone does not update IsCanvasEdit; that happens only when the mask is
            // cleared.
            set
            {
                this.drawType = value;
                this.RaisePropertyChanged(() => this.DrawType);
            }
        }

        /// <summary>
        /// 上次设置橡皮擦大小
        /// </summary>
        public double LastSettingEraserSize
        {
            get
            {
                return this.lastSettingEraserSize;
            }

            // Starts at 0.0 and is stored without range checks, unlike ThicknessValue.
            set
            {
                this.lastSettingEraserSize = value;
                this.RaisePropertyChanged(() => this.LastSettingEraserSize);
            }
        }

        /// <summary>
        /// 缩放区域
        /// </summary>
        public GridLength GridLength
        {
            get
            {
                // Defaults to one star unit, so the area fills whatever space the layout leaves.
                return this.gridLength;
            }

            // GridLength is a value type, so replacing it here is the only way to change the size,
            // and each replacement raises a notification.
            set
            {
                this.gridLength = value;
                this.RaisePropertyChanged(() => this.GridLength);
            }
        }

        /// <summary>
        /// 中心对齐
        /// </summary>
        public VerticalAlignment GridVerticalAlignment
        {
            get
            {
                return this.gridVerticalAlignment;
            }

            set
            {
                // Defaults to Stretch through the field initializer. Setting Center or another
                // value only stores and notifies.
                this.gridVerticalAlignment = value;
                this.RaisePropertyChanged(() => this.GridVerticalAlignment);
            }
        }

        /// <summary>
        /// 上次选中图形变换
        /// </summary>
        public bool IsFigTransChecked
        {
            get
            {
                return this.isFigTransChecked;
            }

            // The last-selected tool flags, from IsFigTransChecked to IsEraserChecked, are
            // independent booleans; none of their setters clears the others, so more than one can
            // be true at once.
            set
            {
                this.isFigTransChecked = value;
                this.RaisePropertyChanged(() => this.IsFigTransChecked);
            }
        }

        /// <summary>
        /// 上次选中移动
        /// </summary>
        public bool IsMoveChecked
        {
            get
            {
                return this.isMoveChecked;
            }

            // Defaults to false. It does not set DrawType; the mask logic reads DrawType, not this
            // flag.
            set
            {
                this.isMoveChecked = value;
                this.RaisePropertyChanged(() => this.IsMoveChecked);
            }
        }

        /// <summary>
        /// 上次选中选择
        /// </summary>
        public bool IsSelectChecked
        {
            get
            {
                return this.isSelectChecked;
            }

            // Stores the selection flag and notifies. Like its neighbours, it has no equality
            // guard.
            set
            {
                this.isSelectChecked = value;
                this.RaisePropertyChanged(() => this.IsSelectChecked);
            }
        }

        /// <summary>
        /// 上次选中矩形
        /// </summary>
        public bool IsRectChecked
        {
            get
            {
                return this.isRectChecked;
            }

            // Defaults to false. It is separate from RectangleVisibility and from LSShapeType.
            set
            {
                this.isRectChecked = value;
                this.RaisePropertyChanged(() => this.IsRectChecked);
            }
        }

        /// <summary>
        /// 上次选中箭头
        /// </summary>
        public bool IsArrowChecked
        {
            get
            {
                return this.isArrowChecked;
            }

            // Stores and notifies only. Clearing it does not hide ArrowVisibility.
            set
            {
                this.isArrowChecked = value;
                this.RaisePropertyChanged(() => this.IsArrowChecked);
            }
        }

        /// <summary>
        /// 上次选中画笔
        /// </summary>
        public bool IsPenChecked
        {
            get
            {
                return this.isPenChecked;
            }

            // Defaults to false. It does not change PenState or the pen settings.
            set
            {
                this.isPenChecked = value;
                this.RaisePropertyChanged(() => this.IsPenChecked);
            }
        }

        /// <summary>
        /// 上次选中输入文本
        /// </summary>
        public bool IsInputChecked
        {
            get
            {
                return this.isInputChecked;
            }

            // Defaults to false. It is independent of the font setters, which publish their events
            // whatever this flag holds.
            set
            {
                this.isInputChecked = value;
                this.RaisePropertyChanged(() => this.IsInputChecked);
            }
        }

        /// <summary>
        /// 上次选中橡皮擦
        /// </summary>
        public bool IsEraserChecked
        {
            get
            {
                return this.isEraserChecked;
            }

            // Defaults to false. It does not read or write LastSettingEraserSize.
            set
            {
                this.isEraserChecked = value;
                this.RaisePropertyChanged(() => this.IsEraserChecked);
            }
        }

        /// <summary>
        /// 工具栏背景色
        /// </summary>
        public SolidColorBrush ToolbarGridBrush
        {
            get
            {
                // Starts as the shared Brushes.Silver instance. WPF freezes brushes from Brushes,
                // so to change the colour assign a new brush rather than editing this one.
                return this.toolbarGridBrush;
            }

            // Replaces the brush reference and notifies; any SolidColorBrush, or null, is stored
            // as given.
            set
            {
                this.toolbarGridBrush = value;
                this.RaisePropertyChanged(() => this.ToolbarGridBrush);
            }
        }

        /// <summary>
        /// 是否开启可视化模式
        /// </summary>
        public bool IsVisual
        {
            get
            {
                return this.isVisual;
            }

            // Defaults to false. It does not change IsVisualSplitChecked, LSVisualPreviewStyle or
            // the visibility flags.
            set
            {
                this.isVisual = value;
                this.RaisePropertyChanged(() => this.IsVisual);
            }
        }

        /// <summary>
        /// 是否开启画中画
        /// </summary>
        public bool IsOpenPIP
        {
            get
            {
                return this.isOpenPIP;
            }
            // Defaults to false. Turning picture-in-picture on does not show PIPBtnVisible, which
            // is a separate value.
            set
            {
                this.isOpenPIP = value;
                this.RaisePropertyChanged(() => this.IsOpenPIP);
            }
        }

        /// <summary>
        /// 判断分割控件是否选中
        /// </summary>
        public bool IsVisualSplitChecked
        {
            get { return isVisualSplitChecked; }
            // Stores the split selection and notifies. It is independent of SplitGirdVisible and
            // SplitGirdNum.
            set
            {
                this.isVisualSplitChecked = value;
                this.RaisePropertyChanged(() => IsVisualSplitChecked);
            }
        }

        /// <summary>
        /// 可视化布局方式
        /// </summary>
        public VisualPreviewEnum LSVisualPreviewStyle
        {
            get
            {
                return this.lSVisualPreviewStyle;
            }
            // Defaults to LeftRightSplit through the field initializer; any VisualPreviewEnum
            // value is accepted without checks.
            set
            {
                this.lSVisualPreviewStyle = value;
                this.RaisePropertyChanged(() => this.LSVisualPreviewStyle);
            }
        }
        /// <summary>
        /// 幕模式是否选中
        /// </summary>
        public bool IsCurTain
        {
            get
            {
                return this.isCurTain;
            }

            // Defaults to false and does not change CurTainType, so the selected state and the
            // curtain mode are tracked separately.
            set
            {
                this.isCurTain = value;
                RaisePropertyChanged(() => this.IsCurTain);
            }
        }

        /// <summary>
        /// 遮蔽
        /// </summary>
        public bool IsCheckedMask
        {
            get { return this.isCheckedMask; }
            // The notification is raised before the side effect, so handlers of IsCheckedMask run
            // before IsCanvasEdit is updated.
            set
            {
                this.isCheckedMask = value;
                RaisePropertyChanged(() => this.IsCheckedMask);
                // Only clearing the mask has a side effect; setting it true just stores and
                // notifies. On clearing, IsCanvasEdit becomes false when DrawType is Move or
                // FigTrans and true for any other value. For example, with DrawType InputText,
                // clearing the mask sets IsCanvasEdit to true.
                if (!value)
                {
                    //当取消遮蔽时，判断是否正是绘画状态，还是操作状态
                    ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel.IsCanvasEdit =
                        this.DrawType != DrawTypeEnum.Move &&
                        this.DrawType != DrawTypeEnum.FigTrans;
                }
            }
        }


        /// <summary>
        /// 遮蔽类型
        /// </summary>
        public MaskEnum MaskType
        {
            get
            {
                return this.maskType;
            }

            // Defaults to RectMask. Changing the mask type does not turn the mask on or off and
            // does not touch IsCanvasEdit.
            set
            {
                this.maskType = value;
                RaisePropertyChanged(() => this.MaskType);
            }
        }

        /// <summary>
        /// 画线类型
        /// </summary>
        public VPLineTypeEnum LSLineType
        {
            get
            {
                return this.lSLineType;
            }

            // Defaults to Line through the field initializer. It stores and notifies only.
            set
            {
                this.lSLineType = value;
                this.RaisePropertyChanged(() => this.LSLineType);
            }
        }

        /// <summary>
        /// 图形模式
        /// </summary>
        public VPShapeTypeEnum LSShapeType
        {
            get
            {
                return this.lSShapeType;
            }

            // Defaults to Rect. It is separate from IsShapeChecked, so choosing a shape does not
            // switch shape mode on.
            set
            {
                this.lSShapeType = value;
                this.RaisePropertyChanged(() => this.LSShapeType);
            }
        }

        /// <summary>
        /// 是否开启图形模式
        /// </summary>
        public bool IsShapeChecked
        {
            get
            {
                return this.isShapeChecked;
            }

            // Defaults to false. Stores and notifies with no other effect.
            set
            {
                this.isShapeChecked = value;
                this.RaisePropertyChanged(() => this.IsShapeChecked);
            }
        }

        /// <summary>
        /// 粗细值
        /// </summary>
        public double ThicknessValue
        {
            get
            {
                return this.thicknessValue;
            }

            // The value is clamped before it is stored, and the notification fires even when
            // clamping leaves the old value in place.
            set
            {
                // Clamps the range to 3..30. For example, 1 becomes 3, 45 becomes 30 and 12 is
                // kept. A NaN fails both comparisons and is stored as is. The initial value of 5
                // comes from the field initializer and never passes through this clamp.
                if (value < 3) value = 3;
                if (value > 30) value = 30;
                this.thicknessValue = value;
                this.RaisePropertyChanged(() => this.ThicknessValue);
            }
        }

        /// <summary>
        /// 是否开启选择粗细
        /// </summary>
        public bool IsThickSizeChecked
        {
            get
            {
                return this.isThickSizeChecked;
            }

            // Defaults to false. It does not change ThicknessValue.
            set
            {
                this.isThickSizeChecked = value;
                this.RaisePropertyChanged(() => this.IsThickSizeChecked);
            }
        }

        /// <summary>
        /// 是否开启选择颜色
        /// </summary>
        public bool IsThickColorChecked
        {
            get
            {
                return this.isThickColorChecked;
            }

            // Defaults to false. It does not change ThickColor.
            set
            {
                this.isThickColorChecked = value;
                this.RaisePropertyChanged(() => this.IsThickColorChecked);
            }
        }

        /// <summary>
        /// 粗细颜色
        /// </summary>
        public string ThickColor
        {
            get
            {
                return this.thickColor;
            }

            // The colour is kept as a string, not a Color or Brush, and is stored without
            // validation; consumers must parse it themselves.
            set
            {
                this.thickColor = value;
                this.RaisePropertyChanged(() => this.ThickColor);
            }
        }

        /// <summary>
        /// 笔状态
        /// </summary>
        public PenStateEnum PenState
        {
            get
            {
                return this.penState;
            }

            // Has no initializer, so it starts at the PenStateEnum zero value. Setting it does not
            // call SetPen, unlike CurDisappearinTime.
            set
            {
                this.penState = value;
                this.RaisePropertyChanged(() => this.PenState);
            }
        }

        /// <summary>
        /// 当前选择画笔主题，用于控制保存数据Enum下的Int[笔主题已提前保存]
        /// </summary>
        public DisappearinTimeModel CurDisappearinTime
        {
            get
            {
                // Starts null because the field has no initializer, so readers must allow for null
                // until a value is assigned.
                return this.curDisappearinTime;
            }
            // The field is written and notified before SetPen runs, so anything SetPen reads from
            // this model already sees the new value.
            set
            {
                this.curDisappearinTime = value;
                this.RaisePropertyChanged(() => this.CurDisappearinTime);
                // Assigning null stores it and notifies, but skips the pen update.
                if (this.CurDisappearinTime != null)
                {
                    //设置画笔
                    ToolBarViewModel toolBarviewModel = ViewModelLocator.GetInstance().ToolBarViewModel;
                    // Called on every non-null assignment, including one that repeats the current
                    // value, because there is no equality guard.
                    toolBarviewModel.SetPen();
                }
            }

        }

        /// <summary>
        /// 更改当前字体，是否为常用字体
        /// </summary>
        public FontFamilyModel CurFontFamily
        {
            get
            {
                // Starts from the field initializer: the installed system family with the named
                // source, or, if FirstOrDefault finds none, a FontFamily built from the same name.
                return this.curFontFamily;
            }
            // The initializer does not go through this setter, so no font event is published for
            // the starting font.
            set
            {
                this.curFontFamily = value;
                this.RaisePropertyChanged(() => this.CurFontFamily);
                // Publishes with a null sender and DrawParameter FontFamily, so subscribers can
                // tell which text setting changed. It reads CurFontFamily.Family, so assigning
                // null raises the notification and then throws here.
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = DrawTypeEnum.InputText,
                    CurFontFamily = this.CurFontFamily.Family,
                    DrawParameter = SetDrawParameterEnum.FontFamily
                });
            }
        }

        /// <summary>
        /// 当前文本大小，用于输入文本[默认36.0]
        /// </summary>
        public FontSizeModel CurFontSize
        {
            get
            {
                // Starts as a FontSizeModel of 36 from the field initializer; no event is
                // published for that starting value.
                return this.curFontSize;
            }
            // Store, notify, then publish, with no equality or range checks on the size.
            set
            {
                this.curFontSize = value;
                this.RaisePropertyChanged(() => this.CurFontSize);
                // Sends the size through SizeValue with DrawParameter FontSize. A null
                // FontSizeModel throws when SizeValue is read, after the field is already stored.
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = DrawTypeEnum.InputText,
                    FontSize = this.CurFontSize.SizeValue,
                    DrawParameter = SetDrawParameterEnum.FontSize
                });
            }
        }

        /// <summary>
        /// 是否加粗
        /// </summary>
        public bool IsFontBold
        {
            get
            {
                return this.isFontBold;
            }
            // Defaults to false. Each assignment publishes, even when the value is unchanged.
            set
            {
                this.isFontBold = value;
                this.RaisePropertyChanged(() => this.IsFontBold);
                // Carries only IsBold and DrawParameter FontBold. The other text fields of the
                // event are left at their defaults, so subscribers should read the member that
                // DrawParameter names.
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = DrawTypeEnum.InputText,
                    IsBold = this.IsFontBold,
                    DrawParameter = SetDrawParameterEnum.FontBold
                });
            }
        }

        /// <summary>
        /// 是否斜体
        /// </summary>
        public bool IsFontItalics
        {
            get
            {
                return this.isFontItalics;
            }
            // Defaults to false. Same store, notify, publish order as the other font setters.
            set
            {
                this.isFontItalics = value;
                this.RaisePropertyChanged(() => this.IsFontItalics);
                // Sends IsItalics with DrawParameter FontItalics and DrawType InputText.
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = DrawTypeEnum.InputText,
                    IsItalics = this.IsFontItalics,
                    DrawParameter = SetDrawParameterEnum.FontItalics
                });
            }
        }

        /// <summary>
        /// 是否下划线
        /// </summary>
        public bool IsFontUnderLine
        {
            get
            {
                return this.isFontUnderLine;
            }
            // Defaults to false. Publishes on every set, like bold and italics.
            set
            {
                this.isFontUnderLine = value;
                this.RaisePropertyChanged(() => this.IsFontUnderLine);
                // Sends IsUnderLine with DrawParameter FontUnderLine; the event's sender is null,
                // as in the other four font setters.
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = DrawTypeEnum.InputText,
                    IsUnderLine = this.IsFontUnderLine,
                    DrawParameter = SetDrawParameterEnum.FontUnderLine
                });
            }
        }

        /// <summary>
        /// 分割工具栏数量【小X小】
        /// </summary>
        public int SplitGirdNum
        {
            get
            {
                // Starts at 0 because the field has no initializer. The property is named
                // SplitGirdNum, while its field is splitGridNum.
                return this.splitGridNum;
            }
            // Any int is accepted, including zero or a negative number; nothing here checks the
            // range.
            set
            {
                this.splitGridNum = value;
                this.RaisePropertyChanged(() => this.SplitGirdNum);
            }
        }

        /// <summary>
        /// 分割工具栏显示的行小标
        /// </summary>
        public int SplitGridIndex
        {
            get
            {
                return this.splitGridIndex;
            }
            // Not checked against SplitGirdNum. For example, an index of 5 is stored even while
            // the count is 2.
            set
            {
                this.splitGridIndex = value;
                this.RaisePropertyChanged(() => this.SplitGridIndex);
            }
        }

        /// <summary>
        /// 分割栏是否可见
        /// </summary>
        public Visibility SplitGirdVisible
        {
            get
            {
                // The field has no initializer, so the split bar starts Visible, which is the
                // Visibility zero value.
                return this.splitGirdVisible;
            }
            set
            {
                this.splitGirdVisible = value;
                this.RaisePropertyChanged(() => this.SplitGirdVisible);
            }
        }

        /// <summary>
        /// 电子白板辅助按钮状态
        /// </summary>
        public WhiteBorderStateEnum WhiteBorderState
        {
            // Starts at the WhiteBorderStateEnum zero value because the field has no initializer.
            get { return this.whiteBorderState; }
            // Stores the state and notifies, with no equality guard and no other effect.
            set
            {
                this.whiteBorderState = value;
                this.RaisePropertyChanged(() => WhiteBorderState);
            }
        }
    }
}
