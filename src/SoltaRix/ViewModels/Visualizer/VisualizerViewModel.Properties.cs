/*
 * Holds the bindable state of the visualizer view model: command slots, visibility flags, layout
 * sizes, drawing settings, localized labels and device and filter collections that a WPF view
 * reads through data binding. Each property in the properties region stores its value in a private
 * field and then calls RaisePropertyChanged with its own name, so bound controls refresh. Some
 * setters return early when the value is unchanged, while the rest notify on every assignment. A
 * few setters cascade: PreviewType sets IsNormalType, which picks BackBrush, and DrawCount toggles
 * canvas selection on the shared toolbar view model. Two overridden base hooks set the starting
 * state and fill every label from the current language package.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services;
using SoltaRix.Views;
using SoltaRix.Views.SubWindows;
using MToolkit.Controls.Transforms;
using SoltaRix.Models;
using HttpService;
using MToolKit.MVVM.Framework;
using SoltaRix.Helpers;

namespace SoltaRix.ViewModels.Visualizer
{
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {

        #region Filed
        /// <summary>
        /// Compile-time constant available to the whole partial class; it cannot change at run
        /// time.
        /// </summary>
        private const int MaxScreenCount = 4;
        /// <summary>
        /// These private auto-properties hold internal flags and modes. They raise no change
        /// notification, so no binding observes them, and being private, only code inside this
        /// class reads or writes them.
        /// </summary>
        private ManipulationEnum manipulationEnum { get; set; }
        private bool isDisableSoftMove { get; set; }
        private bool isChangingSubDev { get; set; }
        private bool preSubDevState { get; set; }
        /// <summary>
        /// Public and settable from outside, but like the private flags it raises no change
        /// notification, so a binding on it would not see the instance being replaced.
        /// </summary>
        public VisualizerView view { get; set; }
        private bool isDeskModel { get; set; }
        private bool isSplitScreen { get; set; }
        private CaptureType CurrentCaptureType { get; set; }
        private bool IsCheckedMultiCrop { get; set; }
        #endregion

        #region ICommand
        /// <summary>
        /// Command slots the view binds to. None of these setters raises a change notification, so
        /// each command must be assigned before the view's bindings first read it. A new instance
        /// assigned later would not reach controls that are already bound.
        /// </summary>
        public ICommand DeleteOneCommad { get; set; }
        public ICommand OBDSelectedCommand { get; set; }
        public ICommand MouseUpForDargCommand { get; set; }
        public ICommand XChangeCommand { get; set; }
        public ICommand YChangeCommand { get; set; }

        /// <summary>
        /// 右旋转
        /// </summary>
        public ICommand RightRateCommand { get; set; }

        /// <summary>
        /// 左旋转
        /// </summary>
        public ICommand LeftRateCommand { get; set; }

        /// <summary>
        /// 放大
        /// </summary>
        public ICommand ZoomInCommand { get; set; }

        /// <summary>
        /// 缩小
        /// </summary>
        public ICommand ZoomOutCommand { get; set; }

        /// <summary>
        /// 静帧
        /// </summary>
        public ICommand FreeZeenVideoCommand { get; set; }

        /// <summary>
        /// 适应屏幕
        /// </summary>
        public ICommand FitScreenCommand { get; set; }

        /// <summary>
        /// 自动对焦
        /// </summary>
        public ICommand FousCommand { get; set; }

        /// <summary>
        /// 关闭方形遮罩
        /// </summary>
        public ICommand FigureMaskCloseCommand { get; set; }

        /// <summary>
        /// 关闭椭圆遮罩
        /// </summary>
        public ICommand EllispeMaskCloseCommand { get; set; }

        /// <summary>
        /// Like the commands above, this is a plain auto-property. Whatever instance is present
        /// when the binding resolves is the one the control keeps.
        /// </summary>
        public ICommand RectRecogUpCommand { get; set; }

        public ICommand SubCameraSelectChangedCommand { get; set; }

        public ICommand QuitFullScreenCommand { get; set; }

        /// <summary>
        /// 显示工具栏
        /// </summary>
        public ICommand ShowToolBarCommand { get; set; }

        /// <summary>
        /// 隐藏工具栏
        /// </summary>
        public ICommand HideToolBarCommand { get; set; }

        /// <summary>
        /// Another notification-free command slot; it must likewise be set before the view binds.
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        public ICommand ShowFolderCheckedCommand { get; set; }

        public ICommand HideFolderCheckedCommad { get; set; }

        public ICommand SelectCameraCommand { get; set; }

        /// <summary>
        /// 分辨率选择命令
        /// </summary>
        public ICommand SelectResolutionCommand { get; set; }

        public ICommand SwitchToVideoCommand { get; set; }

        /// <summary>
        /// 关闭小窗口命令
        /// </summary>
        public ICommand CloseMagiferCommand { get; set; }

        /// <summary>
        /// 打开关闭灯光
        /// </summary>
        public ICommand LampCommand { get; set; }

        /// <summary>
        /// Brightness and backlight each get separate change, reset and open-settings slots.
        /// Nothing in this class ties one slot to another, so each must be assigned on its own.
        /// </summary>
        public ICommand BrightnessChangedCommand { get; set; }

        public ICommand ResetBrightnessCommand { get; set; }

        public ICommand OpenBrughtnessSetCommand { get; set; }
        public ICommand OpenSubMenuCheckedCommand { get; set; }
        public ICommand SelectRotateCommand { get; set; }
        public ICommand ScaleValueChangedCommand { get; set; }
        public ICommand OpenScaleSetCommand { get; set; }
        public ICommand Mouse_ScaleChangedCommand { get; set; }
        public ICommand OpenRotateSetCommand { get; set; }
        public ICommand Mouse_ButtonDownCommand { get; set; }
        public ICommand Mouse_MoveCommand { get; set; }
        public ICommand Mouse_UpCommand { get; set; }
        public ICommand AerialInnerScaleChanedCommand { get; set; }
        public ICommand AerialOffsetChangedCommand { get; set; }
        public ICommand AerialLoadCommand { get; set; }
        public ICommand AreaCaptureCommand { get; set; }
        public ICommand CloseAreaCaptureCommand { get; set; }

        /// <summary>
        /// The accessors are written set before get, but accessor order has no effect. This slot
        /// behaves exactly like every other command here.
        /// </summary>
        public ICommand OpenCameraMenuCommand { set; get; }

        /// <summary>
        /// If these are bound to the WPF manipulation events of the same names, those events fire
        /// Starting, then Started, then any number of Delta events, and finally Completed. The
        /// handlers behind these four slots receive them in that order.
        /// </summary>
        public ICommand ManipulationStartedCommand { get; set; }

        public ICommand ManipulationDeltaCommand { get; set; }

        public ICommand ManipulationCompletedCommand { get; set; }

        public ICommand ManipulationStartingCommand { get; set; }

        public ICommand HZChangedCommand { get; set; }

        public ICommand OpenBacklightSetCommand { get; set; }

        public ICommand BacklightChangedCommand { get; set; }

        public ICommand ResetBacklightCommand { get; set; }

        /// <summary>
        /// The three touch commands form a down, move and up set. Each is an independent slot and
        /// must be assigned separately.
        /// </summary>
        public ICommand M_PreviewTouchDownCommand { get; set; }

        public ICommand M_PreviewTouchMoveCommand { get; set; }

        public ICommand M_PreviewTouchUpCommand { get; set; }
        public ICommand ChangedVideoFilterCommand { get; set; }
        public ICommand OpenVideoFiltersCommand { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Setters from here on follow one pattern: store the value, then call RaisePropertyChanged
        /// with the property name as a string literal. Because the name is a literal, renaming a
        /// property without updating the string leaves bound controls without updates.
        /// </summary>
        public Visibility AreaCaptureVisible
        { get { return areaCaptureVisible; } set { areaCaptureVisible = value; RaisePropertyChanged("AreaCaptureVisible"); } }

        /// <summary>
        /// Replacing the whole collection raises MainDevices. Adding or removing items in place
        /// notifies through the ObservableCollection's own events instead, so the view sees either
        /// kind of change.
        /// </summary>
        public ObservableCollection<SoltaRix.Models.VideoManager.DeviceModel> MainDevices { get { return mainDeives; } set { mainDeives = value; RaisePropertyChanged("MainDevices"); } }

        /// <summary>
        /// Thickness is a struct, so the getter returns a copy. Changing fields on that copy
        /// neither alters the stored margin nor raises a notification; a whole new Thickness must
        /// be assigned.
        /// </summary>
        public Thickness QuitBtnMargin { get { return quitBtnMargin; } set { quitBtnMargin = value; RaisePropertyChanged("QuitBtnMargin"); } }

        public Thickness AnglePathMargin { get { return anglePathMargin; } set { anglePathMargin = value; RaisePropertyChanged("AnglePathMargin"); } }

        public Visibility FullSreenUCVisibility
        {
            get { return fullSreenUCVisibility; }
            set
            {
                // Visibility is an enum, so assigning the current value returns here before
                // RaisePropertyChanged and bound controls receive no event.
                if (fullSreenUCVisibility == value)
                    return;
                fullSreenUCVisibility = value;
                RaisePropertyChanged("FullSreenUCVisibility");
            }
        }

        /// <summary>
        /// 共享文件夹列数
        /// </summary>
        public int SHFolderCol { get { return sHFolderCol; } set { sHFolderCol = value; RaisePropertyChanged("SHFolderCol"); } }

        /// <summary>
        /// 开启超出屏幕只显示一个摄像头支持
        /// </summary>
        public bool IsOverScreen
        {
            get { return isOverScreen; }
            set
            {
                // No equality guard, so every assignment raises IsOverScreen, even when the value
                // is the same. Listeners must tolerate repeated notifications.
                isOverScreen = value;
                RaisePropertyChanged("IsOverScreen");
            }
        }



        /// <summary>
        /// 实物展台当前帘幕
        /// </summary>
        public CurTainType CurTainType
        {
            get { return curTainType; }
            set
            {
                // Stored and announced unconditionally. CurTainVisible further down is a separate
                // property and is not changed by this setter.
                curTainType = value;
                RaisePropertyChanged("CurTainType");
            }
        }
        private CurTainType curTainType;



        /// <summary>
        /// InkCanvas 分辨率
        /// </summary>
        public double InkCanvasResolution
        {
            get
            {
                return inkCanvasResolution;
            }

            set
            {
                // Doubles are compared exactly, so a value that differs only by rounding still
                // counts as a change and notifies. NaN never equals itself, so assigning NaN
                // always notifies.
                if (inkCanvasResolution == value)
                    return;
                inkCanvasResolution = value;
                RaisePropertyChanged("InkCanvasResolution");
            }
        }
        private double inkCanvasResolution;





        /// <summary>
        /// 橡皮擦宽度
        /// </summary>
        public double EraserWidth
        {
            get
            {
                return eraserWidth;
            }

            set
            {
                if (eraserWidth == value)
                    return;

                eraserWidth = value;
                RaisePropertyChanged("EraserWidth");
            }
        }
        /// <summary>
        /// The eraser starts 10 units wide. Because of the guard above, setting 10 while it is
        /// already 10 raises nothing.
        /// </summary>
        private double eraserWidth = 10;


        /// <summary>
        /// 控制InkCanvas和风火轮之间交替的变量
        /// </summary>
        public bool IsOpenMouseForFigTrans
        {
            get
            {
                return isOpenMouseForFigTrans;
            }

            set
            {
                // Unguarded, so rewriting the same value still notifies. Code that toggles the
                // mode can rely on a notification after every write.
                isOpenMouseForFigTrans = value;
                RaisePropertyChanged("IsOpenMouseForFigTrans");
            }
        }




        /// <summary>
        /// InkCanvas 显示与否
        /// </summary>
        public Visibility CustomInkCanvasVisibility
        {
            get
            {
                return customInkcanvasVisibility;
            }

            set
            {
                // Guarded: hiding an already hidden ink canvas, or showing a visible one, raises
                // no event.
                if (customInkcanvasVisibility == value)
                    return;
                customInkcanvasVisibility = value;
                RaisePropertyChanged("CustomInkCanvasVisibility");
            }
        }



        /// <summary>
        /// 分屏模式下的批注板
        /// </summary>
        public Visibility SplitInkCanvasVisibility
        {
            get
            {
                return splitInkCanvasVisibility;
            }

            set
            {
                // Unlike CustomInkCanvasVisibility above, this setter has no guard and notifies on
                // every assignment.
                splitInkCanvasVisibility = value;
                RaisePropertyChanged("SplitInkCanvasVisibility");
            }
        }




        /// <summary>
        /// 白屏控制
        /// </summary>
        public Visibility WhiteCanvasVisible
        {
            get { return whiteCanvasVisible; }
            set
            {
                // Unguarded, so each write notifies regardless of the previous visibility.
                whiteCanvasVisible = value;
                RaisePropertyChanged("WhiteCanvasVisible");
            }
        }

        /// <summary>
        /// 批注
        /// </summary>
        public bool IsShowAnnotationInkCanvas
        {
            get { return isShowAnnotationInkCanvas; }
            set
            {
                isShowAnnotationInkCanvas = value;
                RaisePropertyChanged("IsShowAnnotationInkCanvas");
            }
        }




        /// <summary>
        /// 鼠标模式
        /// </summary>
        public bool IsShowMouseModeCanvas
        {
            get { return isShowMouseModeCanvas; }
            set
            {
                isShowMouseModeCanvas = value;
                RaisePropertyChanged("IsShowMouseModeCanvas");
            }
        }



        /// <summary>
        /// DrawType
        /// </summary>
        public DrawTypeEnum DrawType
        {
            get
            {
                return drawType;
            }

            set
            {
                // The enum comparison ignores reassigning the current DrawType. Code that relies
                // on the notification to re-apply a tool must first set a different value.
                if (drawType == value)
                    return;
                drawType = value;
                RaisePropertyChanged("DrawType");
            }
        }
        /// <summary>
        /// Starts at the enum's zero value until a tool is chosen.
        /// </summary>
        private DrawTypeEnum drawType;


        /// <summary>
        /// 当前字体
        /// </summary>
        public FontFamily CurFontFamily
        {
            get
            {
                return curFontFamily;
            }

            set
            {
                // No guard and no null check. The FontFamily reference is stored as given, and
                // null is forwarded to bindings unchanged.
                curFontFamily = value;
                RaisePropertyChanged("CurFontFamily");
            }
        }
        /// <summary>
        /// Starts null, so bindings see no font family until one is assigned.
        /// </summary>
        private FontFamily curFontFamily;


        /// <summary>
        /// 是否是粗体
        /// </summary>
        public bool IsFontBold
        {
            get
            {
                return isFontBold;
            }

            set
            {
                // Bold, italic and underline are three independent flags. Setting one leaves the
                // other two untouched, and each write notifies.
                isFontBold = value;
                RaisePropertyChanged("IsFontBold");
            }
        }
        private bool isFontBold;


        /// <summary>
        /// 是否是斜体
        /// </summary>
        public bool IsFontItalics
        {
            get
            {
                return isFontItalics;
            }

            set
            {
                isFontItalics = value;
                RaisePropertyChanged("IsFontItalics");
            }
        }
        private bool isFontItalics;


        /// <summary>
        /// 是否是下划线
        /// </summary>
        public bool IsFontUnderLine
        {
            get
            {
                return isFontUnderLine;
            }

            set
            {
                isFontUnderLine = value;
                RaisePropertyChanged("IsFontUnderLine");
            }
        }
        private bool isFontUnderLine;


        /// <summary>
        /// 当前绘制线或图形的宽度
        /// </summary>
        public double DrawWidth
        {
            get { return drawWidth; }
            set
            {
                // Exact double comparison, so repeating the current width is ignored. drawWidth
                // starts at 0 until a width is set.
                if (drawWidth == value)
                    return;
                drawWidth = value;
                RaisePropertyChanged("DrawWidth");
            }
        }
        private double drawWidth;


        /// <summary>
        /// A count that also gates whether canvas selection is enabled on the toolbar view model.
        /// </summary>
        public int DrawCount
        {
            get
            {
                return drawCount;
            }
            set
            {
                // The field is stored first and the toolbar flag is updated before the
                // notification, so DrawCount listeners already see the matching
                // IsCanvasSelectEnable. For example, 3 enables selection, while 0 disables it, as
                // would any negative value.
                drawCount = value;
                if (value > 0)
                {
                    // Reaches the toolbar through the locator's shared instance. ToolBarViewModel
                    // and its ToolBarParameter must both exist when DrawCount is set, or this line
                    // throws a NullReferenceException.
                    ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsCanvasSelectEnable = true;
                }
                else
                    ViewModelLocator.GetInstance().ToolBarViewModel.ToolBarParameter.IsCanvasSelectEnable = false;
                // No guard, so the count notifies and the toolbar flag is rewritten even when the
                // value is unchanged.
                RaisePropertyChanged("DrawCount");
            }
        }
        private int drawCount;

        /// <summary>
        /// 放大镜Visibility
        /// </summary>
        public Visibility MagnifierVisibility
        {
            get { return magnifierVisibility; }
            set
            {
                if (magnifierVisibility == value)
                    return;
                // Guarded, so repeated hide or show requests for the magnifier produce one
                // notification at most per real change.
                magnifierVisibility = value;
                RaisePropertyChanged("MagnifierVisibility");
            }
        }

        /// <summary>
        /// 绘制颜色
        /// </summary>
        public SolidColorBrush DrawColor
        {
            get { return drawColor; }
            set
            {
                // SolidColorBrush does not overload ==, so this compares references. A new brush
                // with the same colour still counts as a change and notifies, while reassigning
                // the same instance is ignored.
                if (drawColor == value)
                    return;
                drawColor = value;
                RaisePropertyChanged("DrawColor");
            }
        }
        /// <summary>
        /// Starts null, so bindings receive no brush until a colour is assigned.
        /// </summary>
        private SolidColorBrush drawColor;

        /// <summary>
        /// 放大尺寸
        /// </summary>
        public int MagnifierScale
        {
            get { return magnifierScale; }
            set
            {
                // Integer guard: setting the current scale again raises nothing.
                if (magnifierScale == value)
                    return;
                magnifierScale = value;
                RaisePropertyChanged("MagnifierScale");
            }
        }

        /// <summary>
        /// 放大镜距离左边的距离
        /// </summary>
        public double MagnifierLeft
        {
            get { return magnifierLeft; }
            set
            {
                if (magnifierLeft == value)
                    return;
                // Left and top are separate properties. Moving the magnifier diagonally takes two
                // assignments and raises two notifications, one per axis.
                magnifierLeft = value;
                RaisePropertyChanged("MagnifierLeft");
            }
        }

        /// <summary>
        /// 放大镜距离上面的距离
        /// </summary>
        public double MagnifierTop
        {
            get { return magnifierTop; }
            set
            {
                if (magnifierTop == value)
                    return;
                magnifierTop = value;
                RaisePropertyChanged("MagnifierTop");
            }
        }

        public bool IsCanvasEdit
        {
            get { return isCanvasEdit; }
            set
            {
                // Unguarded; every write notifies.
                isCanvasEdit = value;
                RaisePropertyChanged("IsCanvasEdit");
            }
        }

        /// <summary>
        /// 实物展台蒙版
        /// </summary>
        public Visibility CurTainVisible
        {
            get { return curTainVisible; }
            set
            {
                // Independent of CurTainType above. Changing the visibility does not change the
                // curtain type, and the reverse holds too.
                curTainVisible = value;
                RaisePropertyChanged("CurTainVisible");
            }
        }

        /// <summary>
        /// 超时回收
        /// </summary>
        public int DisappearTime
        {
            get { return disappearTime; }
            set
            {
                disappearTime = value;
                RaisePropertyChanged("DisappearTime");
            }
        }

        /// <summary>
        /// 实物展台需要的参数
        /// </summary>
        public AerialModel AerialModel
        {
            get { return aerialModel; }
            set
            {
                // Replacing the AerialModel instance notifies. Changes made inside the existing
                // instance reach the view only if AerialModel raises its own notifications.
                aerialModel = value;
                RaisePropertyChanged("AerialModel");
            }
        }

        /// <summary>
        /// 切割线分屏的数据
        /// </summary>
        public ObservableCollection<string> SplitLineModels { get { return splitLineModels; } set { splitLineModels = value; RaisePropertyChanged("SplitLineModels"); } }

        /// <summary>
        /// 切割线行数
        /// </summary>
        public int SplitLineRows
        {
            // Rows and columns notify separately. Changing both raises two events, and between
            // them the view sees one new value and one old. Both start at 0.
            get { return splitLineRows; }
            set { splitLineRows = value; RaisePropertyChanged("SplitLineRows"); }
        }
        private int splitLineRows;

        /// <summary>
        /// 切割线分屏列数
        /// </summary>
        public int SplitLineCols
        {
            get
            {
                return splitLineCols;
            }

            set
            {
                splitLineCols = value;
                RaisePropertyChanged("SplitLineCols");
            }
        }

        private int splitLineCols;

        /// <summary>
        /// 方形遮罩
        /// </summary>
        public Visibility FigureMaskVisible
        {
            get { return figureMaskVisible; }
            set
            {
                // The square and ellipse masks here, and the four edge masks below, are
                // independent visibility flags. No setter in this class keeps them consistent with
                // each other.
                figureMaskVisible = value;
                RaisePropertyChanged("FigureMaskVisible");
            }
        }

        /// <summary>
        /// 圆形遮罩
        /// </summary>
        public Visibility EllispeMaskVisible
        {
            get { return ellispeMaskVisible; }
            set
            {
                ellispeMaskVisible = value;
                RaisePropertyChanged("EllispeMaskVisible");
            }
        }

        /// <summary>
        /// 右边隐私模式蒙版显示
        /// </summary>
        public Visibility RightMaskVisible
        {
            get { return rightMaskVisible; }
            set
            {
                // Each edge mask notifies on every write. Showing all four edges takes four
                // assignments and raises four notifications.
                rightMaskVisible = value;
                RaisePropertyChanged("RightMaskVisible");
            }
        }

        /// <summary>
        /// 底部隐私模式蒙版显示
        /// </summary>
        public Visibility DownMaskVisible
        {
            get { return downMaskVisible; }
            set
            {
                downMaskVisible = value;
                RaisePropertyChanged("DownMaskVisible");
            }
        }


        /// <summary>
        /// 左边隐私模式蒙版显示
        /// </summary>
        public Visibility LeftMaskVisible
        {
            get { return leftMaskVisible; }
            set
            {
                leftMaskVisible = value;
                RaisePropertyChanged("LeftMaskVisible");
            }
        }

        /// <summary>
        /// 顶部隐私模式蒙版显示
        /// </summary>
        public Visibility UpMaskVisible
        {
            get { return upMaskVisible; }
            set
            {
                upMaskVisible = value;
                RaisePropertyChanged("UpMaskVisible");
            }
        }


        /// <summary>
        /// 预览类型
        /// </summary>
        public VisualPreviewEnum PreviewType
        {
            get { return previewType; }
            set
            {
                // The preview type is stored before IsNormalType is derived. Any value other than
                // Normal takes the else branch, not only one specific mode.
                previewType = value;
                if (value == VisualPreviewEnum.Normal)
                {
                    // Assigning IsNormalType runs its setter, which picks BackBrush, so
                    // notifications fire in the order BackBrush, IsNormalType, PreviewType. For
                    // example, setting Normal makes IsNormalType true and BackBrush the
                    // SchemeBackground resource.
                    IsNormalType = true;
                }
                else
                {
                    IsNormalType = false;
                }
                RaisePropertyChanged("PreviewType");
            }
        }

        /// <summary>
        /// Setting this directly changes BackBrush but leaves PreviewType as it was.
        /// </summary>
        public bool IsNormalType
        {
            get { return isNormalType; }
            set
            {
                isNormalType = value;
                if (value == true)
                {
                    // The resource is looked up in the application dictionary on every true
                    // assignment and cast to SolidColorBrush. The SchemeBackground entry must hold
                    // a SolidColorBrush, or the cast throws InvalidCastException.
                    BackBrush = (SolidColorBrush)(Application.Current.Resources["SchemeBackground"]);
                }
                else
                {
                    // The predefined shared black brush is assigned, not a new instance.
                    BackBrush = Brushes.Black;
                }
                RaisePropertyChanged("IsNormalType");
            }
        }

        /// <summary>
        /// 画中画相机
        /// </summary>
        public VisualPIPCameraModel PIPCamera
        {
            get { return pIPCamera; }
            set
            {
                pIPCamera = value;
                RaisePropertyChanged("PIPCamera");
            }
        }


        public ObservableCollection<VisualizerModel> VisualizerModels
        {
            get { return visualizerModels; }
            set
            {
                // Replacing the collection does not touch CurVisualModel. Keeping the current
                // model consistent with the new collection is left to callers.
                visualizerModels = value;
                RaisePropertyChanged("VisualizerModels");
            }
        }

        public VisualizerModel CurVisualModel
        {
            get { return curVisualModel; }
            set
            {
                // No null check, and no check that the model belongs to VisualizerModels; whatever
                // is assigned is announced.
                curVisualModel = value;
                RaisePropertyChanged("CurVisualModel");
            }
        }
        private VisualizerModel curVisualModel;

        public int Row
        {
            get { return row; }
            set
            {
                // Row and Col notify separately, so changing both raises two events. Each starts
                // at 0.
                row = value;
                RaisePropertyChanged("Row");
            }
        }
        private int row;

        public int Col
        {
            get { return col; }
            set
            {
                col = value;
                RaisePropertyChanged("Col");
            }
        }
        private int col;


        /// <summary>
        /// 检测是否在显示view
        /// </summary>
        public bool IsVideoShowing
        {
            get
            {
                return isVideoShowing;
            }

            set
            {
                // Guarded bool. Because the field starts false, the first assignment of false
                // raises no notification.
                if (isVideoShowing == value)
                    return;
                isVideoShowing = value;
                RaisePropertyChanged("IsVideoShowing");
            }
        }
        private bool isVideoShowing;


        public string LoadText
        {
            get
            {
                return loadText;
            }

            set
            {
                // String == compares contents, so an equal but distinct string raises nothing.
                // Null and the empty string differ, so switching between them notifies.
                if (loadText == value)
                    return;
                loadText = value;
                RaisePropertyChanged("LoadText");
            }
        }
        private string loadText;

        public string LoadDetailsText
        {
            get
            {
                return loadDetailsText;
            }

            set
            {
                // Unlike LoadText, this setter has no guard and notifies on every assignment.
                loadDetailsText = value;
                RaisePropertyChanged("LoadDetailsText");
            }
        }


        /// <summary>
        /// 主界面双机显示背景色
        /// </summary>
        public SolidColorBrush BackBrush
        {
            get { return backBrush; }
            set
            {
                // Also written by the IsNormalType setter. A direct assignment here is overwritten
                // the next time IsNormalType or PreviewType is set.
                backBrush = value;
                RaisePropertyChanged("BackBrush");
            }
        }

        /// <summary>
        /// 退出全屏按钮显示与否
        /// </summary>
        public Visibility QuitBtnVisible
        {
            get { return quitBtnVisible; }
            set
            {
                quitBtnVisible = value;
                RaisePropertyChanged("QuitBtnVisible");
            }
        }

        /// <summary>
        /// 白边提示
        /// </summary>
        public bool IsWhiteBorder
        {
            get { return isWhiteBorder; }
            set
            {
                isWhiteBorder = value;
                RaisePropertyChanged("IsWhiteBorder");
            }
        }

        /// <summary>
        /// The field starts at default(Visibility). Visible is that enum's zero value, so the grid
        /// counts as visible until something assigns otherwise.
        /// </summary>
        public Visibility SplitGirdVisible
        {
            get { return splitGirdVisible; }
            set
            {
                splitGirdVisible = value;
                RaisePropertyChanged("SplitGirdVisible");
            }
        }
        private Visibility splitGirdVisible;

        public SolidColorBrush WhiteBorderColor
        {
            get { return whiteBorderColor; }
            set
            {
                // InitializedAttribute writes the field directly rather than calling this setter,
                // so that starting colour raises no WhiteBorderColor notification.
                whiteBorderColor = value;
                RaisePropertyChanged("WhiteBorderColor");
            }
        }
        private SolidColorBrush whiteBorderColor;

        public bool IsShowToolBar
        {
            get { return isShowToolBar; }
            set
            {
                // Unguarded; every write notifies, even with the same value.
                isShowToolBar = value;
                RaisePropertyChanged("IsShowToolBar");
            }
        }

        public bool IsShowFolderChecked
        {
            get { return isShowFolderChecked; }
            set
            {
                isShowFolderChecked = value;
                RaisePropertyChanged("IsShowFolderChecked");
            }
        }

        public SolidColorBrush CanvasGridBackground
        {
            get { return canvasGridBackground; }
            set
            {
                canvasGridBackground = value;
                RaisePropertyChanged("CanvasGridBackground");
            }
        }

        /// <summary>
        /// 批注弹出框是否保持打开
        /// </summary>
        public bool XPopIsStaysOpen
        {
            get { return xPopIsStaysOpen; }
            set
            {
                xPopIsStaysOpen = value;
                RaisePropertyChanged("XPopIsStaysOpen");
            }
        }
        private bool xPopIsStaysOpen;


        /// <summary>
        /// Exposes a nested view model so the view can bind through it. Replacing the instance
        /// notifies, while its own properties notify through that object. It starts null until
        /// assigned.
        /// </summary>
        public StopMotionViewModel StopMotionViewModel
        {
            get { return stopMotionViewModel; }
            set
            {
                stopMotionViewModel = value;
                RaisePropertyChanged("StopMotionViewModel");
            }
        }
        private StopMotionViewModel stopMotionViewModel;


        /// <summary>
        /// 展示软框
        /// </summary>
        public bool IsShowSoftwareRect
        {
            get { return isShowSoftwareRect; }
            set
            {
                isShowSoftwareRect = value;
                RaisePropertyChanged("IsShowSoftwareRect");
            }
        }
        private bool isShowSoftwareRect;


        /// <summary>
        /// 是否展示多画面截取模式
        /// </summary>
        public bool IsMultiCaptureMode
        {
            get
            {
                return isMultiCaptureMode;
            }

            set
            {
                // Unguarded bool; every write notifies.
                isMultiCaptureMode = value;
                RaisePropertyChanged("IsMultiCaptureMode");
            }
        }
        private bool isMultiCaptureMode;


        /// <summary>
        /// 多画面截取页数
        /// </summary>
        public int PageCount
        {
            get
            {
                return pageCount;
            }

            set
            {
                // No range check. Zero or negative page counts are stored and forwarded as given.
                pageCount = value;
                RaisePropertyChanged("PageCount");
            }
        }




        /// <summary>
        /// 背光
        /// </summary>
        public string BacklightText
        {
            get
            {
                return backlightText;
            }

            set
            {
                // Each localized label from here down is written by RegisterLanguageHandle. A
                // value set elsewhere lasts only until that method runs again.
                backlightText = value;
                RaisePropertyChanged("BacklightText");
            }
        }
        private string backlightText;

        /// <summary>
        /// 恢复默认
        /// </summary>
        public string ResetText
        {
            get
            {
                return resetText;
            }

            set
            {
                resetText = value;
                RaisePropertyChanged("ResetText");
            }
        }
        private string resetText;


        /// <summary>
        /// 分辨率选择
        /// </summary>
        public string SelectResolutionText
        {
            get
            {
                return selectResolutionText;
            }

            set
            {
                selectResolutionText = value;
                RaisePropertyChanged("SelectResolutionText");
            }
        }
        private string selectResolutionText;


        /// <summary>
        /// 摄像头选择
        /// </summary>
        public string CameraSelectText
        {
            get
            {
                return cameraSelectText;
            }

            set
            {
                cameraSelectText = value;
                RaisePropertyChanged("CameraSelectText");
            }
        }
        private string cameraSelectText;

        /// <summary>
        /// 当前状态转化为视频状态
        /// </summary>
        public string SwitchToVideoText
        {
            get
            {
                return switchToVideoText;
            }

            set
            {
                switchToVideoText = value;
                RaisePropertyChanged("SwitchToVideoText");
            }
        }
        private string switchToVideoText;


        /// <summary>
        /// 没有可用摄像头提示信息
        /// </summary>
        public string EmptyTip
        {
            get
            {
                return emptyTip;
            }

            set
            {
                emptyTip = value;
                RaisePropertyChanged("EmptyTip");
            }
        }
        private string emptyTip;


        //右侧工具栏文本显示

        /// <summary>
        /// 适应屏幕文字显示
        /// </summary>
        public string FitScreenText
        {
            get
            {
                return fitScreenText;
            }

            set
            {
                fitScreenText = value;
                RaisePropertyChanged("FitScreenText");
            }
        }
        private string fitScreenText;

        /// <summary>
        /// 自动对焦文字显示
        /// </summary>
        public string FousText
        {
            get
            {
                return fousText;
            }

            set
            {
                fousText = value;
                RaisePropertyChanged("FousText");
            }
        }
        private string fousText;

        /// <summary>
        /// 静帧文字显示
        /// </summary>
        public string FreezeVideoText
        {
            get
            {
                return freezeVideoText;
            }

            set
            {
                freezeVideoText = value;
                RaisePropertyChanged("FreezeVideoText");
            }
        }
        private string freezeVideoText;

        /// <summary>
        /// 缩小文字显示
        /// </summary>
        public string ZoomOutText
        {
            get
            {
                return zoomOutText;
            }

            set
            {
                zoomOutText = value;
                RaisePropertyChanged("ZoomOutText");
            }
        }
        private string zoomOutText;

        /// <summary>
        /// 放大文字显示
        /// </summary>
        public string ZoomInText
        {
            get
            {
                return zoomInText;
            }

            set
            {
                zoomInText = value;
                RaisePropertyChanged("ZoomInText");
            }
        }
        private string zoomInText;

        /// <summary>
        /// 右旋转文字显示
        /// </summary>
        public string RightRateText
        {
            get
            {
                return rightRateText;
            }

            set
            {
                rightRateText = value;
                RaisePropertyChanged("RightRateText");
            }
        }
        private string rightRateText;

        /// <summary>
        /// 左旋转文字显示
        /// </summary>
        public string LeftRateText
        {
            get
            {
                return leftRateText;
            }

            set
            {
                leftRateText = value;
                RaisePropertyChanged("LeftRateText");
            }
        }
        private string leftRateText;

        /// <summary>
        /// RegisterLanguageHandle assigns the ROTATEKEY text here and then calls UpdateRotateText.
        /// </summary>
        public string RotateText
        {
            get
            {
                return rotateText;
            }
            set
            {
                rotateText = value;
                RaisePropertyChanged("RotateText");
            }
        }
        private string rotateText;

        /// <summary>
        /// 水平翻转
        /// </summary>
        public string HFlipText
        {
            get
            {
                return hFlipText;
            }

            set
            {
                hFlipText = value;
                RaisePropertyChanged("HFlipText");
            }
        }
        private string hFlipText;

        /// <summary>
        /// 垂直翻转
        /// </summary>
        public string VFlipText
        {
            get
            {
                return vFlipText;
            }

            set
            {
                vFlipText = value;
                RaisePropertyChanged("VFlipText");
            }
        }
        private string vFlipText;

        /// <summary>
        /// 灯光
        /// </summary>
        public string LampText
        {
            get
            {
                return lampText;
            }

            set
            {
                lampText = value;
                RaisePropertyChanged("LampText");
            }
        }
        private string lampText;

        /// <summary>
        /// 亮度
        /// </summary>
        public string BrightnessText
        {
            get { return brightnessText; }
            set
            {
                brightnessText = value;
                RaisePropertyChanged("BrightnessText");
            }
        }
        private string brightnessText;


        public SolidColorBrush MainGridBackground
        {
            get { return mainGridBackground; }
            set
            {
                mainGridBackground = value;
                RaisePropertyChanged("MainGridBackground");
            }
        }

        /// <summary>
        /// Layout sizes carry no guard or range check. Each write, including a repeated or negative
        /// value, is stored and notified as given.
        /// </summary>
        public double LeftToolBarWidth
        {
            get { return leftToolBarWidth; }
            set
            {
                leftToolBarWidth = value;
                RaisePropertyChanged("LeftToolBarWidth");
            }
        }

        public double SHBtnWidth
        {
            get { return shBtnWidth; }
            set
            {
                shBtnWidth = value;
                RaisePropertyChanged("SHBtnWidth");
            }
        }


        public double SHBtnHeight
        {
            get { return shBtnHeight; }
            set
            {
                shBtnHeight = value;
                RaisePropertyChanged("SHBtnHeight");
            }
        }


        public double QuitBtnColWidth
        {
            get { return quitBtnColWidth; }
            set
            {
                quitBtnColWidth = value;
                RaisePropertyChanged("QuitBtnColWidth");
            }
        }


        /// <summary>
        /// 缩放
        /// </summary>
        public string ScaleText
        {
            get
            {
                return scaleText;
            }

            set
            {
                scaleText = value;
                RaisePropertyChanged("ScaleText");
            }
        }
        private string scaleText;

        /// <summary>
        /// 页数
        /// </summary>
        public string PageCountText
        {
            get
            {
                return pageCountText;
            }

            set
            {
                pageCountText = value;
                RaisePropertyChanged("PageCountText");
            }
        }
        private string pageCountText;


        /// <summary>
        /// 视频滤镜
        /// </summary>
        public ObservableCollection<VideoFilterModel> VideoFilters
        {
            get { return videoFilters; }
            set
            {
                // Replacing the collection does not update CurrentFilter, which is a separate
                // reference and is not checked against this list.
                videoFilters = value;
                RaisePropertyChanged("VideoFilters");
            }
        }
        private ObservableCollection<VideoFilterModel> videoFilters;

        public VideoFilterModel CurrentFilter
        {
            get { return currentFilter; }
            set
            {
                // No null check. Assigning null is accepted and announced like any other filter.
                currentFilter = value;
                RaisePropertyChanged("CurrentFilter");
            }
        }
        private VideoFilterModel currentFilter;

        public bool EnableVideoFilter
        {
            get { return enableVideoFilter; }
            set
            {
                // InitializedAttribute sets this to false, and every write notifies whether or not
                // the value changed.
                enableVideoFilter = value;
                RaisePropertyChanged("EnableVideoFilter");
            }
        }
        private bool enableVideoFilter;

        public string VideoFilterText
        {
            get { return videoFilterText; }
            set
            {
                videoFilterText = value;
                RaisePropertyChanged("VideoFilterText");
            }
        }
        private string videoFilterText;

        public string SelectedCameraText
        {
            get { return selectedCameraText; }
            set
            {
                selectedCameraText = value;
                RaisePropertyChanged("SelectedCameraText");
            }
        }
        private string selectedCameraText;

        public string PowerFrequencyText
        {
            get { return powerFrequencyText; }
            set
            {
                powerFrequencyText = value;
                RaisePropertyChanged("PowerFrequencyText");
            }
        }
        private string powerFrequencyText;

        #endregion

        #region Method

        /// <summary>
        /// Sets the starting state: it starts the device list service, hides the quit button, seeds
        /// the white border colour from the theme and turns video filtering off.
        /// </summary>
        protected override void InitializedAttribute()
        {
            // Called on the shared singleton before any view state is set, so every call of this
            // method calls Start on that same instance.
            SwitchDeviceListModelSvc.Instance.Start();
            // IsVideoShowing has an equality guard. Since its field starts false, this assignment
            // normally raises no notification.
            IsVideoShowing = false;
            QuitBtnVisible = Visibility.Collapsed;
            // Writes the field rather than the property, so no WhiteBorderColor notification is
            // raised. The cast requires SchemeBackground to be a SolidColorBrush.
            whiteBorderColor = (SolidColorBrush)(Application.Current.Resources["SchemeBackground"]);
            EnableVideoFilter = false;
        }

        /// <summary>
        /// Copies strings from LanguageHelper.CurrentPackage into the label properties. Each call
        /// reads whichever package CurrentPackage returns at that moment. Every label setter here
        /// except LoadText notifies unconditionally, so bound labels refresh even when the text is
        /// the same.
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            FitScreenText = LanguageHelper.CurrentPackage["OPTIMALKEY"]; ;
            FousText = LanguageHelper.CurrentPackage["FOCUSKEY"]; ;
            FreezeVideoText = LanguageHelper.CurrentPackage["Key_Visualizer_FreezeVideo"];
            ZoomOutText = LanguageHelper.CurrentPackage["ZOOMOUTKEY"];
            ZoomInText = LanguageHelper.CurrentPackage["ZOOMINKEY"];
            RightRateText = LanguageHelper.CurrentPackage["RIGHTROTATEKEY"];
            LeftRateText = LanguageHelper.CurrentPackage["LEFTROTATEKEY"];
            HFlipText = LanguageHelper.CurrentPackage["Key_Visualizer_HFlipText"];
            VFlipText = LanguageHelper.CurrentPackage["Key_Visualizer_VFlipText"];
            EmptyTip = LanguageHelper.CurrentPackage["Key_Visualizer_EmptyTip"];
            // LoadText is the only label here with an equality guard. If the package yields the
            // same string, no notification fires for it.
            LoadText = LanguageHelper.CurrentPackage["LOADTEXT"];
            SwitchToVideoText = LanguageHelper.CurrentPackage["SWITCHTOVIDEOTEXT"];
            CameraSelectText = LanguageHelper.CurrentPackage["DEVICECHOICEKEY"];
            SelectResolutionText = LanguageHelper.CurrentPackage["RESOLUTIONKEY"];
            LampText = LanguageHelper.CurrentPackage["Key_LampText"];
            BrightnessText = LanguageHelper.CurrentPackage["Key_BrightnessText"];
            RotateText = LanguageHelper.CurrentPackage["ROTATEKEY"];
            ScaleText = LanguageHelper.CurrentPackage["Key_ScaleText"];
            ResetText = LanguageHelper.CurrentPackage["Key_ResetText"];
            BacklightText = LanguageHelper.CurrentPackage["Key_BacklightText"];
            PageCountText = LanguageHelper.CurrentPackage["Key_MultiMode_PageCount"];
            VideoFilterText= LanguageHelper.CurrentPackage["Key_VideoFilter"];
            SelectedCameraText = LanguageHelper.CurrentPackage["Key_Device_SelectedCamera"];
            PowerFrequencyText= LanguageHelper.CurrentPackage["Key_Device_PowerFrequency"];
            // These two calls run after every label is assigned, so they see all label properties
            // already holding the current package's strings.
            UpdateRotateText();
            InitFilters();
        }
        #endregion


    }
}
