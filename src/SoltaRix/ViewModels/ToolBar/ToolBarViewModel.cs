/*
 * Drives the toolbar shown over the video and visualizer views. It exposes localized labels,
 * visibility flags, button sizes and commands for binding, and turns button actions into
 * EventAggregator messages for the drawing, mask, curtain, split, PIP and magnifier subscribers.
 * Most tool state lives in one shared ToolBarParameter object, which NavigationSelectionChanged
 * replaces with the one carried by the selected navigation, so every handler reads and writes
 * whichever instance is current. Most drawing handlers set ToolBarParameter.DrawType, clear the
 * check flags of the other tool groups, then publish a DarwTypeEventArg carrying color and size.
 * InitVisualParam restores saved pen, color, eraser and magnifier settings once, and several
 * commands forward straight to ToolBarViewModelService.
 */
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.SubWindows;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services.VisualizerNavigation;
using SoltaRix.VisualizerTool.Views;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.Views.SubWindows.CustomMessage;
using SoltaRix.ViewModels.Visualizer;
using SoltaRix.ViewModels.Services.ToolBar;
using System.Collections.ObjectModel;
using System.Windows.Media;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Helpers;
using MToolKit.MVVM;

namespace SoltaRix.ViewModels.ToolBar
{
    /// <summary>
    /// Also implements ISizeOptionModel. The size properties below start with fixed defaults, and
    /// InitCtrSize replaces them from CtrSizeSvc, so the same bindings serve both the defaults and
    /// the recalculated sizes.
    /// </summary>
    public class ToolBarViewModel : BaseViewModel,ISizeOptionModel
    {
        #region properties
        /// <summary>
        /// 平移工具提示
        /// </summary>
        private string canvasMoveTooltip;

        /// <summary>
        /// 选择工具提示
        /// </summary>
        private string selectTooltip;

        /// <summary>
        /// 批注清除提示
        /// </summary>
        private string clearTooltip;

        /// <summary>
        /// 一级工具栏显示相关属性
        /// </summary>
        private Visibility toolBarMainVisibility;

        /// <summary>
        /// 小语种识别文本属性
        /// </summary>
        private string figTransText;

        /// <summary>
        /// InitDisappearings fills this with four entries in the order 3, 5, 10 and 20 seconds.
        /// InitVisualParam calls it once and takes the first entry as
        /// ToolBarParameter.CurDisappearinTime, so the fresh default is the 3-second model.
        /// </summary>
        private ObservableCollection<DisappearinTimeModel> disappearTimeModels = new ObservableCollection<DisappearinTimeModel>();

        /// <summary>
        /// 显示工具栏总开关是否可选
        /// </summary>
        private bool isVisualToolEnabled;

        /// <summary>
        /// Starts true. InkcanvasClear sets it to false before showing its confirmation dialog.
        /// Most tool handlers below set it back to true before they publish, so it stays false only
        /// until another tool is chosen or the clear goes through with Select active.
        /// </summary>
        private bool inkcanvasBackEnabled = true;

        /// <summary>
        /// 第二级工具栏中心按钮状态属性
        /// </summary>
        private bool barcodeCanEnable = true;

        /// <summary>
        /// 批注状态提示文本
        /// </summary>
        private string lightText;

        /// <summary>
        /// 当前画笔状态是否为进行遮罩状态
        /// 当前显示画面是否被遮罩遮挡
        /// </summary>
        private bool shadeLayer = false;

        /// <summary>
        /// 视频管理视图模型
        /// </summary>
        public VideoManagerViewModel VideoManagerViewModel { get; set; }

        /// <summary>
        /// 工具栏传值对象
        /// </summary>
        private ToolBarParameterModel toolBarParameter = new ToolBarParameterModel();

        /// <summary>
        /// 字号集合
        /// </summary>
        private ObservableCollection<FontSizeModel> fontSizes = new ObservableCollection<FontSizeModel>();

        /// <summary>
        /// 源小语种当前选择索引
        /// </summary>
        private int srcFigTransLanguageIndex = 0;

        /// <summary>
        /// 源小语种集合
        /// </summary>
        private ObservableCollection<FigTransLanguage> srcFigTransLanguages = new ObservableCollection<FigTransLanguage>();

        /// <summary>
        /// 目标小语种当前选择索引
        /// </summary>
        private int destFigTransLanguageIndex = 0;

        /// <summary>
        /// 目标小语种集合
        /// </summary>
        private ObservableCollection<FigTransLanguage> destFigTransLanguages = new ObservableCollection<FigTransLanguage>();

        /// <summary>
        /// 隐藏与显示 返回顶部按钮 属性
        /// </summary>
        private Visibility fitScreenVisibility = Visibility.Collapsed;

        /// <summary>
        /// These are the default 34-unit sizes for the virtual camera button. InitCtrSize replaces
        /// them with the size service's values scaled by 1.2, so a service width of 30 becomes 36.
        /// </summary>
        private double vBtnWidth = 34;

        private double vBtnHeight = 34;

        /// <summary>
        /// These are the default 40-unit sizes for the lower-level toolbar buttons. InitCtrSize
        /// copies them unchanged from CtrSizeSvc.BootomFucBtnWidth and BootomFucBtnHeight.
        /// </summary>
        private double vWBtnWidth = 40;

        private double vWBtnHeight = 40;

        /// <summary>
        /// The 20-unit ellipse defaults hold only until InitCtrSize runs. After that the width
        /// comes from VBtnWidth / 1.5 and the height from VWBtnHeight / 2.
        /// </summary>
        private double vWEllipseWidth = 20;

        private double vWEllipseHeight = 20;

        /// <summary>
        /// The three link icons start collapsed. InitDeviceState and DeviceStateChangedEvent make
        /// at most one of them visible, matching the USB, AP or STA connection kind.
        /// HiddeDeviceLinkStateIcon collapses all three.
        /// </summary>
        private Visibility uSBLinkVisible = Visibility.Collapsed;
        private Visibility wIFIAPLinkVisible = Visibility.Collapsed;
        private Visibility wIFISTALinkVisible = Visibility.Collapsed;
        /// <summary>
        /// Starts visible. InitializedAttribute collapses it only when
        /// App.SoftwareModel.IsHideSwitchTool equals 1.
        /// </summary>
        private Visibility switchToolVisible = Visibility.Visible;
        private string eraserSizeText;
        private string fontText;
        private string sizeText;
        /// <summary>
        /// These label fields start as empty strings rather than null. Bound text therefore shows
        /// nothing until RegisterLanguageHandle assigns the localized values.
        /// </summary>
        private string leftRotateText = string.Empty;
        private string rightRotateText = string.Empty;
        private string zoomInText = string.Empty;
        private string zoomOutText = string.Empty;
        private string originalText = string.Empty;
        private string optimalText = string.Empty;
        private string watermarkText = string.Empty;
        private string focusName = string.Empty;
        private string detectText = string.Empty;
        private string deputyStartText = string.Empty;
        private string fullScreenText = string.Empty;
        private string deputyConfigText = string.Empty;
        private string addMosaicText = string.Empty;
        private bool isShowRotateBtn;
        private bool isShowExitBtn;
        private string openMouseByFigTransText;
        private string destLanguageText;
        private string srcLangugeText;
        private string quitRegScanText;
        private string regScanCheckedText;
        private string regScanBtnText;
        /// <summary>
        /// FreezeVideoText does not keep one fixed label. LockVedio switches it to the unfreeze
        /// text and UnFreezeVedio switches it back, so one button label reflects the current frozen
        /// state.
        /// </summary>
        private string freezeVideoText;
        private string unFreezeVideoText;

        #region Tips
        private string magnifierText;
        private string rectangleText;
        private string solidRectText;
        private string triangleText;
        private string solidTriangleText;
        private string straightLineText;
        private string virtualLineText;
        private string ellipseText;
        private string solidEllipseText;
        private string arrowText;
        private string twoArrowText;
        private string pencilText;
        private string inputTextText;
        private string eraserText;
        private string backText;
        private string changA3A4Text;
        private string smoothPenText;
        private string highlighterPenText;
        private string disappearingInkText;
        private string spotlightBoxText;
        private string horizontalText;
        private string verticalText;
        private string noneText;
        private string rotateText;
        #endregion
        #endregion

        public ToolBarViewModel()
        {
        }

        /// <summary>
        /// 消隐时间数据集
        /// </summary>
        public ObservableCollection<DisappearinTimeModel> DisappearTimeModels
        {
            get { return disappearTimeModels; }
            // Replacing the whole collection raises the change notification so a bound list
            // rebinds to the new instance. InitDisappearings adds to whichever instance is held at
            // that moment.
            set
            {
                disappearTimeModels = value;
                this.RaisePropertyChanged("DisappearTimeModels");
            }
        }

        public ObservableCollection<FontSizeModel> FontSizes
        {
            get { return fontSizes; }
            set
            {
                fontSizes = value;
                this.RaisePropertyChanged("FontSizes");
            }
        }

        /// <summary>
        /// 平移工具提示
        /// </summary>
        public string CanvasMoveTooltip
        {
            get { return canvasMoveTooltip; }
            set
            {
                canvasMoveTooltip = value;
                this.RaisePropertyChanged("CanvasMoveTooltip");
            }
        }

        /// <summary>
        /// 选择工具提示
        /// </summary>
        public string SelectTooltip
        {
            get { return selectTooltip; }
            set
            {
                selectTooltip = value;
                this.RaisePropertyChanged("SelectTooltip");
            }
        }

        /// <summary>
        /// 批注清除提示
        /// </summary>
        public string ClearTooltip
        {
            get { return clearTooltip; }
            set
            {
                clearTooltip = value;
                this.RaisePropertyChanged("ClearTooltip");
            }
        }

        /// <summary>
        /// 一级工具栏显示相关属性
        /// </summary>
        public Visibility ToolBarMainVisibility
        {
            get { return toolBarMainVisibility; }
            set
            {
                toolBarMainVisibility = value;
                this.RaisePropertyChanged("ToolBarMainVisibility");
            }
        }

        /// <summary>
        /// 常规批注擦除是否可选
        /// </summary>
        public bool InkcanvasBackEnabled
        {
            get { return inkcanvasBackEnabled; }
            set
            {
                inkcanvasBackEnabled = value;
                this.RaisePropertyChanged("InkcanvasBackEnabled");
            }
        }

        /// <summary>
        /// 第二级工具栏中心按钮状态属性
        /// </summary>
        public bool BarcodeCanEnable
        {
            get { return barcodeCanEnable; }
            set
            {
                barcodeCanEnable = value;
                this.RaisePropertyChanged("BarcodeCanEnable");
            }
        }

        /// <summary>
        /// 当前画笔状态是否为进行遮罩状态
        /// 当前显示画面是否被遮罩遮挡
        /// </summary>
        public bool ShadeLayer
        {
            get { return shadeLayer; }
            set
            {
                shadeLayer = value;
                this.RaisePropertyChanged("ShadeLayer");
            }
        }

        /// <summary>
        /// 工具栏传值对象
        /// </summary>
        public ToolBarParameterModel ToolBarParameter
        {
            get { return toolBarParameter; }
            // NavigationSelectionChanged replaces this object whenever the selected navigation
            // changes. Raising the notification makes every binding that goes through
            // ToolBarParameter re-read from the new instance. Later command handlers mutate that
            // instance, and state set on the previous object stays on that object.
            set
            {
                toolBarParameter = value;
                this.RaisePropertyChanged("ToolBarParameter");
            }
        }

        /// <summary>
        /// 源小语种当前选择索引
        /// </summary>
        public int SrcFigTransLanguageIndex
        {
            get { return srcFigTransLanguageIndex; }
            set
            {
                srcFigTransLanguageIndex = value;
                this.RaisePropertyChanged("SrcFigTransLanguageIndex");
            }
        }

        /// <summary>
        /// 小语种识别文本属性
        /// </summary>
        public string FigTransText
        {
            get { return figTransText; }
            set
            {
                figTransText = value;
                this.RaisePropertyChanged("FigTransText");
            }
        }

        /// <summary>
        /// 源小语种集合
        /// </summary>
        public ObservableCollection<FigTransLanguage> SrcFigTransLanguages
        {
            get { return srcFigTransLanguages; }
            set
            {
                srcFigTransLanguages = value;
                this.RaisePropertyChanged("SrcFigTransLanguages");
            }
        }

        /// <summary>
        /// 目标小语种当前选择索引
        /// </summary>
        public int DestFigTransLanguageIndex
        {
            get { return destFigTransLanguageIndex; }
            set
            {
                destFigTransLanguageIndex = value;
                this.RaisePropertyChanged("DestFigTransLanguageIndex");
            }
        }

        /// <summary>
        /// 目标小语种集合
        /// </summary>
        public ObservableCollection<FigTransLanguage> DestFigTransLanguages
        {
            get { return destFigTransLanguages; }
            set
            {
                destFigTransLanguages = value;
                this.RaisePropertyChanged("DestFigTransLanguages");
            }
        }

        /// <summary>
        /// 隐藏与显示 返回顶部按钮 属性
        /// </summary>
        public Visibility FitScreenVisibility
        {
            get { return fitScreenVisibility; }
            set
            {
                fitScreenVisibility = value;
                this.RaisePropertyChanged("FitScreenVisibility");
            }
        }

        /// <summary>
        /// 显示工具栏总开关是否可选
        /// </summary>
        public bool IsVisualToolEnabled
        {
            get { return isVisualToolEnabled; }
            set
            {
                isVisualToolEnabled = value;
                this.RaisePropertyChanged("IsVisualToolEnabled");
            }
        }

        /// <summary>
        /// 批注状态提示文本
        /// </summary>
        public string LightText
        {
            get { return lightText; }
            set
            {
                lightText = value;
                this.RaisePropertyChanged("LightText");
            }
        }
        /// <summary>
        /// 小窗口提示
        /// </summary>
        private string pIPToolTip;
        public string PIPToolTip
        {
            get { return pIPToolTip; }
            set
            {
                pIPToolTip = value;
                this.RaisePropertyChanged("PIPToolTip");
            }
        }
        /// <summary>
        /// 遮罩工具
        /// </summary>
        private string maskTip;
        private string maskText;
        private string transparantMaskText;
        private string rectSpotLightText;
        private string ellipseSpotlightText;
        /// <summary>
        /// 遮罩提示
        /// </summary>
        public string MaskTip
        {
            get { return maskTip; }
            set
            {
                maskTip = value;
                this.RaisePropertyChanged("MaskTip");
            }
        }
        public string MaskText
        {
            get { return maskText; }
            set
            {
                maskText = value;
                this.RaisePropertyChanged("MaskText");
            }
        }
        public string TransparantMaskText
        {
            get { return transparantMaskText; }
            set
            {
                transparantMaskText = value;
                this.RaisePropertyChanged("TransparantMaskText");
            }
        }
        /// <summary>
        /// 聚光灯文本
        /// </summary>
        public string RectSpotLightText
        {
            get { return rectSpotLightText; }
            set
            {
                rectSpotLightText = value;
                this.RaisePropertyChanged("RectSpotLightText");
            }
        }
        public string EllipseSpotlightText
        {
            get { return ellipseSpotlightText; }
            set
            {
                ellipseSpotlightText = value;
                this.RaisePropertyChanged("EllipseSpotlightText");
            }
        }
        /// <summary>
        /// 参考线
        /// </summary>
        private string gridLineTip;
        /// <summary>
        /// 参考线提示
        /// </summary>
        public string GridLineTip
        {
            get { return gridLineTip; }
            set
            {
                gridLineTip = value;
                this.RaisePropertyChanged("GridLineTip");
            }
        }
        /// <summary>
        /// 形状
        /// </summary>
        private string shapeTip;
        /// <summary>
        /// 形状提示
        /// </summary>
        public string ShapeTip
        {
            get { return shapeTip; }
            set
            {
                shapeTip = value;
                this.RaisePropertyChanged("ShapeTip");
            }
        }
        /// <summary>
        /// 绘制笔
        /// </summary>
        private string lineOptionTip;

        /// <summary>
        /// 绘制笔提示
        /// </summary>
        public string LineOptionTip
        {
            get { return lineOptionTip; }
            set
            {
                lineOptionTip = value;
                this.RaisePropertyChanged("LineOptionTip");
            }
        }
        /// <summary>
        /// 扫一扫
        /// </summary>
        private string sweeperTip;
        /// <summary>
        /// 扫一扫提示
        /// </summary>
        public string SweeperTip
        {
            get { return sweeperTip; }
            set
            {
                sweeperTip = value;
                this.RaisePropertyChanged("SweeperTip");
            }
        }
        /// <summary>
        /// 设备连接方式
        /// </summary>
        private string deviceConnectionTip;
        /// <summary>
        /// 设备提示
        /// </summary>
        public string DeviceConnectionTip
        {
            get { return deviceConnectionTip; }
            set
            {
                deviceConnectionTip = value;
                this.RaisePropertyChanged("DeviceConnectionTip");
            }
        }

        private bool visualCamDeviceConnected;
        /// <summary>
        /// 顶层摄像头是否连开启
        /// </summary>
        public bool VisualCamDeviceConnected
        {
            get { return visualCamDeviceConnected; }
            set
            {
                visualCamDeviceConnected = value;
                this.RaisePropertyChanged("VisualCamDeviceConnected");
            }
        }
        /// <summary>
        /// 工具按钮箭头显示
        /// </summary>
        private Visibility toolBtnVisible;
        /// <summary>
        /// 工具按钮
        /// </summary>
        public Visibility ToolBtnVisible
        {
            get { return toolBtnVisible; }
            set
            {
                toolBtnVisible = value;
                this.RaisePropertyChanged("ToolBtnVisible");
            }
        }

        public double VBtnWidth
        {
            get { return vBtnWidth; }
            set
            {
                vBtnWidth = value;
                this.RaisePropertyChanged("VBtnWidth");
            }
        }

        public double VBtnHeight
        {
            get { return vBtnHeight; }
            set
            {
                vBtnHeight = value;
                this.RaisePropertyChanged("VBtnHeight");
            }
        }

        public double VWBtnWidth
        {
            get { return vWBtnWidth; }
            set
            {
                vWBtnWidth = value;
                this.RaisePropertyChanged("VWBtnWidth");
            }
        }

        public double VWBtnHeight
        {
            get { return vWBtnHeight; }
            set
            {
                vWBtnHeight = value;
                this.RaisePropertyChanged("VWBtnHeight");
            }
        }

        public double VWEllipseWidth
        {
            get { return vWEllipseWidth; }
            set
            {
                vWEllipseWidth = value;
                this.RaisePropertyChanged("VWEllipseWidth");
            }
        }

        public double VWEllipseHeight
        {
            get { return vWEllipseHeight; }
            set
            {
                vWEllipseHeight = value;
                this.RaisePropertyChanged("VWEllipseHeight");
            }
        }

        public Visibility USBLinkVisible
        {
            get { return uSBLinkVisible; }
            set
            {
                uSBLinkVisible = value;
                this.RaisePropertyChanged("USBLinkVisible");
            }
        }



        public Visibility WIFIAPLinkVisible
        {
            get { return wIFIAPLinkVisible; }
            set
            {
                wIFIAPLinkVisible = value;
                this.RaisePropertyChanged("WIFIAPLinkVisible");
            }
        }

        public Visibility WIFISTALinkVisible
        {
            get { return wIFISTALinkVisible; }
            set
            {
                wIFISTALinkVisible = value;
                this.RaisePropertyChanged("WIFISTALinkVisible");
            }
        }

        public Visibility SwitchToolVisible
        {
            get { return switchToolVisible; }
            set
            {
                switchToolVisible = value;
                this.RaisePropertyChanged("SwitchToolVisible");
            }
        }


        public string EraserSizeText
        {
            get { return eraserSizeText; }
            set
            {
                eraserSizeText = value;
                this.RaisePropertyChanged("EraserSizeText");
            }
        }

        public string FontText
        {
            get { return fontText; }
            set
            {
                fontText = value;
                this.RaisePropertyChanged("FontText");
            }
        }

        public string SizeText
        {
            get { return sizeText; }
            set
            {
                sizeText = value;
                this.RaisePropertyChanged("SizeText");
            }
        }

        /// <summary>
        /// 如果画面被全屏显示的话，左右70%的部分就应该隐藏旋转按钮，等画面恢复原样后，按钮再显示出来
        /// </summary>
        public bool IsShowRotateBtn
        {
            get { return isShowRotateBtn; }
            set { isShowRotateBtn = value; this.RaisePropertyChanged("IsShowRotateBtn"); }
        }
        /// <summary>
        /// 用来退出全屏的按钮，需要判断左右的比例，可以在中间显示退出按钮
        /// </summary>
        public bool IsShowExitBtn
        {
            get { return isShowExitBtn; }
            set { isShowExitBtn = value; this.RaisePropertyChanged("IsShowExitBtn"); }
        }
        /// <summary>
        /// 开关鼠标识别的文本资源
        /// </summary>
        public string OpenMouseByFigTransText
        {
            get { return openMouseByFigTransText; }
            set { openMouseByFigTransText = value; this.RaisePropertyChanged("OpenMouseByFigTransText"); }
        }

        /// <summary>
        /// 目标语种文本资源
        /// </summary>
        public string DestLanuageText
        {
            get { return destLanguageText; }
            // The notification name has to match the property's spelling, DestLanuageText, not the
            // field name destLanguageText. Otherwise bound labels would not refresh.
            set { destLanguageText = value; this.RaisePropertyChanged("DestLanuageText"); }
        }
        /// <summary>
        /// 源语种标签文本
        /// </summary>
        public string SrcLangugeText
        {
            get { return srcLangugeText; }
            set { srcLangugeText = value; this.RaisePropertyChanged("SrcLangugeText"); }
        }

        /// <summary>
        /// 退出串屏文本
        /// </summary>
        public string QuitRegScanText
        {
            get { return quitRegScanText; }
            set { quitRegScanText = value; this.RaisePropertyChanged("QuitRegScanText"); }
        }
        /// <summary>
        /// 串屏Toggle选中的文本
        /// </summary>
        public string RegScanCheckedText
        {
            get { return regScanCheckedText; }
            set { regScanCheckedText = value; this.RaisePropertyChanged("RegScanCheckedText"); }
        }
        /// <summary>
        /// 串屏按钮的文本
        /// </summary>
        public string RegScanBtnText
        {
            get { return regScanBtnText; }
            set { regScanBtnText = value; this.RaisePropertyChanged("RegScanBtnText"); }
        }
        /// <summary>
        /// 左旋转按钮文本
        /// </summary>
        public string LeftRotateText
        {
            get { return leftRotateText; }
            set
            {
                leftRotateText = value;
                this.RaisePropertyChanged("LeftRotateText");
            }
        }
        /// <summary>
        /// 右旋转按钮文本
        /// </summary>
        public string RightRotateText
        {
            get { return rightRotateText; }
            set
            {
                rightRotateText = value;
                this.RaisePropertyChanged("RightRotateText");
            }
        }
        /// <summary>
        /// 绘画图片放大
        /// </summary>
        public string ZoomInText
        {
            get { return zoomInText; }
            set
            {
                zoomInText = value;
                this.RaisePropertyChanged("ZoomInText");
            }
        }
        /// <summary>
        /// 绘画图片缩小
        /// </summary>
        public string ZoomOutText
        {
            get { return zoomOutText; }
            set
            {
                zoomOutText = value;
                this.RaisePropertyChanged("ZoomOutText");
            }
        }
        /// <summary>
        /// 原图显示
        /// </summary>
        public string OriginalText
        {
            get { return originalText; }
            set
            {
                originalText = value;
                this.RaisePropertyChanged("OriginalText");
            }
        }
        /// <summary>
        /// 适屏显示
        /// </summary>
        public string OptimalText
        {
            get { return optimalText; }
            set
            {
                optimalText = value;
                this.RaisePropertyChanged("OptimalText");
            }
        }
        /// <summary>
        /// 批注置顶状态的文本
        /// </summary>
        public string WatermarkText
        {
            get { return watermarkText; }
            set
            {
                watermarkText = value;
                this.RaisePropertyChanged("WatermarkText");
            }
        }

        /// <summary>
        /// 对焦文本资源
        /// </summary>
        public string FocusText
        {
            // This property is backed by the field focusName. The notification uses the property
            // name FocusText, because bindings listen for that name and not the field's.
            get { return focusName; }
            set
            {
                focusName = value;
                this.RaisePropertyChanged("FocusText");
            }
        }
        /// <summary>
        /// 手动去边文本
        /// </summary>
        public string DetectText
        {
            get { return detectText; }
            set
            {
                detectText = value;
                this.RaisePropertyChanged("DetectText");
            }
        }
        /// <summary>
        /// 副摄像头按钮文本
        /// </summary>
        public string DeputyStartText
        {
            get { return deputyStartText; }
            set
            {
                deputyStartText = value;
                this.RaisePropertyChanged("DeputyStartText");
            }
        }
        /// <summary>
        /// 文档全屏提示
        /// </summary>
        public string FullScreenText
        {
            get { return fullScreenText; }
            set
            {
                fullScreenText = value;
                this.RaisePropertyChanged("FullScreenText");
            }
        }
        /// <summary>
        /// 副摄像头参数设置按钮文本
        /// </summary>
        public string DeputyConfigText
        {
            get { return deputyConfigText; }
            set
            {
                deputyConfigText = value;
                this.RaisePropertyChanged("DeputyConfigText");
            }
        }
        /// <summary>
        /// 马赛克按钮按钮显示文本
        /// </summary>
        public string AddMosaicText
        {
            get { return addMosaicText; }
            set { addMosaicText = value; this.RaisePropertyChanged("AddMosaicText"); }
        }
        /// <summary>
        /// 冻结/解冻视频按钮文本
        /// </summary>
        public string FreezeVideoText
        {
            get { return freezeVideoText;}
            set { freezeVideoText = value; this.RaisePropertyChanged("FreezeVideoText"); }
        }
        public string UnFreezeVideoText
        {
            get { return unFreezeVideoText; }
            set { unFreezeVideoText = value; this.RaisePropertyChanged("UnFreezeVideoText"); }
        }
        /// <summary>
        /// 放大镜工具提示文本
        /// </summary>
        public string MagnifierText
        {
            get { return magnifierText; }
            set
            {
                magnifierText = value;
                this.RaisePropertyChanged("MagnifierText");
            }
        }

        /// <summary>
        /// 矩形工具提示文本
        /// </summary>
        public string RectangleText
        {
            get { return rectangleText; }
            set
            {
                rectangleText = value;
                this.RaisePropertyChanged("RectangleText");
            }
        }

        /// <summary>
        /// 实心矩形工具提示文本
        /// </summary>
        public string SolidRectText
        {
            get { return solidRectText; }
            set
            {
                solidRectText = value;
                this.RaisePropertyChanged("SolidRectText");
            }
        }

        /// <summary>
        /// 三角形工具提示文本
        /// </summary>
        public string TriangleText
        {
            get { return triangleText; }
            set
            {
                triangleText = value;
                this.RaisePropertyChanged("TriangleText");
            }
        }

        /// <summary>
        /// 实心三角形文本
        /// </summary>
        public string SolidTriangleText
        {
            get { return solidTriangleText; }
            set
            {
                solidTriangleText = value;
                this.RaisePropertyChanged("SolidTriangleText");
            }
        }

        /// <summary>
        /// 直线工具提示文本
        /// </summary>
        public string StraightLineText
        {
            get { return straightLineText; }
            set
            {
                straightLineText = value;
                this.RaisePropertyChanged("StraightLineText");
            }
        }

        /// <summary>
        /// 虚线工具提示文本
        /// </summary>
        public string VirtualLineText
        {
            get { return virtualLineText; }
            set
            {
                virtualLineText = value;
                this.RaisePropertyChanged("VirtualLineText");
            }
        }

        /// <summary>
        /// 椭圆工具提示文本
        /// </summary>
        public string EllipseText
        {
            get { return ellipseText; }
            set
            {
                ellipseText = value;
                this.RaisePropertyChanged("EllipseText");
            }
        }

        /// <summary>
        /// 实心椭圆
        /// </summary>
        public string SolidEllipseText
        {
            get { return solidEllipseText; }
            set
            {
                solidEllipseText = value;
                this.RaisePropertyChanged("SolidEllipseText");
            }
        }

        /// <summary>
        /// 箭头工具提示文本
        /// </summary>
        public string ArrowText
        {
            get { return arrowText; }
            set
            {
                arrowText = value;
                this.RaisePropertyChanged("ArrowText");
            }
        }

        /// <summary>
        /// 双箭头工具提示文本
        /// </summary>
        public string TwoArrowText
        {
            get { return twoArrowText; }
            set
            {
                twoArrowText = value;
                this.RaisePropertyChanged("TwoArrowText");
            }
        }

        /// <summary>
        /// 画笔工具提示文本
        /// </summary>
        public string PencilText
        {
            get { return pencilText; }
            set
            {
                pencilText = value;
                this.RaisePropertyChanged("PencilText");
            }
        }

        /// <summary>
        /// 输入工具提示文本
        /// </summary>
        public string InputTextText
        {
            get { return inputTextText; }
            set
            {
                inputTextText = value;
                this.RaisePropertyChanged("InputTextText");
            }
        }

        /// <summary>
        /// 橡皮擦工具提示文本
        /// </summary>
        public string EraserText
        {
            get { return eraserText; }
            set
            {
                eraserText = value;
                this.RaisePropertyChanged("EraserText");
            }
        }

        /// <summary>
        /// 撤销工具提示文本
        /// </summary>
        public string BackText
        {
            get { return backText; }
            set
            {
                backText = value;
                this.RaisePropertyChanged("BackText");
            }
        }

        /// <summary>
        /// a3a4切换按钮文本
        /// </summary>
        public string ChangA3A4Text
        {
            get { return changA3A4Text; }
            set
            {
                // Unlike the other setters in this class, this one returns early when the value is
                // unchanged. Assigning the same "A3/A4" text again raises no PropertyChanged.
                if (changA3A4Text == value) return;
                changA3A4Text = value;
                this.RaisePropertyChanged("ChangA3A4Text");
            }
        }

        /// <summary>
        /// 平滑笔文本
        /// </summary>
        public string SmoothPenText
        {
            get { return smoothPenText; }
            set
            {
                smoothPenText = value;
                this.RaisePropertyChanged("SmoothPenText");
            }
        }
        /// <summary>
        /// 高亮笔文本
        /// </summary>
        public string HighlighterPenText
        {
            get { return highlighterPenText; }
            set
            {
                highlighterPenText = value;
                this.RaisePropertyChanged("HighlighterPenText");
            }
        }
        /// <summary>
        /// 消隐笔文本
        /// </summary>
        public string DisappearingInkText
        {
            get { return disappearingInkText; }
            set
            {
                disappearingInkText = value;
                this.RaisePropertyChanged("DisappearingInkText");
            }
        }
        /// <summary>
        /// 聚光灯文本
        /// </summary>
        public string SpotlightBoxText
        {
            get { return spotlightBoxText; }
            set
            {
                spotlightBoxText = value;
                this.RaisePropertyChanged("SpotlightBoxText");
            }
        }
        /// <summary>
        /// 横向文本
        /// </summary>
        public string HorizontalText
        {
            get { return horizontalText; }
            set
            {
                horizontalText = value;
                this.RaisePropertyChanged("HorizontalText");
            }
        }
        /// <summary>
        /// 纵向文本
        /// </summary>
        public string VerticalText
        {
            get { return verticalText; }
            set
            {
                verticalText = value;
                this.RaisePropertyChanged("VerticalText");
            }
        }
        /// <summary>
        /// 无文本
        /// </summary>
        public string NoneText
        {
            get { return noneText; }
            set
            {
                noneText = value;
                this.RaisePropertyChanged("NoneText");
            }
        }

        /// <summary>
        /// 旋转文本
        /// </summary>
        public string RotateText
        {
            get { return rotateText; }
            set
            {
                rotateText = value;
                this.RaisePropertyChanged("RotateText");
            }
        }

        public ICommand CloseRegScanCommand { get; set; }
        public ICommand OpenRegScanCommand { get; set; }

        public ICommand DestFigTransLanuageChanged { get; set; }
        public ICommand SrcFigTransLanguageChanged { get; set; }
        public ICommand FigTransClickCommand { get; set; }
        public ICommand FigTransCheckedCommand { get; set; }
        public ICommand FigTransUncheckedCommand { get; set; }
        /// <summary>
        /// InitializedCommand binds this to CalllBack, which publishes an undo request and then a
        /// Move draw type. EraserCommand is bound to Eraser in the same place.
        /// </summary>
        public ICommand CalllBackCommand { get; set; }
        public ICommand EraserCommand { get; set; }

        /// <summary>
        /// 冻结视频
        /// </summary>
        public ICommand FreezeVedioCommand { get; set; }
        /// <summary>
        /// 解冻视频
        /// </summary>
        public ICommand UnFreezeVedioCommand { get; set; }
        /// <summary>
        /// 左旋转命令
        /// </summary>
        public ICommand LeftRotateCommand { get; set; }
        /// <summary>
        /// 右旋转命令
        /// </summary>
        public ICommand RightRotateCommand { get; set; }
        /// <summary>
        /// 缩小命令
        /// </summary>
        public ICommand ZoomOutCommand { get; set; }
        /// <summary>
        /// 放大命令
        /// </summary>
        public ICommand ZoomInCommand { get; set; }
        /// <summary>
        /// 原图
        /// </summary>
        public ICommand OriginalCommand { get; set; }
        /// <summary>
        /// 手动去边
        /// </summary>
        public ICommand DetectCustomCommand { get; set; }
        /// <summary>
        /// 书本去边命令
        /// </summary>
        public ICommand BookDetectCustomCommand { get; set; }
        /// <summary>
        /// 视频/文档全屏
        /// </summary>
        public ICommand FullScreenCommand { get; set; }
        /// <summary>
        /// 设备联动
        /// </summary>
        public ICommand DeviceCollectionCommand { get; set; }

        /// <summary>
        /// 马赛克命令
        /// </summary>
        public ICommand AddMosaicCommand { get; set; }




        /// <summary>
        /// 切换副摄像头
        /// </summary>
        public ICommand SwitchDeputyCommand { get; set; }
        /// <summary>
        /// 副摄像头选中
        /// </summary>
        public ICommand SwitchDeputyCheckedCommand { get; set; }
        /// <summary>
        /// 副摄像头取消选中
        /// </summary>
        public ICommand SwitchDeputyUnCheckedCommand { get; set; }
        /// <summary>
        /// 放大镜鼠标离开最外层容器
        /// </summary>
        public ICommand MagnifierPopMouseLeaveCommand { get; set; }
        /// <summary>
        /// 放大镜鼠标进入
        /// </summary>
        public ICommand MagnifierMouseEnterCommand { get; set; }
        /// <summary>
        /// 放大镜倍数调节
        /// </summary>
        public ICommand MagnifierScaleCommnad { get; set; }
        /// <summary>
        /// 放大镜选中
        /// </summary>
        public ICommand MagnifierCheckedCommand { get; set; }
        /// <summary>
        /// 放大镜取消
        /// </summary>
        public ICommand MagnifierUnCheckedCommand { get; set; }
        /// <summary>
        /// 选择工具选中
        /// </summary>
        public ICommand InkcanvasSelectCheckedCommand { get; set; }
        /// <summary>
        /// 清除批注命令
        /// </summary>
        public ICommand InkcanvasClearCommand { get; set; }
        /// <summary>
        /// 绘制矩形命令
        /// </summary>
        public ICommand RectCanvasCommand { get; set; }
        /// <summary>
        /// 绘制线段命令
        /// </summary>
        public ICommand LineCanvasCommand { get; set; }
        /// <summary>
        /// 绘制画笔命令
        /// </summary>
        public ICommand PencilCanvasCommand { get; set; }
        /// <summary>
        /// 输入字体命令
        /// </summary>
        public ICommand FontInputCommand { get; set; }
        /// <summary>
        /// 字体加粗
        /// </summary>
        public ICommand FontBlodCommand { get; set; }
        /// <summary>
        /// 字体倾斜
        /// </summary>
        public ICommand FontItalicsCommand { get; set; }
        /// <summary>
        /// 字体带下划线
        /// </summary>
        public ICommand FontUnderlineCommand { get; set; }
        /// <summary>
        /// 加载完成命令
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 平移工具被点击
        /// </summary>
        public ICommand VideoMoveCheckedCommand { get; set; }

        /// <summary>
        /// 分屏按钮点击命令
        /// </summary>
        public ICommand ScreenSplitClickCommand { get; set; }

        /// <summary>
        /// 帘幕样式设置
        /// </summary>
        public ICommand CurTainSetCommand { get; set; }

        /// <summary>
        /// 隐藏帘幕
        /// </summary>
        public ICommand CloseCurTainCommand { get; set; }
        /// <summary>
        /// 显示帘幕
        /// </summary>
        public ICommand OpenCurTainCommand { get; set; }
        /// <summary>
        /// 切换a3a4命令
        /// </summary>
        public ICommand ChangA3A4Command { get; set; }

        /// <summary>
        /// 灯光开命令
        /// </summary>
        public ICommand LightControlOnCommand { get; set; }

        /// <summary>
        /// 灯光关命令
        /// </summary>
        public ICommand LightControlOffCommand { get; set; }


        public ICommand MouseFigTransCheckedCommad { get; set; }

        public ICommand MouseFigTransUncheckedCommad { get; set; }

        /// <summary>
        /// 小窗口选中
        /// </summary>
        public ICommand PIPCheckedCommand { get; set; }
        /// <summary>
        /// 小窗口取消选中
        /// </summary>
        public ICommand PIPUnCheckedCommand { get; set; }
        /// <summary>
        /// 屏幕分割样式设置
        /// </summary>
        public ICommand ScreenSplitSetCommand { get; set; }
        /// <summary>
        /// 屏幕遮罩选中命令
        /// </summary>
        public ICommand MaskCheckedCommand { get; set; }
        /// <summary>
        /// 屏幕遮罩取消选中命令
        /// </summary>
        public ICommand MaskUnCheckedCommand { get; set; }

        /// <summary>
        /// 遮罩样式设置
        /// </summary>
        public ICommand MaskSetCommand { get; set; }
        /// <summary>
        /// 批注线条设置
        /// </summary>
        public ICommand LineTypeCommand { get; set; }
        /// <summary>
        /// 绘制形状命令
        /// </summary>
        public ICommand ShapeCanvasCommand { get; set; }
        /// <summary>
        /// 批注形状设置
        /// </summary>
        public ICommand ShapeTypeCommand { get; set; }
        /// <summary>
        /// 绘画笔粗细改变命令
        /// </summary>
        public ICommand ThicknessValueChangedCommand { get; set; }
        /// <summary>
        /// 字体大小选中改变的命令
        /// </summary>
        public ICommand FontSizeSelectChangedCommand { get; set; }
        /// <summary>
        /// 字体选中的命令
        /// </summary>
        public ICommand FontFamilySelectChangedCommand { get; set; }
        /// <summary>
        /// 批注颜色选择命令
        /// </summary>
        public ICommand ThickColorSetCommand { get; set; }
        /// <summary>
        /// 橡皮擦大小改变命令
        /// </summary>
        public ICommand EraserSizeValueChangedCommand { get; set; }
        /// <summary>
        /// 打开顶层工具命令
        /// </summary>
        public ICommand OpenVisualizerToolCommand { get; set; }

        /// <summary>
        /// 参考线改变命令
        /// </summary>
        public ICommand GridLinesChangedCommand { get; set; }

        /// <summary>
        /// 画笔状态改变命令
        /// </summary>
        public ICommand PenStateSetCommand { get; set; }

        /// <summary>
        /// 消影时间改变命令
        /// </summary>
        public ICommand DisappearTimeSelectionChangedCommand { get; set; }
        /// <summary>
        /// 旋转指令
        /// </summary>
        public ICommand RotateCommand { get; set; }

        #region method
        /// <summary>
        /// 属性初始化实现
        /// </summary>
        protected override void InitializedAttribute()
        {
            // Takes the shared VideoManagerViewModel from the ViewModelLocator singleton instead
            // of creating a new one, so this toolbar and other views refer to the same instance.
            VideoManagerViewModel = ViewModelLocator.GetInstance().VideoManagerViewModel;
            // This starting layout hides the full-window button, centers the grid and gives it an
            // auto-sized row. It uses the same values that VPFullScreenEvent applies when the
            // display type is FullScreen.
            this.ToolBarParameter.FullWindowVisibility = Visibility.Collapsed;
            this.ToolBarParameter.GridVerticalAlignment = VerticalAlignment.Center;
            this.ToolBarParameter.GridLength = new GridLength(1, GridUnitType.Auto);
            this.ToolBarParameter.ToolbarGridBrush = Brushes.Transparent;
            this.ToolBarParameter.ScreenSplitBtnVisible = Visibility.Collapsed;
            ToolBtnVisible = Visibility.Visible;
            ////隐藏串屏 视频分屏按钮的显示 目前只显示PIP和蒙板
            if (App.SoftwareModel.IsHideSwitchTool == 1)
            {
                SwitchToolVisible = Visibility.Collapsed;
            }
            else
            {
                SwitchToolVisible = Visibility.Visible;
            }
            // Sets the link icons from App.DevieStateEnum at startup. If that value is none of
            // USB, AP or STA, all three icons keep their collapsed defaults.
            InitDeviceState();
        }
        /// <summary>
        /// 命令初始化实现
        /// </summary>
        protected override void InitializedCommand()
        {
            // Commands that take object receive a RadioButton whose Tag carries an enum or color
            // value. Commands that take EventCommandParameter receive the wrapped control event.
            // Each handler casts its argument accordingly.
            CurTainSetCommand = new DelegateCommand<object>(CurTainSet);
            CloseCurTainCommand = new DelegateCommand<EventCommandParameter>(CloseCurTain);
            OpenCurTainCommand = new DelegateCommand<EventCommandParameter>(OpenCurTain);
            DisappearTimeSelectionChangedCommand = new DelegateCommand<EventCommandParameter>(DisappearTimeSelectionChanged);
            PenStateSetCommand = new DelegateCommand<object>(SetPenType);
            GridLinesChangedCommand = new DelegateCommand<EventCommandParameter>(OnGridLinesChanged);
            OpenVisualizerToolCommand = new DelegateCommand<object>(OpenVisualizerTool);
            EraserSizeValueChangedCommand = new DelegateCommand<object>(EraserSet);
            ThickColorSetCommand = new DelegateCommand<object>(ThickColorSet);
            ThicknessValueChangedCommand = new DelegateCommand<EventCommandParameter>(ThicknessValueChanged);
            ShapeTypeCommand = new DelegateCommand<object>(SetShapeType);
            LineTypeCommand = new DelegateCommand<object>(SetLineType);
            MaskSetCommand = new DelegateCommand<object>(MaskSet);
            MaskCheckedCommand = new DelegateCommand<EventCommandParameter>(ScreenMaskChecked);
            MaskUnCheckedCommand = new DelegateCommand<EventCommandParameter>(ScreenMaskUnChecked);
            ScreenSplitSetCommand = new DelegateCommand<object>(ScreenSplitSet);
            ScreenSplitClickCommand = new DelegateCommand<object>(SplitSreenClick);
            PIPCheckedCommand = new DelegateCommand<EventCommandParameter>(PIPCheck);
            PIPUnCheckedCommand = new DelegateCommand<EventCommandParameter>(PIPUnCheck);
            VideoMoveCheckedCommand = new DelegateCommand<EventCommandParameter>(VideoMoveChecked);
            PencilCanvasCommand = new DelegateCommand<EventCommandParameter>(PenCanvas);
            FontInputCommand = new DelegateCommand<EventCommandParameter>(FontInput);
            // Bold, italics and underline all route to SetFont, which reads IsFontBold,
            // IsFontItalics and IsFontUnderLine from ToolBarParameter. The bound toggle states
            // therefore have to be written before the command runs, or the previous style is
            // published.
            FontBlodCommand = new DelegateCommand<object>(SetFont);
            FontItalicsCommand = new DelegateCommand<object>(SetFont);
            FontUnderlineCommand = new DelegateCommand<object>(SetFont);
            FontSizeSelectChangedCommand = new DelegateCommand<EventCommandParameter>(FontSizeSelectChanged);
            FontFamilySelectChangedCommand = new DelegateCommand<EventCommandParameter>(FontFamilySelectChanged);
            LineCanvasCommand = new DelegateCommand<EventCommandParameter>(LineCanvas);
            ShapeCanvasCommand = new DelegateCommand<EventCommandParameter>(ShapeCanvas);
            InkcanvasClearCommand = new DelegateCommand<EventCommandParameter>(InkcanvasClear);
            InkcanvasSelectCheckedCommand = new DelegateCommand<EventCommandParameter>(InkcanvasSelectChecked);
            FreezeVedioCommand = new DelegateCommand<EventCommandParameter>(LockVedio);
            EraserCommand = new DelegateCommand<EventCommandParameter>(Eraser);
            CalllBackCommand = new DelegateCommand<EventCommandParameter>(CalllBack);
            UnFreezeVedioCommand = new DelegateCommand<EventCommandParameter>(UnFreezeVedio);
            MagnifierScaleCommnad = new DelegateCommand<object>(MagnifierScale);
            // Checked and unchecked both go to MagnifierChecked. That method ignores its argument
            // and branches on ToolBarParameter.IsOpenMagnifier, the toggle's bound state, to
            // decide whether to open or close.
            MagnifierCheckedCommand = new DelegateCommand<EventCommandParameter>(MagnifierChecked);
            MagnifierUnCheckedCommand = new DelegateCommand<EventCommandParameter>(MagnifierChecked);
            // These handlers live in ToolBarViewModelService. The commands pass the
            // EventCommandParameter straight to its methods without touching this view model's
            // state.
            LeftRotateCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.LeftRotate);
            RightRotateCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.RightRotate);
            ZoomOutCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.ZoomOut);
            ZoomInCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.ZoomIn);
            OriginalCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.Original);
            DetectCustomCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.DetectCustom);
            FullScreenCommand =new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.FullScreen);
            DeviceCollectionCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.DeviceCollection);
            AddMosaicCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.AddMosaicCommand);
            SwitchDeputyCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.SwitchDeputy);
            SwitchDeputyCheckedCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.SwitchDeputyChecked);
            SwitchDeputyUnCheckedCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.SwitchDeputyUnChecked);
            MagnifierPopMouseLeaveCommand = new DelegateCommand<EventCommandParameter>(MagnifierPopMouseLeave);
            MagnifierMouseEnterCommand = new DelegateCommand<EventCommandParameter>(MagnifierMouseEnter);
            ChangA3A4Command= new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.ChangA3A4);
            LightControlOnCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.LightControlOn);
            LightControlOffCommand = new DelegateCommand<EventCommandParameter>(ToolBarViewModelService.LightControlOff);
            RotateCommand = new DelegateCommand<object>(Rotate);

            // Subscribes to the aggregator events that react to the outside world: full-screen
            // changes, device connection kind, camera visibility, video license and navigation
            // switches. Each handler below updates ToolBarParameter or one of this class's own
            // properties.
            EventAggregator<VPFullScreenEventArg>.Instance.Event += VPFullScreenEvent;
            EventAggregator<DeviceStateChangedEventArg>.Instance.Event += DeviceStateChangedEvent;
            EventAggregator<VDeviceShowChangedEventArg>.Instance.Event += VDeviceShowChangedEvent;
            //视频授权发生变化
            EventAggregator<VideoLecenseChangedArg>.Instance.Event += VideoLecenseChanged;
            //切换导航时显示所选导航的工具栏参数
            EventAggregator<NavigationSelectionChangedEventArgs>.Instance.Event += NavigationSelectionChanged;
        }



        /// <summary>
        /// 多语言
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            // Assigns every label through the property setters, so bound text refreshes whenever
            // this runs. Values come from three sources: the package captured here,
            // LanguageHelper.CurrentPackage and LanguageSetHelper.GetLanguage.
            var package = LanguageHelper.CurrentModel.Package;
            LeftRotateText = package["LEFTROTATEKEY"];
            RightRotateText = package["RIGHTROTATEKEY"];
            ZoomInText = package["ZOOMINKEY"];
            ZoomOutText = package["ZOOMOUTKEY"];
            OriginalText = package["ORIGINALKEY"];
            OptimalText = package["OPTIMALKEY"];
            FocusText = package["FOCUSKEY"];
            DetectText = package["CUTMANUALKEY"];
            DeputyStartText = package["DEPUTYSTARTKEY"];
            DeputyConfigText = package["DEPUTYCAMERACONFIGURATIONKEY"];
            FreezeVideoText = package["Key_Visualizer_FreezeVideo"];
            UnFreezeVideoText = package["Key_Visualizer_UnFreezeVideo"];
            MagnifierText = package["Key_Visualizer_Magnifier"];
            RectangleText = package["Key_Visualizer_Rectangle"];
            StraightLineText = package["Key_Visualizer_Straight_Line"];
            ArrowText = package["Key_Visualizer_Arrow"];
            PencilText = package["Key_Visualizer_Pencil"];
            InputTextText = package["Key_Visualizer_Input_Text"];
            EraserText = LanguageSetHelper.GetLanguage("Key_Visualizer_Eraser");
            BackText = package["Key_BackTip"];
            // This label is a fixed literal rather than a package lookup. It reads the same in
            // every language.
            ChangA3A4Text = "A3/A4";

            SelectTooltip = package["CHOICEKEY"];
            FullScreenText = package["Key_FullScreenText"];
            ClearTooltip = LanguageSetHelper.GetLanguage("BOOKCLEANUPKEY");
            CanvasMoveTooltip = LanguageSetHelper.GetLanguage("Key_Visualizer_Move");
            PIPToolTip = LanguageHelper.CurrentPackage["Key_PIPToolTip"];
            MaskTip = LanguageHelper.CurrentPackage["Key_MaskTip"];
            GridLineTip = LanguageHelper.CurrentPackage["Key_GridLineTip"];
            ShapeTip = LanguageHelper.CurrentPackage["Key_ShapeTip"];
            LineOptionTip = LanguageHelper.CurrentPackage["Key_LineOptionTip"];
            SweeperTip = LanguageHelper.CurrentPackage["Key_SweeperTip"];
            DeviceConnectionTip = LanguageHelper.CurrentPackage["Key_DeviceConnectionTip"];
            LightText = LanguageHelper.CurrentPackage["Key_LampText"];
            AddMosaicText = LanguageHelper.CurrentPackage["Key_AddMosaicText"];

            EraserSizeText = LanguageHelper.CurrentPackage["Key_EraserSizeText"];
            FontText = LanguageHelper.CurrentPackage["Key_WaterMark_FontFamily"];
            SizeText = LanguageHelper.CurrentPackage["Key_WaterMark_FontSize"];
            SmoothPenText = LanguageHelper.CurrentPackage["Key_SmoothPenText"];
            HighlighterPenText = LanguageHelper.CurrentPackage["Key_HighlighterPenText"];
            DisappearingInkText = LanguageHelper.CurrentPackage["Key_DisappearingInkText"];
            SpotlightBoxText = LanguageHelper.CurrentPackage["Key_SpotlightBoxText"];
            HorizontalText = LanguageHelper.CurrentPackage["Key_HorizontalText"];
            VerticalText = LanguageHelper.CurrentPackage["Key_VerticalText"];
            NoneText = LanguageHelper.CurrentPackage["Key_NoneText"];
            SolidRectText = LanguageHelper.CurrentPackage["Key_Visualizer_SolidRect"];
            TriangleText = LanguageHelper.CurrentPackage["Key_Visualizer_Triangle"];
            SolidTriangleText = LanguageHelper.CurrentPackage["Key_Visualizer_SolidTriangle"];
            EllipseText = LanguageHelper.CurrentPackage["Key_Visualizer_Ellipse"];
            SolidEllipseText = LanguageHelper.CurrentPackage["Key_Visualizer_SolidEllipse"];
            VirtualLineText = LanguageHelper.CurrentPackage["Key_Visualizer_VirtualLine"];
            TwoArrowText = LanguageHelper.CurrentPackage["Key_Visualizer_TwoArrow"];
            MaskText= LanguageHelper.CurrentPackage["Key_Visualizer_BlackMask"];
            TransparantMaskText = LanguageHelper.CurrentPackage["Key_Visualizer_TransparantMask"];
            RectSpotLightText = LanguageHelper.CurrentPackage["Key_Visualizer_RectSpotLight"];
            EllipseSpotlightText= LanguageHelper.CurrentPackage["Key_Visualizer_EllipseSpotlight"];
            RotateText = LanguageHelper.CurrentPackage["ROTATEKEY"];
           
        }
        /// <summary>
        /// 导航切换:工具栏显示所选导航的工具栏参数(画视模式为画视导航的,常规模式为视频导航的)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavigationSelectionChanged(object sender, NavigationSelectionChangedEventArgs e)
        {
            // Swaps in the parameter object of the newly selected navigation. From here on every
            // handler and binding works on that object, which is how each navigation keeps its own
            // tool settings.
            ToolBarParameter = e.ToolBarParameter;
        }

        /// <summary>
        /// 视频授权变化时画面遮挡处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoLecenseChanged(object sender, VideoLecenseChangedArg e)
        {
            // The shade is on exactly when the license flag is false. Licensed video therefore
            // clears the cover, and unlicensed video gets it.
            this.ShadeLayer = !e.IsLencense;
        }

        /// <summary>
        /// 帘幕样式设置处理
        /// </summary>
        /// <param name="parameter"></param>
        private void CurTainSet(object parameter)
        {
            // The RadioButton's Tag must hold a CurTainType. The chosen type is stored on
            // ToolBarParameter before publishing, so a later OpenCurTain reopens with the same
            // style.
            var selector = parameter as RadioButton;
            var curTainType = (CurTainType)selector.Tag;
            ToolBarParameter.CurTainType = curTainType;
            ToolBarParameter.IsCurTain = true;
            EventAggregator<CurTainStatusChangedEventArg>.Instance.Publish(this,
                                   new CurTainStatusChangedEventArg()
                                   {
                                       IsOpen = true,
                                       CurTainType = ToolBarParameter.CurTainType
                                   });
        }
        /// <summary>
        /// 关闭帘幕处理
        /// </summary>
        /// <param name="parameter"></param>
        private void CloseCurTain(EventCommandParameter parameter)
        {
            // The close message carries no curtain type. ToolBarParameter.CurTainType is left as
            // it is, so the next open uses the last chosen style.
            EventAggregator<CurTainStatusChangedEventArg>.Instance.Publish(
                        this, new CurTainStatusChangedEventArg() { IsOpen = false });

        }
        /// <summary>
        /// 打开帘幕处理
        /// </summary>
        /// <param name="parameter"></param>
        private void OpenCurTain(EventCommandParameter parameter)
        {
            // Reopens with the stored CurTainType. If CurTainSet has never run on the current
            // ToolBarParameter, this is whatever value that object was created or restored with.
            EventAggregator<CurTainStatusChangedEventArg>.Instance.Publish(this,
                                new CurTainStatusChangedEventArg()
                                {
                                    IsOpen = true,
                                    CurTainType = ToolBarParameter.CurTainType
                                });

        }

        /// <summary>
        /// 消隐时间改变时处理
        /// </summary>
        /// <param name="parameter"></param>
        private void DisappearTimeSelectionChanged(EventCommandParameter parameter)
        {
            //只有用户换选消隐时间才切换为消隐笔(初始化或切换导航换了工具栏参数时下拉框自己改变选择)
            var args = parameter.EventArgs as SelectionChangedEventArgs;
            // Besides skipping null or non-selection arguments, this ignores changes where nothing
            // was removed or added. Example: the first binding selects the 3-second entry with one
            // added and zero removed, so it returns. A user going from 3 to 5 seconds gives one
            // added and one removed, so the pen switches.
            if (args == null || args.AddedItems.Count == 0 || args.RemovedItems.Count == 0)
                return;
            // DrawType is stored before publishing. The published DisappearTime is read from
            // ToolBarParameter.CurDisappearinTime, so the combobox binding must already hold the
            // new entry, which would otherwise be null here.
            ToolBarParameter.DrawType = DrawTypeEnum.DisppearPen;
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = DrawTypeEnum.DisppearPen,
                DisappearTime = ToolBarParameter.CurDisappearinTime.TimeValue
            });
        }

        /// <summary>
        /// 初始化批注消隐时间
        /// </summary>
        private void InitDisappearings()
        {
            // Adds to the existing collection rather than replacing it. A second call would
            // duplicate all four entries, which is why InitVisualParam guards this with
            // isHasInitVisual.
            DisappearTimeModels.Add(CreateDisapearingModel(DisappearinTimeEnum.Three));
            DisappearTimeModels.Add(CreateDisapearingModel(DisappearinTimeEnum.Five));
            DisappearTimeModels.Add(CreateDisapearingModel(DisappearinTimeEnum.Ten));
            DisappearTimeModels.Add(CreateDisapearingModel(DisappearinTimeEnum.Twoty));
        }
        /// <summary>
        /// Maps an enum value to its model. Three, Five and Ten have explicit branches, and any
        /// other value, not just Twoty, falls through to the 20-second model. SetPen and related
        /// methods also call this with Three as the fallback when no disappearing time is selected.
        /// </summary>
        private DisappearinTimeModel CreateDisapearingModel(DisappearinTimeEnum time)
        {
            if (time == DisappearinTimeEnum.Three)
            {
                return new DisappearinTimeModel()
                {
                    TimeValue = 3,
                    Timer = DisappearinTimeEnum.Three,
                    DisplayName = "3 Seconds",
                    DisplayKey = "3 Seconds"
                };
            }

            if (time == DisappearinTimeEnum.Five)
            {
                return new DisappearinTimeModel()
                {
                    TimeValue = 5,
                    Timer = DisappearinTimeEnum.Five,
                    DisplayName = "5 Seconds",
                    DisplayKey = "5 Seconds"
                };
            }

            if (time == DisappearinTimeEnum.Ten)
            {
                return new DisappearinTimeModel()
                {
                    TimeValue = 10,
                    Timer = DisappearinTimeEnum.Ten,
                    DisplayName = "10 Seconds",
                    DisplayKey = "10 Seconds"
                };
            }

            return new DisappearinTimeModel()
            {
                TimeValue = 20,
                Timer = DisappearinTimeEnum.Twoty,
                DisplayName = "20 Seconds",
                DisplayKey = "20 Seconds"
            };
        }
        /// <summary>
        /// 初始化状态图标
        /// </summary>
        public void InitDeviceState()
        {
            // Exactly one of the three icons becomes visible for USB, AP or STA. Any other value
            // changes nothing, so earlier visibilities stay as they were.
            switch (App.DevieStateEnum)
            {
                case DevieStateEnum.USB:
                    this.USBLinkVisible = Visibility.Visible;
                    this.WIFIAPLinkVisible = Visibility.Collapsed;
                    this.WIFISTALinkVisible = Visibility.Collapsed;
                    break;
                case DevieStateEnum.AP:
                    this.USBLinkVisible = Visibility.Collapsed;
                    this.WIFIAPLinkVisible = Visibility.Visible;
                    this.WIFISTALinkVisible = Visibility.Collapsed;
                    break;
                case DevieStateEnum.STA:
                    this.USBLinkVisible = Visibility.Collapsed;
                    this.WIFIAPLinkVisible = Visibility.Collapsed;
                    this.WIFISTALinkVisible = Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// 当组件间配置发生改变时，隐藏状态图标
        /// </summary>
        public void HiddeDeviceLinkStateIcon()
        {
            // Collapses all three link icons at once, leaving none visible until InitDeviceState
            // or a device state event sets one again.
            this.USBLinkVisible = Visibility.Collapsed;
            this.WIFIAPLinkVisible = Visibility.Collapsed;
            this.WIFISTALinkVisible = Visibility.Collapsed;
        }
        /// <summary>
        /// 刷新按钮大小
        /// </summary>
        public void InitCtrSize()
        {
            //虚拟摄像头
            VBtnWidth = CtrSizeSvc.ToolBarVBtnWidth * 1.2;
            // The virtual camera button gets the service size scaled by 1.2. For example, a
            // service width of 30 gives 36.
            VBtnHeight = CtrSizeSvc.ToolBarVBtnHeight * 1.2;

            //二、三、四级工具栏
            VWBtnWidth = CtrSizeSvc.BootomFucBtnWidth;
            VWBtnHeight = CtrSizeSvc.BootomFucBtnHeight;
            // VBtnWidth has to be assigned before this line because the ellipse width is derived
            // from the already scaled value. Example: a service width of 30 gives VBtnWidth 36 and
            // an ellipse width of 24, and a VWBtnHeight of 40 gives an ellipse height of 20.
            VWEllipseWidth = VBtnWidth / 1.5;
            VWEllipseHeight = VWBtnHeight / 2;
        }

        /// <summary>
        /// 处理摄像头是否显示事件
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void VDeviceShowChangedEvent(object arg1, VDeviceShowChangedEventArg arg2)
        {
            // Queues the update on the application dispatcher. VisualCamDeviceConnected is
            // therefore set on the UI thread whichever thread raised the event, and the assignment
            // happens later rather than during the publish call.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                VisualCamDeviceConnected = arg2.IsShow;
            }));
        }
        /// <summary>
        /// 连接状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceStateChangedEvent(object sender, DeviceStateChangedEventArg e)
        {

            // The PIP button is offered only over USB. Leaving USB both hides the button and sets
            // IsOpenPIP to false, so the picture-in-picture state does not survive a switch to AP
            // or STA.
            if (e.DevieState != DevieStateEnum.USB)
            {
                ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
                ToolBarParameter.IsOpenPIP = false;
            }
            else
            {
                ToolBarParameter.PIPBtnVisible = Visibility.Visible;
            }

            // This repeats the icon mapping of InitDeviceState but takes the state from the event
            // instead of App.DevieStateEnum. The default branch leaves the icons as they were.
            switch (e.DevieState)
            {
                case DevieStateEnum.USB:
                    this.USBLinkVisible = Visibility.Visible;
                    this.WIFIAPLinkVisible = Visibility.Collapsed;
                    this.WIFISTALinkVisible = Visibility.Collapsed;
                    break;
                case DevieStateEnum.AP:
                    this.USBLinkVisible = Visibility.Collapsed;
                    this.WIFIAPLinkVisible = Visibility.Visible;
                    this.WIFISTALinkVisible = Visibility.Collapsed;
                    break;
                case DevieStateEnum.STA:
                    this.USBLinkVisible = Visibility.Collapsed;
                    this.WIFIAPLinkVisible = Visibility.Collapsed;
                    this.WIFISTALinkVisible = Visibility.Visible;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 参考线发生变化
        /// </summary>
        /// <param name="e"></param>
        private void OnGridLinesChanged(EventCommandParameter e)
        {
            // The grid count is always forced to 2. SplitGridIndex decides whether the lines are
            // on: index 0 closes them, and any positive index, for example 1, opens them. The
            // published message carries the count, the index and the open flag.
            ToolBarParameter.SplitGirdNum = 2;
            ToolBarParameter.IsOpenGridLines = ToolBarParameter.SplitGridIndex > 0;
            EventAggregator<SplitGridNumChangedEventArg>.Instance.Publish(this, new SplitGridNumChangedEventArg()
            {
                Num = ToolBarParameter.SplitGirdNum,
                Index = ToolBarParameter.SplitGridIndex,
                IsOpen = ToolBarParameter.IsOpenGridLines
            });
        }

        /// <summary>
        /// 打开顶层工具视窗口处理
        /// </summary>
        /// <param name="e">事件参数</param>
        private void OpenVisualizerTool(object e)
        {
            // Opens SelectTypeWin as a modal dialog owned by the main view. ShowDialog blocks this
            // command until the window closes.
            SelectTypeWin win = new SelectTypeWin();
            win.Owner = ViewModelLocator.MainViewInstance;
            win.ShowDialog();
        }
        /// <summary>
        /// 设备显示状态改变时关闭副摄像头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetUIByDevChangedEvent(object sender, ResetUIByDevChangedEventArg e)
        {
            // Only a device being hidden has an effect: IsOpenSubCamera is cleared. A device being
            // shown leaves the sub-camera state untouched.
            if (!e.IsShowDevice)
            {
                ToolBarParameter.IsOpenSubCamera = false;
            }
        }

        /// <summary>
        /// One-time guard for InitVisualParam, so saved settings are restored and the
        /// disappear-time list is filled only once.
        /// </summary>
        private bool isHasInitVisual { get; set; }
        public void InitVisualParam()
        {
            // The flag is set before any loading, so a repeated call during or after
            // initialization returns immediately, even if an earlier run threw partway.
            if (isHasInitVisual) return;
            isHasInitVisual = true;

            //初始化消隐时间
            InitDisappearings();
            // After InitDisappearings this is the 3-second model, the first entry. If the list is
            // empty, FirstOrDefault yields null, and the publishing methods then fall back to a
            // fresh 3-second model.
            ToolBarParameter.CurDisappearinTime = DisappearTimeModels.FirstOrDefault();

            // A saved Select tool is not restored. In that case DrawType keeps whatever
            // ToolBarParameter already held, and any other saved type replaces it. The setting is
            // read twice, once to test it and once to assign it.
            if (LastSettingHelper.ReadValue<DrawTypeEnum>("Visualizer_SelectBtn:Move") != DrawTypeEnum.Select)
                ToolBarParameter.DrawType = LastSettingHelper.ReadValue<DrawTypeEnum>("Visualizer_SelectBtn:Move");

            var thickness = LastSettingHelper.ReadValue<double>("Visualizer_LineWeight:5");
            LogHelper.LogInfo("Get thickness :" + thickness);
            // Caps the restored thickness at 30. A saved 45 becomes 30, while 12 stays 12. No
            // lower bound is applied.
            ToolBarParameter.ThicknessValue = thickness > 30 ? 30 : thickness;
            // The color is kept as a string and parsed by ColorConverter.ConvertFromString each
            // time a draw event is built. A value that does not parse makes those publishers
            // throw.
            ToolBarParameter.ThickColor = LastSettingHelper.ReadValue<string>("Visualizer_LineColor:#FFFF0000");
            ToolBarParameter.LastSettingEraserSize = LastSettingHelper.ReadValue<double>("Visualizer_EraserWeight");

            #region 初始化放大镜

            // Restores the magnifier on/off flag and its saved scale before the tool switch below.
            // SetMagnifierScale also tells the service the zoom factor, so the lens matches the
            // restored radio selection.
            ToolBarParameter.IsOpenMagnifier = LastSettingHelper.ReadValue<bool>("Visualizer_IsOpenMagnifier");
            var magnifierScale = LastSettingHelper.ReadValue<ThreeStatusScaleEnum>("Visualizer_MagnifierScale");
            SetMagnifierScale(magnifierScale);
            #endregion

            #region 初始化识别类型
            // Marks the toolbar group that matches the restored DrawType. Shapes and lines both
            // check the shape group and record the exact shape, pens check the pen group and
            // record the pen kind, and Select or unlisted types check nothing.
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
                // The restored PenState mirrors the mapping in SetPen. Clicking the pen button
                // later reproduces the same draw type: SmoothPen gives Pencil, HighLightPen gives
                // HighLighterPen and DisaperingInk gives DisppearPen.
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
            #endregion
        }


        /// <summary>
        /// 设置放大镜的倍率类型
        /// </summary>
        /// <param name="magnifierScale"></param>
        private void SetMagnifierScale(ThreeStatusScaleEnum magnifierScale)
        {
            // Exactly one of the three scale flags is set true for Mini, Mid or Max, and any other
            // value leaves them unchanged. The service call after the switch still runs for every
            // value.
            switch (magnifierScale)
            {
                case ThreeStatusScaleEnum.Mini:
                    this.ToolBarParameter.MinMagnifierScale = true;
                    this.ToolBarParameter.MidMagnifierScale = false;
                    this.ToolBarParameter.MaxMagnifierScale = false;
                    break;
                case ThreeStatusScaleEnum.Mid:
                    this.ToolBarParameter.MidMagnifierScale = true;
                    this.ToolBarParameter.MaxMagnifierScale = false;
                    this.ToolBarParameter.MinMagnifierScale = false;
                    break;
                case ThreeStatusScaleEnum.Max:
                    this.ToolBarParameter.MaxMagnifierScale = true;
                    this.ToolBarParameter.MinMagnifierScale = false;
                    this.ToolBarParameter.MidMagnifierScale = false;
                    break;
            }
            //镜片按保存的倍率放大(x2/x3/x4)
            ToolBarViewModelService.MagnifierScale((int)magnifierScale + 2);
        }

        /// <summary>
        /// 初始化小语种
        /// </summary>
        private void InitFigTrans()
        {
            // Each list gets its own GetLanuages result, so the two combo boxes can select
            // independently. The defaults are the entries whose NCode is "en" for source and "zh"
            // for target. If a code is missing, FirstOrDefault returns null and IndexOf gives -1,
            // which leaves that combo box without a selection.
            SrcFigTransLanguages = FigTransLanguage.GetLanuages();
            DestFigTransLanguages = FigTransLanguage.GetLanuages();

            SrcFigTransLanguageIndex = SrcFigTransLanguages.IndexOf(SrcFigTransLanguages.FirstOrDefault(o => o.NCode == "en"));
            DestFigTransLanguageIndex = DestFigTransLanguages.IndexOf(DestFigTransLanguages.FirstOrDefault(o => o.NCode == "zh"));
        }

        private void MagnifierMouseEnter(EventCommandParameter obj)
        {
            // Hovering opens the options popup only while the magnifier is switched on. When it is
            // off, entering does nothing.
            if (ToolBarParameter.IsOpenMagnifier)
                ToolBarParameter.IsOpenMagnifierPopup = true;
        }

        private void MagnifierPopMouseLeave(EventCommandParameter obj)
        {
            // Leaving the outer container always closes the popup, whether or not the magnifier is
            // on.
            ToolBarParameter.IsOpenMagnifierPopup = false;
        }

        private void MagnifierScale(object obj)
        {
            // Passes the raw command parameter through to the service. Unlike SetMagnifierScale,
            // this does not touch the Min, Mid or Max flags on ToolBarParameter.
            ToolBarViewModelService.MagnifierScale(obj);
        }

        private void ScreenSplitSet(object e)
        {
            // The RadioButton's Tag must be a VisualPreviewEnum. The chosen style is stored on
            // ToolBarParameter before publishing, so SplitSreenClick and later readers see it.
            var selector = e as RadioButton;
            var screenSplitStyle = (VisualPreviewEnum)selector.Tag;
            ToolBarParameter.LSVisualPreviewStyle = screenSplitStyle;
            EventAggregator<SplitStyleChangedEventArg>.Instance.Publish(
                 null,
                 new SplitStyleChangedEventArg() { Style = screenSplitStyle });
        }

        private void SplitSreenClick(object e)
        {
            //如果分屏按钮显示，那么实现做对应处理
            if (ToolBarParameter.IsVisualSplitChecked)
            {
                ToolBarParameter.LSVisualPreviewStyle = VisualPreviewEnum.LeftRightSplit;
            }

            EventAggregator<SplitStatusChangedEventArg>.Instance.Publish(
              null,
              new SplitStatusChangedEventArg() { IsOpen = ToolBarParameter.IsVisualSplitChecked });

            // Turning the split on while PIP is open clears IsOpenPIP afterwards, so the two modes
            // are not left on together. Turning the split off leaves PIP alone.
            if (ToolBarParameter.IsVisualSplitChecked && ToolBarParameter.IsOpenPIP)
            {
                ToolBarParameter.IsOpenPIP = false;
            }
        }
        /// <summary>
        /// 设置屏幕遮罩样式
        /// </summary>
        /// <param name="e"></param>
        private void MaskSet(object e)
        {
            // The RadioButton's Tag must be a MaskEnum. Choosing a style also marks the mask as
            // checked and publishes an open message immediately, so picking a style turns the mask
            // on.
            var selector = e as RadioButton;
            var screenMaskType = (MaskEnum)selector.Tag;
            ToolBarParameter.MaskType = screenMaskType;
            ToolBarParameter.IsCheckedMask = true;
            EventAggregator<MaskStatusChangedEventArg>.Instance.Publish(
                 null,
                 new MaskStatusChangedEventArg()
                 {
                     IsOpen = true,
                     MaskType = ToolBarParameter.MaskType
                 });
        }
        /// <summary>
        /// 发布遮罩已选中的样式的处理
        /// </summary>
        /// <param name="e"></param>
        private void ScreenMaskChecked(EventCommandParameter e)
        {
            // Re-publishes the stored MaskType as open. Toggling the mask back on therefore
            // restores the last chosen style instead of a default.
            EventAggregator<MaskStatusChangedEventArg>.Instance.Publish(
                       null,
                       new MaskStatusChangedEventArg()
                       {
                           IsOpen = true,
                           MaskType = ToolBarParameter.MaskType
                       });
        }
        /// <summary>
        /// 发布遮罩取消显示的处理
        /// </summary>
        /// <param name="e"></param>
        private void ScreenMaskUnChecked(EventCommandParameter e)
        {
            // The close message still carries the stored MaskType. ToolBarParameter.MaskType is
            // not cleared, so a later check reopens the same style.
            EventAggregator<MaskStatusChangedEventArg>.Instance.Publish(
                null,
                new MaskStatusChangedEventArg()
                {
                    IsOpen = false,
                    MaskType = ToolBarParameter.MaskType
                });
        }
        /// <summary>
        /// 小窗口选中后发出消息处理
        /// </summary>
        /// <param name="e"></param>
        private void PIPCheck(EventCommandParameter e)
        {
            // Only publishes the open request. ToolBarParameter.IsOpenPIP is not changed here;
            // that flag is changed by other paths such as DeviceStateChangedEvent and
            // SplitSreenClick.
            EventAggregator<PIPChangedEventArg>.Instance.Publish(
                null,
                new PIPChangedEventArg()
                {
                    IsOpen = true
                });
        }
        /// <summary>
        /// 小窗口取消选中发出消息处理
        /// </summary>
        /// <param name="e"></param>
        private void PIPUnCheck(EventCommandParameter e)
        {
            EventAggregator<PIPChangedEventArg>.Instance.Publish(
                 null,
                 new PIPChangedEventArg()
                 {
                     IsOpen = false
                 });
        }
        /// <summary>
        /// 视频被全屏显示的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VPFullScreenEvent(object sender, VPFullScreenEventArg e)
        {
            // Events with null arguments are ignored. The FullScreen type restores the centered
            // auto layout used at startup. Any other type shows the full-window button, except on
            // Book and Visualizer navigation, stretches the grid and makes the main toolbar
            // visible.
            if (e != null)
            {
                if (e.SoltarixDisplayType == SoltarixDisplayType.FullScreen)
                {
                    this.ToolBarParameter.FullWindowVisibility = Visibility.Collapsed;
                    ToolBarParameter.GridVerticalAlignment = VerticalAlignment.Center;
                    ToolBarParameter.GridLength = new GridLength(1, GridUnitType.Auto);
                }
                else
                {
                    if (ToolBarParameter.Navigation != NavigationEnum.Book && ToolBarParameter.Navigation != NavigationEnum.Visualizer)
                    {
                        this.ToolBarParameter.FullWindowVisibility = Visibility.Visible;
                    }
                    ToolBarParameter.GridLength = GridLength.Auto;
                    ToolBarParameter.GridVerticalAlignment = VerticalAlignment.Stretch;
                    ToolBarMainVisibility = Visibility.Visible;
                }
            }
        }
        #region 绘画子系统
        /// <summary>
        /// 恢复之前命令
        /// </summary>
        /// <param name="parameter"></param>
        private void CalllBack(EventCommandParameter parameter)
        {
            // Publishes the undo request with null arguments, then a CallBack draw type, then
            // Move, in that order. ToolBarParameter.DrawType and the check flags are not changed
            // here, so subscribers switch to Move while the toolbar keeps its previous selection.
            EventAggregator<DrawBackEventArg>.Instance.Publish(null, null);
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.CallBack });

            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.Move });

        }
     

        /// <summary>
        /// 当切换到放大镜的时候
        /// </summary>
        /// <param name="obj"></param>
        private void MagnifierChecked(EventCommandParameter obj)
        {
            // Re-enables the back action and then branches on IsOpenMagnifier. When the flag reads
            // false, the popup opens and a message with IsOpen false is published. When it reads
            // true, the popup closes and a message with IsOpen true is published.
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;

            if (!ToolBarParameter.IsOpenMagnifier)
            {
                ToolBarParameter.IsOpenMagnifierPopup = true;
                EventAggregator<MagnifierEventArg>.Instance.Publish(null, new MagnifierEventArg()
                {
                    IsOpen = false
                });
            }
            else
            {
                ToolBarParameter.IsOpenMagnifierPopup = false;
                EventAggregator<MagnifierEventArg>.Instance.Publish(null, new MagnifierEventArg()
                {
                    IsOpen = true
                });
            }
        }
        /// <summary>
        /// 字体发生改变的时候
        /// </summary>
        /// <param name="parameter"></param>
        private void FontFamilySelectChanged(EventCommandParameter parameter)
        {
            //初始化时下拉框自己选中当前字体,只有用户换选字体才设置
            if (((SelectionChangedEventArgs)parameter.EventArgs).RemovedItems.Count == 0)
                return;
            // Runs SetFont only when the selection actually replaced an item. Example: the initial
            // selection of the current font has zero removed items and returns, while a user
            // changing fonts has one removed and publishes. The cast assumes
            // SelectionChangedEventArgs.
            SetFont(new object());
        }
        /// <summary>
        /// 字号发生改变
        /// </summary>
        /// <param name="parameter"></param>
        private void FontSizeSelectChanged(EventCommandParameter parameter)
        {
            // A font-size change republishes the text settings only while the input text tool is
            // active. With any other tool, the new size just stays on ToolBarParameter until text
            // input is chosen.
            if (ToolBarParameter.DrawType == DrawTypeEnum.InputText)
            {
                SetFont(new object());
            }
        }
        /// <summary>
        /// 选中字体状态处理
        /// </summary>
        /// <param name="parameter"></param>

        private void SetFont(object parameter)
        {
            // Forces the text tool and publishes color, font size, family and style flags read
            // from ToolBarParameter. If anything throws, for example an unparsable ThickColor or a
            // null CurFontSize, only the stack trace is logged and no draw event is published.
            try
            {
                if (!InkcanvasBackEnabled)
                    InkcanvasBackEnabled = true;

                // DrawType is assigned before the event is built. An exception while building the
                // event still leaves DrawType as InputText even though subscribers were not told.
                ToolBarParameter.DrawType = DrawTypeEnum.InputText;
                // 设置图章
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = DrawTypeEnum.InputText,
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                    DrawSize = (double)ToolBarParameter.CurFontSize.SizeValue ,
                    CurFontFamily = ToolBarParameter.CurFontFamily.Family,
                    IsBold = ToolBarParameter.IsFontBold,
                    IsItalics = ToolBarParameter.IsFontItalics,
                    IsUnderLine = ToolBarParameter.IsFontUnderLine,
                });
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }

        }
        /// <summary>
        /// 设置橡皮擦
        /// </summary>
        /// <param name="parameter"></param>
        private void Eraser(EventCommandParameter parameter)
        {
            // 设置批注类型为橡皮擦
            ToolBarParameter.DrawType = DrawTypeEnum.Eraser;

            #region 设置互斥属性
            // Clears the check flags of the select, move, shape, input and pen groups.
            // IsEraserChecked itself is not set here, so the eraser toggle's own binding carries
            // that state.
            ToolBarParameter.IsSelectChecked = false;
            ToolBarParameter.IsMoveChecked = false;
            ToolBarParameter.IsShapeChecked = false;
            ToolBarParameter.IsInputChecked = false;
            ToolBarParameter.IsPenChecked = false;
            #endregion
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;
            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.Eraser });
            // After switching subscribers to the eraser, publishes the stored
            // LastSettingEraserSize as the width, which InitVisualParam restored from the saved
            // settings.
            EventAggregator<EraserWidthChangedArg>.Instance.Publish(null, new EraserWidthChangedArg() { EraserWidth = ToolBarParameter.LastSettingEraserSize });

        }
        /// <summary>
        /// 设置橡皮大小
        /// </summary>
        /// <param name="param"></param>
        private void EraserSet(object param)
        {
            // Same publishing as Eraser, but the other groups' check flags are not cleared. The
            // draw type is published before ToolBarParameter.DrawType is updated.
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;
            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.Eraser });
            ToolBarParameter.DrawType = DrawTypeEnum.Eraser;
            EventAggregator<EraserWidthChangedArg>.Instance.Publish(null, new EraserWidthChangedArg() { EraserWidth = ToolBarParameter.LastSettingEraserSize });
        }
        /// <summary>
        /// 清除批注
        /// </summary>
        /// <param name="param"></param>
        private void InkcanvasClear(EventCommandParameter param)
        {
            // Clearing is skipped entirely while WhiteBorderState is Mouse. Otherwise the back
            // action is disabled during the confirmation dialog. Only a true result clears, while
            // false or null leaves the annotations and keeps back disabled until another tool is
            // picked.
            if (ToolBarParameter.WhiteBorderState != WhiteBorderStateEnum.Mouse)
            {
                InkcanvasBackEnabled = false;
                var drawMsg = new CheckedDialog().ShowDialog();
                if (drawMsg == true)
                {
                    EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.Clear });
                    // If the select tool was active when annotations were cleared, SetPen switches
                    // to the current pen kind, which also re-enables back and republishes the pen
                    // settings.
                    if (ToolBarParameter.DrawType == DrawTypeEnum.Select)
                    {
                        SetPen();
                    }

                    // Republishes the current draw type with its color and size, using
                    // DrawParameter None rather than Color or Size.
                    SetAllTypeAttribure(ToolBarParameter.ThickColor,
                        SetDrawParameterEnum.None);
                }

            }
        }
        #region --平移批注按钮
        private void VideoMoveChecked(EventCommandParameter param)
        {
            SetMoveModel();
        }
        #endregion
        /// <summary>
        /// 设置平移状态
        /// </summary>
        public void SetMoveModel()
        {
            // Public entry point for the move tool, also used by the toggle command. It clears
            // every other group's check flag but does not set IsMoveChecked itself.
            ToolBarParameter.DrawType = DrawTypeEnum.Move;

            #region 设置互斥属性
            ToolBarParameter.IsEraserChecked = false;
            ToolBarParameter.IsPenChecked = false;
            ToolBarParameter.IsShapeChecked = false;
            ToolBarParameter.IsInputChecked = false;
            ToolBarParameter.IsSelectChecked = false;
            #endregion
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;

            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.Move });
        }
        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="param"></param>
        private void InkcanvasSelectChecked(EventCommandParameter param)
        {
            SetSelectType();
        }
        /// <summary>
        /// 设置选中状态
        /// </summary>
        public void SetSelectType()
        {
            // Unlike SetMoveModel, this sets IsSelectChecked true explicitly, so calling it from
            // code also updates the toolbar's checked state.
            ToolBarParameter.DrawType = DrawTypeEnum.Select;

            #region 设置互斥属性
            ToolBarParameter.IsSelectChecked = true;
            ToolBarParameter.IsEraserChecked = false;
            ToolBarParameter.IsPenChecked = false;
            ToolBarParameter.IsShapeChecked = false;
            ToolBarParameter.IsInputChecked = false;
            ToolBarParameter.IsMoveChecked = false;
            #endregion
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;
            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg() { DrawType = DrawTypeEnum.Select });
        }
        /// <summary>
        /// 绘制字幕处理
        /// </summary>
        /// <param name="param"></param>
        private void FontInput(EventCommandParameter param)
        {
            #region 设置互斥属性
            // Clears the other groups and then delegates to SetFont, which sets DrawType to
            // InputText and publishes the font settings. IsInputChecked is left to the toggle's
            // binding.
            ToolBarParameter.IsEraserChecked = false;
            ToolBarParameter.IsPenChecked = false;
            ToolBarParameter.IsShapeChecked = false;
            ToolBarParameter.IsSelectChecked = false;
            ToolBarParameter.IsMoveChecked = false;
            #endregion
            SetFont(new object());
        }
        /// <summary>
        /// 设置画笔
        /// </summary>
        public void SetPen()
        {
            // Maps PenState to a draw type. SmoothPen gives Pencil, HighLightPen gives
            // HighLighterPen and DisaperingInk gives DisppearPen, and any other value keeps the
            // Pencil default. When CurDisappearinTime is still null, the published time falls back
            // to 3 seconds.
            DrawTypeEnum drawType = DrawTypeEnum.Pencil;
            switch (ToolBarParameter.PenState)
            {
                case PenStateEnum.SmoothPen:
                    drawType = DrawTypeEnum.Pencil;
                    break;
                case PenStateEnum.HighLightPen:
                    drawType = DrawTypeEnum.HighLighterPen;
                    break;
                case PenStateEnum.DisaperingInk:
                    drawType = DrawTypeEnum.DisppearPen;
                    break;
            }
            ToolBarParameter.DrawType = drawType;
            #region 设置互斥属性

            ToolBarParameter.IsEraserChecked = false;
            ToolBarParameter.IsInputChecked = false;
            ToolBarParameter.IsPenChecked = true;
            ToolBarParameter.IsShapeChecked = false;
            ToolBarParameter.IsSelectChecked = false;
            ToolBarParameter.IsMoveChecked = false;

            #endregion
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;
            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = drawType,
                DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                DrawSize = ToolBarParameter.ThicknessValue,
                DisappearTime = (ToolBarParameter.CurDisappearinTime ?? CreateDisapearingModel(DisappearinTimeEnum.Three)).TimeValue
            });

        }
        /// <summary>
        /// 绘制画笔处理
        /// </summary>
        /// <param name="param"></param>
        private void PenCanvas(EventCommandParameter param)
        {
            SetPen();
        }
        /// <summary>
        /// 绘制形状处理
        /// </summary>
        /// <param name="param"></param>
        private void ShapeCanvas(EventCommandParameter param)
        {
            // Maps the stored shape choice to a draw type, so clicking the shape button reuses the
            // last shape picked in SetShapeType. Values outside the ten listed cases fall back to
            // Rectangle.
            DrawTypeEnum drawType = DrawTypeEnum.Rectangle;
            switch (ToolBarParameter.LSShapeType)
            {
                case VPShapeTypeEnum.Rect:
                    drawType = DrawTypeEnum.Rectangle;
                    break;
                case VPShapeTypeEnum.SolidRect:
                    drawType = DrawTypeEnum.SolidRect;
                    break;
                case VPShapeTypeEnum.Triangle:
                    drawType = DrawTypeEnum.Triangle;
                    break;
                case VPShapeTypeEnum.SolidTriangle:
                    drawType = DrawTypeEnum.SolidTriangle;
                    break;
                case VPShapeTypeEnum.Ellipse:
                    drawType = DrawTypeEnum.Ellipse;
                    break;
                case VPShapeTypeEnum.SolidEllipse:
                    drawType = DrawTypeEnum.SolidEllipse;
                    break;
                case VPShapeTypeEnum.StraightLine:
                    drawType = DrawTypeEnum.StraightLine;
                    break;
                case VPShapeTypeEnum.VirtualLine:
                    drawType = DrawTypeEnum.VirtualLine;
                    break;
                case VPShapeTypeEnum.Arrow:
                    drawType = DrawTypeEnum.Arrow;
                    break;
                case VPShapeTypeEnum.TwoDirectionArrow:
                    drawType = DrawTypeEnum.TwoDirectionArrow;
                    break;
            }
            #region 设置互斥属性

            ToolBarParameter.IsEraserChecked = false;
            ToolBarParameter.IsInputChecked = false;
            ToolBarParameter.IsPenChecked = false;
            ToolBarParameter.IsSelectChecked = false;
            ToolBarParameter.IsMoveChecked = false;

            #endregion
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;
            // DrawType is assigned only after the check flags are cleared and back is re-enabled.
            // The published event carries the same draw type with the stored color and thickness.
            ToolBarParameter.DrawType = drawType;
            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = drawType,
                DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                DrawSize = ToolBarParameter.ThicknessValue
            });

        }


        /// <summary>
        /// 设置线条颜色
        /// </summary>
        /// <param name="e"></param>
        private void ThickColorSet(object e)
        {
            // The RadioButton's Tag holds the color string. It is stored first so that
            // SetAllTypeAttribure and later tool switches parse the new color.
            ToolBarParameter.ThickColor = (e as RadioButton).Tag.ToString();
            SetAllTypeAttribure(ToolBarParameter.ThickColor,
                SetDrawParameterEnum.Color);
        }

        /// <summary>
        /// 设置线条粗细
        /// </summary>
        /// <param name="e"></param>
        private void ThicknessValueChanged(object e)
        {
            // The thickness is already on ToolBarParameter through its binding. This only
            // republishes the current tool's settings with DrawParameter Size so subscribers apply
            // the new width.
            SetAllTypeAttribure(ToolBarParameter.ThickColor,
                SetDrawParameterEnum.Size);
        }
        /// <summary>
        /// 设置所有类型属性
        /// </summary>
        /// <param name="color"></param>
        private void SetAllTypeAttribure(string color, SetDrawParameterEnum setDrawParameter)
        {
            try
            {
                // The initial 6 is overwritten in both branches. Text input uses
                // CurFontSize.SizeValue, and every other tool uses ThicknessValue. Any exception,
                // such as a null CurFontFamily or an unparsable color, is logged by stack trace
                // and nothing is published.
                double size = 6;
                if (ToolBarParameter.DrawType == DrawTypeEnum.InputText)
                {
                    size = (double)ToolBarParameter.CurFontSize.SizeValue ;
                }
                else
                {
                    size = ToolBarParameter.ThicknessValue;
                }

                // 设置图章
                EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
                {
                    DrawType = ToolBarParameter.DrawType,
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color)),
                    DrawSize = size,
                    CurFontFamily = ToolBarParameter.CurFontFamily.Family,
                    IsBold = ToolBarParameter.IsFontBold,
                    IsItalics = ToolBarParameter.IsFontItalics,
                    IsUnderLine = ToolBarParameter.IsFontUnderLine,
                    DisappearTime = (ToolBarParameter.CurDisappearinTime ?? CreateDisapearingModel(DisappearinTimeEnum.Three)).TimeValue,
                    DrawParameter = setDrawParameter
                });
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// 设置画笔类型
        /// </summary>
        /// <param name="e"></param>
        private void SetPenType(object e)
        {
            // Stores the chosen pen kind and publishes it right away, with the same mapping as
            // SetPen. Unlike SetPen, it does not clear the other groups' check flags or re-enable
            // back.
            var selector = e as RadioButton;
            var penStateType = (PenStateEnum)selector.Tag;
            ToolBarParameter.PenState = penStateType;
            DrawTypeEnum drawType = DrawTypeEnum.Pencil;
            switch (penStateType)
            {
                case PenStateEnum.DisaperingInk:
                    drawType = DrawTypeEnum.DisppearPen;
                    break;
                case PenStateEnum.HighLightPen:
                    drawType = DrawTypeEnum.HighLighterPen;
                    break;
                case PenStateEnum.SmoothPen:
                    drawType = DrawTypeEnum.Pencil;
                    break;
                default:
                    break;
            }

            ToolBarParameter.DrawType = drawType;

            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = drawType,
                DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                DrawSize = ToolBarParameter.ThicknessValue,
                DisappearTime = (ToolBarParameter.CurDisappearinTime ?? CreateDisapearingModel(DisappearinTimeEnum.Three)).TimeValue
            });
        }

        /// <summary>
        /// 设置方形类型
        /// </summary>
        /// <param name="e"></param>
        private void SetShapeType(object e)
        {
            // Records the shape before mapping it, so a later ShapeCanvas click reuses this
            // choice. Unlisted values publish Rectangle, and no check flags are changed.
            var selector = e as RadioButton;
            var shapeType = (VPShapeTypeEnum)selector.Tag;
            DrawTypeEnum drawType = DrawTypeEnum.Rectangle;
            ToolBarParameter.LSShapeType = shapeType;
            switch (shapeType)
            {
                case VPShapeTypeEnum.Rect:
                    drawType = DrawTypeEnum.Rectangle;
                    break;
                case VPShapeTypeEnum.SolidRect:
                    drawType = DrawTypeEnum.SolidRect;
                    break;
                case VPShapeTypeEnum.Triangle:
                    drawType = DrawTypeEnum.Triangle;
                    break;
                case VPShapeTypeEnum.SolidTriangle:
                    drawType = DrawTypeEnum.SolidTriangle;
                    break;
                case VPShapeTypeEnum.Ellipse:
                    drawType = DrawTypeEnum.Ellipse;
                    break;
                case VPShapeTypeEnum.SolidEllipse:
                    drawType = DrawTypeEnum.SolidEllipse;
                    break;
                case VPShapeTypeEnum.StraightLine:
                    drawType = DrawTypeEnum.StraightLine;
                    break;
                case VPShapeTypeEnum.VirtualLine:
                    drawType = DrawTypeEnum.VirtualLine;
                    break;
                case VPShapeTypeEnum.Arrow:
                    drawType = DrawTypeEnum.Arrow;
                    break;
                case VPShapeTypeEnum.TwoDirectionArrow:
                    drawType = DrawTypeEnum.TwoDirectionArrow;
                    break;
            }

            ToolBarParameter.DrawType = drawType;

            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = drawType,
                DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                DrawSize = ToolBarParameter.ThicknessValue
            });
        }

        /// <summary>
        /// 设置线条类型
        /// </summary>
        /// <param name="e"></param>
        private void SetLineType(object e)
        {
            // Records the line kind for LineCanvas and publishes it immediately. Values other than
            // the four listed publish StraightLine.
            var selector = e as RadioButton;
            var lineType = (VPLineTypeEnum)selector.Tag;
            DrawTypeEnum drawType = DrawTypeEnum.StraightLine;
            ToolBarParameter.LSLineType = lineType;
            switch (lineType)
            {
                case VPLineTypeEnum.Line:
                    drawType = DrawTypeEnum.StraightLine;
                    break;
                case VPLineTypeEnum.VirtualLine:
                    drawType = DrawTypeEnum.VirtualLine;
                    break;
                case VPLineTypeEnum.Arrow:
                    drawType = DrawTypeEnum.Arrow;
                    break;
                case VPLineTypeEnum.TwoDirectionArrow:
                    drawType = DrawTypeEnum.TwoDirectionArrow;
                    break;
            }

            ToolBarParameter.DrawType = drawType;

            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = drawType,
                DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                DrawSize = ToolBarParameter.ThicknessValue
            });
        }


        /// <summary>
        /// 绘制线段处理
        /// </summary>
        /// <param name="prama"></param>
        private void LineCanvas(EventCommandParameter prama)
        {
            // If LSLineType is none of the four line kinds, DrawType keeps its previous value.
            // That value is still published below with the current color and thickness.
            switch (ToolBarParameter.LSLineType)
            {
                case VPLineTypeEnum.Line:
                    ToolBarParameter.DrawType = DrawTypeEnum.StraightLine;
                    break;
                case VPLineTypeEnum.VirtualLine:
                    ToolBarParameter.DrawType = DrawTypeEnum.VirtualLine;
                    break;
                case VPLineTypeEnum.Arrow:
                    ToolBarParameter.DrawType = DrawTypeEnum.Arrow;
                    break;
                case VPLineTypeEnum.TwoDirectionArrow:
                    ToolBarParameter.DrawType = DrawTypeEnum.TwoDirectionArrow;
                    break;
            }


            #region 设置互斥属性
            ToolBarParameter.IsEraserChecked = false;
            ToolBarParameter.IsInputChecked = false;
            ToolBarParameter.IsPenChecked = false;
            ToolBarParameter.IsShapeChecked = false;
            ToolBarParameter.IsSelectChecked = false;
            ToolBarParameter.IsMoveChecked = false;
            #endregion
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;
            // 设置图章
            EventAggregator<DarwTypeEventArg>.Instance.Publish(null, new DarwTypeEventArg()
            {
                DrawType = ToolBarParameter.DrawType,
                DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(ToolBarParameter.ThickColor)),
                DrawSize = ToolBarParameter.ThicknessValue
            });

        }



        /// <summary>
        /// 切换到冻结视频状态/图片状态时的处理
        /// </summary>
        /// <param name="parameter"></param>
        private void LockVedio(EventCommandParameter parameter)
        {
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;

            // The label switches to the unfreeze text so the same button offers the reverse
            // action. The currently selected device is then passed to PauseDevice with false;
            // UnFreezeVedio passes true.
            this.FreezeVideoText= LanguageSetHelper.GetLanguage("Key_Visualizer_UnFreezeVideo");
            DeviceOpManager.PauseDevice(
                DeviceListOps.Instance.CurSelectedDevice,
                false);


        }

        /// <summary>
        /// 切换到冻解冻视频状态时的处理
        /// </summary>
        /// <param name="parameter"></param>
        private void UnFreezeVedio(EventCommandParameter parameter)
        {
            if (!InkcanvasBackEnabled)
                InkcanvasBackEnabled = true;

            // Restores the freeze label and calls PauseDevice with true for the currently selected
            // device. This mirrors LockVedio.
            this.FreezeVideoText= LanguageSetHelper.GetLanguage("Key_Visualizer_FreezeVideo");
            DeviceOpManager.PauseDevice(
                DeviceListOps.Instance.CurSelectedDevice,
                true);

        }
        #endregion

        /// <summary>
        /// 旋转指令处理
        /// </summary>
        /// <param name="obj"></param>
        private void Rotate(object obj)
        {
            // Without a current visual model the command does nothing. Otherwise the current angle
            // advances one quarter turn, expressed as an index from 0 to 3. An angle outside 0,
            // 90, 180 and 270, for example 45, falls to the default branch and sends index 0.
            var vm = ViewModelLocator.GetInstance().VisualizerViewModel;
            if (vm.CurVisualModel == null) return;
            int rotate = 0;
            double rotatecurr = vm.CurVisualModel.Rotate;
            switch (rotatecurr)
            {
                //对应的设置值为1，2，3，0
                case 90://当前旋转角度为90时，下一个设置值为2：即旋转角度为180度
                    rotate = 2;
                    break;
                case 180://当前旋转角度为180时，下一个设置值为3：即旋转角度为270度
                    rotate = 3;
                    break;
                case 270://当前旋转角度为270时，下一个设置值为0：即旋转角度为0度
                    rotate = 0;
                    break;
                case 0://当前旋转角度为0，下一个设置值为1：即旋转角度为90度
                    rotate = 1;
                    break;
                default:
                    break;
            }
            //调用旋转方法
            vm.SetRotate(vm.CurVisualModel.Uid, rotate);
        }
        #endregion
    }
}
