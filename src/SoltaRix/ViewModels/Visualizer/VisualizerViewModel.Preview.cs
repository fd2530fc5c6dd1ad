/*
 * Drives the visualizer's preview: it switches between the list mode and the normal mode, builds
 * the VisualizerModels tree, and routes each incoming camera frame to the sub-item that shows it.
 * VisualizerModels holds outer models, and each outer model's SubItems hold the per-device frames;
 * one outer model with one sub-item is the single-view layout. NavigationSelectionChanged calls
 * ReLoad or IntoNormal, which clear IsVideoShowing, publish a hidden-video event and wake the
 * device-list switch service. YNModelChangedEvent later answers the list-mode switch by creating
 * data and opening the preview. RefreshView is the per-frame entry point: while IsVideoShowing is
 * false it rebuilds the preview through IntoPreviewNormal, and afterwards it updates sizes, the
 * AerialModel and the PIP frame.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.VP;
using SoltaRix.Enums.VideoManager;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services;
using SoltaRix.ViewModels.ToolBar;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Views;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels.Services.Visualizer;
using System.Windows.Controls;
using System.Diagnostics;

namespace SoltaRix.ViewModels.Visualizer
{
    public partial class VisualizerViewModel : BaseViewModel, ISizeOptionModel
    {
        private Visibility areaCaptureVisible = Visibility.Collapsed;

        /// <summary>
        /// Mirror of the devices in the device list, filled by RefreshView with each entry's
        /// CurrentDevice when the preview first starts.
        /// </summary>
        private ObservableCollection<DeviceModel> mainDeives = new ObservableCollection<DeviceModel>();

        private bool canSetFilter { get; set; } = true;

        private Visibility quitBtnVisible = Visibility.Visible;
       

        private Thickness quitBtnMargin = new Thickness(0, 35, 0, 0);

        private Thickness anglePathMargin = new Thickness(10, 0, 0, 0);

        private Visibility fullSreenUCVisibility = Visibility.Collapsed;


        
        private int sHFolderCol = 1;
        private bool isOverScreen = false;
        private bool isOpenMouseForFigTrans = true;


        private Visibility customInkcanvasVisibility = Visibility.Visible;
        private Visibility splitInkCanvasVisibility = Visibility.Collapsed;
        private Visibility whiteCanvasVisible = Visibility.Collapsed;
        private bool isShowAnnotationInkCanvas = false;
        private bool isShowMouseModeCanvas = false;

        private Visibility magnifierVisibility = Visibility.Collapsed;
        /// <summary>
        /// Magnifier zoom factor at start; the magnifier box starts at 100,100.
        /// </summary>
        private int magnifierScale = 2;
        private double magnifierLeft = 100;
        private double magnifierTop = 100;
        private bool isCanvasEdit = false;

        private Visibility curTainVisible = Visibility.Collapsed;
        /// <summary>
        /// Starting disappear time; SetDrawType replaces it with the toolbar's value when a
        /// pencil-type tool is chosen.
        /// </summary>
        private int disappearTime = 3;
        private AerialModel aerialModel = new AerialModel();

        private ObservableCollection<string> splitLineModels = new ObservableCollection<string>();

     



        private Visibility figureMaskVisible = Visibility.Collapsed;

      
        private Visibility ellispeMaskVisible = Visibility.Collapsed;

      
        private Visibility rightMaskVisible = Visibility.Collapsed;

       
        private Visibility downMaskVisible = Visibility.Collapsed;

      
        private Visibility leftMaskVisible = Visibility.Collapsed;

     
        private Visibility upMaskVisible = Visibility.Collapsed;


        
        /// <summary>
        /// Starts in Normal; IntoPreviewNormal sets it back to Normal, and RefreshView only updates
        /// the aerial sizes while it is Normal.
        /// </summary>
        private VisualPreviewEnum previewType = VisualPreviewEnum.Normal;

        private VisualPreviewEnum SplitCacheEnum = VisualPreviewEnum.LeftRightSplit;
        /// <summary>
        /// A concurrent queue, so split layouts can be enqueued and dequeued from different
        /// threads; each entry maps a preview type to the models it shows.
        /// </summary>
        private ConcurrentQueue<Dictionary<VisualPreviewEnum, List<VisualizerModel>>> SplitCache = new ConcurrentQueue<Dictionary<VisualPreviewEnum, List<VisualizerModel>>>();

        /// <summary>
        /// 是否是normal类型
        /// </summary>
        private bool isNormalType = true;

        /// <summary>
        /// 画中画
        /// </summary>
        private VisualPIPCameraModel pIPCamera = new VisualPIPCameraModel();


        private VPNavigationEnum navigationCache = VPNavigationEnum.Visualizer;

        private ObservableCollection<VisualizerModel> visualizerModels = new ObservableCollection<VisualizerModel>();

        private string loadDetailsText = "";


        /// <summary>
        /// Default Point, which is 0,0.
        /// </summary>
        private Point prePoint = new Point();

        


        private SolidColorBrush backBrush = Brushes.Black;



        private bool isWhiteBorder = false;
       
        private bool isShowToolBar = true;
        private bool isShowFolderChecked = false;
        private SolidColorBrush canvasGridBackground = Brushes.Transparent;


        private int pageCount=0;

        
        
        /// <summary>
        /// Black at 0.01 opacity is almost invisible, but it is still a non-null brush, so WPF
        /// hit-testing keeps the grid receiving mouse input.
        /// </summary>
        private SolidColorBrush mainGridBackground = new SolidColorBrush() { Color = Colors.Black, Opacity = 0.01 };
     
        private double leftToolBarWidth = 40;

        private double shBtnWidth = 30;
        private double shBtnHeight = 26;

        private double quitBtnColWidth = 58;
        private bool isFirstClick = true;


        private bool isOpmationSize = false;





     

        /// <summary>
        /// Latched to true by RefreshView after the first SetRotate, so the rotation is applied at
        /// most once for the life of this view model.
        /// </summary>
        private bool isRotate = false;

        /// <summary>
        /// All state comes from the field initializers above.
        /// </summary>
        public VisualizerViewModel()
        {
           
        }
        /// <summary>
        /// Switches to list mode. Clearing IsVideoShowing makes the next matching frame in
        /// RefreshView rebuild the preview. The published event with IsShow false tells subscribers
        /// the video is hidden. The woken switch service receives the toolbar parameter from the
        /// navigation event.
        /// </summary>
        public void ReLoad(VideoManagerViewModel videoMange, NavigationSelectionChangedEventArgs e)
        {
            IsVideoShowing = false;
            EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg() { IsShow = false });
            DeviceListOps devOps = DeviceListOps.Instance;

            SwitchDeviceListModelSvc.Instance.WakeUp(new SwitchDeviceListModel()
            {
                ModelEnum = DeviceListModelEnum.ListModel,
                ToolBarParameter = e.ToolBarParameter
            });

        }
        
        /// <summary>
        /// Copies a device's identity and capability flags onto the selected sub-item and binds it
        /// to setKey. When no sub-item is selected, or dv is null, nothing changes.
        /// dv.CurrentDevice must be non-null.
        /// </summary>
        public void SetSelectedFrame(int setKey, BaseDevice dv)
        {
            VisualizerModel selectVis = GetSelectedItem();
            if (selectVis != null && dv != null)
            {
                selectVis.Key = setKey;
                selectVis.IsVideoModel = true;
                selectVis.DeviceVid = dv.CurrentDevice.VID;
                selectVis.DevicePid = dv.CurrentDevice.PID;

                // Each Is...Support flag becomes Visible or Collapsed, so the matching controls on
                // the sub-item show only for devices that report the feature.
                selectVis.SDevie = dv.CurrentDevice;
                selectVis.IsShowFous = dv.IsFocusAvailability;
                selectVis.BrightnessVisible = dv.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                selectVis.BackLightVisible = dv.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                selectVis.LampVisible = dv.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                selectVis.IsDeviceScale = dv.IsDeviceScale;
                selectVis.Resolutions = dv.ResolutionCollection;
                selectVis.CurResolution = dv.CurrentResolution;


            }
        }
        /// <summary>
        /// With exactly one outer model, this returns its first sub-item whether or not it is
        /// selected, or null when SubItems is null or empty. With several outer models, it walks
        /// every sub-item in order and returns the first one marked IsSelected. It returns null
        /// when nothing matches or VisualizerModels is null.
        /// </summary>
        private VisualizerModel GetSelectedItem()
        {
            if (VisualizerModels != null)
            {
                //单画面模式下
                if (VisualizerModels.Count == 1)
                {
                    return VisualizerModels[0].SubItems?.FirstOrDefault();
                }
                else//多画面
                {
                    foreach (var item in VisualizerModels)
                    {
                        // In the multi-view case, every outer model must have SubItems set.
                        foreach (var m in item.SubItems)
                        {
                            if (m.IsSelected)
                            {
                                return m;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the Key of the last selected video sub-item, because the loop keeps overwriting
        /// key rather than stopping at the first match. For example, two selected video sub-items
        /// with keys 2 then 5 give 5. It returns -1 when none is found.
        /// </summary>
        private int GetKey()
        {
            int key = -1;
            if (VisualizerModels != null)
            {
                foreach (var item in VisualizerModels)
                {
                    foreach (var m in item.SubItems)
                    {
                        if (m.IsSelected && m.IsVideoModel)
                        {
                            key = m.Key;
                        }
                    }
                }
            }
            return key;
        }

        #region Y/N切换

        /// <summary>
        /// Only the switch to ListModel is handled; any other mode is ignored. The work runs on a
        /// background task, waits 100 ms, then posts back to the WPF dispatcher, because models and
        /// view controls must be touched on the UI thread.
        /// </summary>
        private void YNModelChangedEvent(object sender, YNModelChangedEventArg e)
        {
            try
            {
                VideoManagerViewModel videoMange = ViewModelLocator.GetInstance().VideoManagerViewModel;


                if (e.ModelEnum == DeviceListModelEnum.ListModel)
                {

                    Task.Factory.StartNew(() =>
                    {
                        Thread.Sleep(100);//懒的在里面去改成异步了，这里就用Thread.Sleep
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DeviceListOps devOps = DeviceListOps.Instance;
                            // Falls back to key 0 when no device is selected, so CreateData still
                            // builds a sub-item bound to key 0.
                            var key = 0;
                            if (devOps.CurSelectedDevice != null)
                            {
                                key = devOps.CurSelectedDevice.CurrentDevice.Key;
                            }
                            // The model tree must exist before OpenPreview, because the render
                            // service then draws into these sub-items.
                            CreateData(devOps, key);//先创建预览的元数据
                            var renderSvc = IocContainer.Resolve<IRenderVisulizerOptionSvc>();
                            renderSvc.OpenPreview(key);

                            CommonMainViewModel commonMain = ViewModelLocator.GetInstance().CommonMainViewModel;
                            try
                            {
                                // SetToolBar runs before SetDrawType, so the draw settings are
                                // read from the parameters SetToolBar has just reset.
                                ToolBarViewModel toolbar = ViewModelLocator.GetInstance().ToolBarViewModel;
                                SetToolBar(toolbar);
                                SetDrawType(toolbar.ToolBarParameter);
                                if (view != null && view.ShowToolBarBtn.IsChecked.Value)
                                {
                                    SetToolBDMargin(new Thickness(60, 20, 20, 20));
                                }
                                // Points CurVisualModel at the first sub-item of the first outer
                                // model, or null if the tree is empty.
                                CurVisualModel = VisualizerModels.FirstOrDefault()?.SubItems.FirstOrDefault();
                                if (view != null)
                                {
                                    view.HideFolderBtn.IsChecked = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only the stack trace is logged, and the rest of this block is
                                // skipped for that call.
                                LogHelper.LogError(ex.StackTrace);
                            }

                        }));
                    });

                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError("YNModelChangedEvent:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }


        /// <summary>
        /// The counterpart of ReLoad for the Normal mode. It also marks the video manager's main
        /// device scene as not showing video before the switch service is woken.
        /// </summary>
        public void IntoNormal(VideoManagerViewModel videoManeger,ToolBarParameterModel p)
        {

            IsVideoShowing = false;
            EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg() { IsShow = false });


            videoManeger.MainDeviceScene.IsVideoShow = false;

            SwitchDeviceListModelSvc.Instance.WakeUp(new SwitchDeviceListModel()
            {
                ModelEnum = DeviceListModelEnum.Normal,
                ToolBarParameter = p
            });

        }
        /// <summary>
        /// Reacts to a navigation change. Moving onto the Visualizer page is logged as Y to N and
        /// enters list mode. Moving off it is logged as N to Y and enters normal mode. Any other
        /// change with a video manager present does nothing.
        /// </summary>
        private void NavigationSelectionChanged(object sender, NavigationSelectionChangedEventArgs e)
        {
            VideoManagerViewModel videoMange = ViewModelLocator.GetInstance().VideoManagerViewModel;
            if (videoMange != null)
            {
                if (e.Navigation == NavigationEnum.Visualizer)//Y-->N
                {
                    LogHelper.LogInfo("switch from Y to N");
                    // DeviceOpManager's mode is set before ReLoad, so code that reads it during
                    // the switch sees the new mode.
                    DeviceOpManager.DeviceListModel = DeviceListModelEnum.ListModel;

                    ReLoad(videoMange, e);
                    // Visual tools start disabled; SetToolBar enables them again once the preview
                    // is built and devices exist.
                    ViewModelLocator.GetInstance().ToolBarViewModel.IsVisualToolEnabled = false;
                   

                }
                else if (e.PreNavigation == NavigationEnum.Visualizer) //N-->Y
                {

                    LogHelper.LogInfo("switch from N to Y");
                    // The layout is updated before leaving, so the view's sizes are current when
                    // normal mode starts.
                    view?.UpdateLayout();
                    DeviceOpManager.DeviceListModel = DeviceListModelEnum.Normal;
                    IntoNormal(videoMange, e.ToolBarParameter);
                }
            }
        }

        #endregion
        /// <summary>
        /// Resets the toolbar for the visualizer. InitVisualParam runs first, then the PIP button
        /// is chosen. It is shown only for a USB connection with more than one device: USB with 2
        /// devices shows it, while USB with 1 device, any other connection state, or an empty list
        /// hides it.
        /// </summary>
        private void SetToolBar(ToolBarViewModel toolbar)
        {
            toolbar.InitVisualParam();
            if (DeviceListOps.Instance.DeviceList != null && DeviceListOps.Instance.DeviceList.Count > 0)
            {
                toolbar.IsVisualToolEnabled = true;
                if (App.DevieStateEnum != DevieStateEnum.USB)
                {
                    toolbar.ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
                }
                else
                {
                    if (DeviceListOps.Instance.DeviceList.Count > 1 && App.DevieStateEnum == DevieStateEnum.USB)
                    {
                        toolbar.ToolBarParameter.PIPBtnVisible = Visibility.Visible;
                    }
                    else
                    {
                        toolbar.ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                toolbar.ToolBarParameter.PIPBtnVisible = Visibility.Collapsed;
            }

            // Split, mask and PIP toggles always start off, whatever they were before.
            toolbar.ToolBarParameter.IsVisualSplitChecked = false;
            toolbar.ToolBarParameter.IsCheckedMask = false;
            toolbar.ToolBarParameter.IsOpenPIP = false;
            // The font size list is built only once, when it is missing or empty. It holds 6
            // through 72 inclusive, which is 67 entries.
            if (toolbar.FontSizes == null || !(toolbar.FontSizes.Count > 0))
            {

                double size = LastSettingHelper.ReadValue<double>("Visualizer_InputWeight");
                // A stored size outside 6 to 72 falls back to 36. A stored value that matches no
                // whole-number entry, such as 12.5, leaves CurFontSize null.
                if (size < 6 || size > 72)
                {
                    size = 36;
                }
                toolbar.FontSizes = new ObservableCollection<FontSizeModel>();
                for (int index = 6; index <= 72; index++)
                {
                    toolbar.FontSizes.Add(new FontSizeModel(index));
                }
                toolbar.ToolBarParameter.CurFontSize = toolbar.FontSizes.FirstOrDefault(o => o.SizeValue == size);
            }

        }

        /// <summary>
        /// 颜色和图案绘制类型切换
        /// </summary>
        /// <param name="p"></param>
        private void SetDrawType(ToolBarParameterModel p)
        {
            // IsCanvasEdit comes from the requested type, so None, CallBack, Clear and FigTrans
            // leave it true even though the switch below maps their DrawType to Move.
            IsCanvasEdit = p.DrawType != DrawTypeEnum.Move;
            switch (p.DrawType)
            {
                case DrawTypeEnum.Move:
                    DrawType = p.DrawType;
                    break;
                case DrawTypeEnum.Select:
                    DrawType = p.DrawType;
                    break;
                //填色模式
                case DrawTypeEnum.Rectangle:
                case DrawTypeEnum.SolidRect:
                case DrawTypeEnum.Triangle:
                case DrawTypeEnum.SolidTriangle:
                case DrawTypeEnum.Ellipse:
                case DrawTypeEnum.SolidEllipse:
                    DrawType = p.DrawType;
                    DrawWidth = p.ThicknessValue;
                    // ThickColor is parsed as a colour string, such as "#FF0000", through WPF's
                    // ColorConverter; a string it cannot parse throws.
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(p.ThickColor));
                    break;
                case DrawTypeEnum.StraightLine:
                case DrawTypeEnum.VirtualLine:
                case DrawTypeEnum.TwoDirectionArrow:
                    DrawType =p.DrawType;
                    DrawWidth = p.ThicknessValue;
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(p.ThickColor));
                    break;
                case DrawTypeEnum.Arrow:
                    DrawType =p.DrawType;
                    DrawWidth = p.ThicknessValue;
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(p.ThickColor));
                    break;
                case DrawTypeEnum.Pencil:
                case DrawTypeEnum.DisppearPen:
                case DrawTypeEnum.HighLighterPen:
                    DrawType = p.DrawType;
                    DrawWidth = p.ThicknessValue;
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(p.ThickColor));
                    // Only the pencil-type tools take a disappear time from the toolbar.
                    DisappearTime = p.CurDisappearinTime.TimeValue;
                    break;
                case DrawTypeEnum.InputText:
                    DrawType = p.DrawType;
                    // For text, DrawWidth carries the font size, not a stroke width.
                    DrawWidth = p.CurFontSize.SizeValue;
                    DrawColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(p.ThickColor));
                    break;
                case DrawTypeEnum.Eraser:
                    DrawType =p.DrawType;
                    // The eraser sets only its own width; DrawColor and DrawWidth keep their
                    // earlier values.
                    EraserWidth = p.LastSettingEraserSize;
                    break;
                case DrawTypeEnum.None:
                case DrawTypeEnum.CallBack:
                case DrawTypeEnum.Clear:
                case DrawTypeEnum.FigTrans:
                    DrawType = DrawTypeEnum.Move;
                    break;
            }

            // Font family and style are copied for every draw type, not only for text.
            CurFontFamily = p.CurFontFamily.Family;
            IsFontBold = p.IsFontBold;
            IsFontItalics = p.IsFontItalics;
            IsFontUnderLine = p.IsFontUnderLine;

            // This can only show the magnifier; a false flag leaves its visibility as it was.
            if (p.IsOpenMagnifier)
            {
                MagnifierVisibility = Visibility.Visible;
            }

        }

        #region 刷新view
        /// <summary>
        /// Handles each frame event. Nothing happens when the device list is empty. Before video is
        /// showing, only a frame from the currently selected device starts the preview, so frames
        /// from other devices are dropped until then. Once video is showing, the frame goes to
        /// every sub-item with the same key that is not flagged IsFreenZeenVideo.
        /// </summary>
        private void RefreshView(object sender, RefreshViewEventArg e)
        {
            try
            {
                DeviceListOps devOps = DeviceListOps.Instance;
                if (devOps.DeviceList != null && devOps.DeviceList.Count > 0)
                {
                    if (!IsVideoShowing)
                    {
                        //添加Aerial
                        var key = 0;
                        if (devOps.CurSelectedDevice != null)
                        {
                            key = devOps.CurSelectedDevice.CurrentDevice.Key;
                        }
                        // The aerial state is applied on every frame while waiting, with key 0
                        // when no device is selected.
                        SetAerialStatus(!AerialModel.IsDisableAerial, key);
                        if (key == e.Key)
                        {

                            IntoPreviewNormal(devOps, e.Key);
                            if(devOps.DeviceList!=null)
                            {
                                // MainDevices is rebuilt from scratch, so it matches the device
                                // list at the moment the preview starts.
                                MainDevices.Clear();
                                foreach (var item in devOps.DeviceList)
                                {
                                    MainDevices.Add(item.CurrentDevice);
                                }
                            }

                            EventAggregator<VDeviceShowChangedEventArg>.Instance.Publish(this, new VDeviceShowChangedEventArg() { IsShow = true });
                            // Set last, after the preview exists, so later frames take the update
                            // branch below.
                            IsVideoShowing = true;


                        }
                    }
                    else if (VisualizerModels != null && VisualizerModels.Count > 0)
                    {
                        IsVideoShowing = true;
                        if (e.ImageFrame != null)
                        {
                            foreach (var m1 in VisualizerModels)
                            {
                                if (m1.SubItems != null)
                                {
                                    foreach (var m in m1.SubItems)
                                    {
                                        if (m.Key == e.Key && !m.IsFreenZeenVideo)
                                        {
                                            AerialModel.DevKey = e.Key;


                                            // Sizes are updated only when the frame's view size
                                            // differs from the stored one. ImageRenderVisualModel
                                            // sub-items are also flagged so they can react to the
                                            // new size.
                                            if (m.OriginalWidth != e.ViewWidth || m.OriginalHeight != e.ViewHeight)
                                            {
                                                m.OriginalWidth = e.ViewWidth;
                                                m.OriginalHeight = e.ViewHeight;
                                                if (m is ImageRenderVisualModel)
                                                    m.IsOriginalSizeChanged = true;
                                                //aerial
                                                if (PreviewType == VisualPreviewEnum.Normal)
                                                {
                                                    //赋值
                                                    if (AerialModel.MainOriginalWidth != 0 && AerialModel.MainOriginalHeight != 0)
                                                    {
                                                        // The scale is the new size over the previous main
                                                        // size, and it is only computed when a previous size
                                                        // exists. For example, 1920 after 960 gives 2. On
                                                        // the first frame the stored size is 0, so only the
                                                        // size is recorded.
                                                        AerialModel.DeltaOriginalScaleX = e.ViewWidth / AerialModel.MainOriginalWidth;
                                                        AerialModel.DeltaOriginalScaleY = e.ViewHeight / AerialModel.MainOriginalHeight;
                                                        LogHelper.LogInfo("Init Aerial size and scale");
                                                    }
                                                    AerialModel.MainOriginalWidth = e.ViewWidth;
                                                    AerialModel.MainOriginalHeight = e.ViewHeight;
                                                    AerialModel.FrameSource = e.ImageFrame;
                                                    AerialModel.IsOriginalSizeChanged = true;
                                                }

                                            }

                                            if (!AerialModel.IsDisableAerial && AerialModel != null)
                                            {
                                                AerialModel.FrameSource = e.ImageFrame;
                                            }
                                            // The sub-item always receives the frame, whether or
                                            // not the size changed.
                                            m.RefreshView(e.ImageFrame);


                                            //判断是否旋转
                                            if (!isRotate)
                                            {
                                                if (m.DevicePid != null && m.DeviceVid != null)
                                                {
                                                    // Sub-items whose PID and VID match these two
                                                    // hard-coded values, compared case-insensitively,
                                                    // are rotated once with argument 1 on their first
                                                    // frame.
                                                    if (m.DevicePid.ToLower() == "0d01" && m.DeviceVid.ToLower() == "2e5a")
                                                    {
                                                        SetRotate(m.Uid, 1);
                                                        isRotate = true;
                                                    }
                                                }

                                            }


                                        }

                                    }


                                }
                              


                            }
                        }
                    }
                    // The PIP sub-camera frame is updated on any frame from its device, whether or
                    // not the main preview is showing yet.
                    if (e.ImageFrame != null && PIPCamera.CurSubDevice != null)
                    {
                        if (PIPCamera.CurSubDevice.Key == e.Key)
                        {
                            PIPCamera.SubCameraFrame= e.ImageFrame;
                        }
                    }
                    
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError("RefreshView error:"+ex.Message+"\r\n"+ex.StackTrace);
            }

            
          
        }
        #endregion



        #region 预览 
        /// <summary>
        /// Builds the single-view preview for the device with this key. With an empty tree, it
        /// creates one outer model and, if the device is found, one selected sub-item bound to it.
        /// Otherwise it rebinds the existing first sub-item to the key. Any exception is logged and
        /// the rest of the set-up is skipped.
        /// </summary>
        private void IntoPreviewNormal(DeviceListOps ops, int key)
        {
            try
            {
                // One row and one column is the single-view layout.
                Row = 1;
                Col = 1;
                if (VisualizerModels == null || !(VisualizerModels.Count > 0))
                {
                    VisualizerModel model = CreateVisualizer(false);
                    model.SubItems = new ObservableCollection<VisualizerModel>();
                    VisualizerModels.Add(model);
                    // A negative key, or a key not in the device list, leaves the outer model with
                    // no sub-item.
                    if (key >= 0)
                    {
                        //从表中找到对应的DeviceModel对象
                        var d = ops.DeviceList?.Where(o => o.CurrentDevice.Key == key).FirstOrDefault();
                        if (d != null)
                        {
                            VisualizerModel sub = CreateVisualizer(true);
                            sub.Key = key;
                            sub.SDevie = d?.CurrentDevice;
                            sub.IsSelected = true;
                            sub.IsVideoModel = true;
                            sub.DeviceVid = d?.CurrentDevice.VID;
                            sub.DevicePid = d?.CurrentDevice.PID;
                            sub.LampVisible = d.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                            sub.BrightnessVisible = d.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                            sub.BackLightVisible = d.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                            sub.IsDeviceScale = d.IsDeviceScale;
                            sub.IsShowFous = d.IsFocusAvailability;
                            sub.Resolutions = d?.ResolutionCollection;
                            sub.CurResolution = d?.CurrentResolution;
                            VisualizerModels.FirstOrDefault().SubItems.Add(sub);
                        }

                    }
                }
                else
                {
                    // This branch expects the first outer model to already hold a sub-item. The
                    // key and selection are rebound even when no device matches, but capabilities
                    // are only copied when one does.
                    var dv = ops.DeviceList.Where(o => o.CurrentDevice.Key == key).FirstOrDefault();
                    VisualizerModel selectVis = VisualizerModels.FirstOrDefault().SubItems.FirstOrDefault();
                    selectVis.Key = key;
                    selectVis.IsVideoModel = true;
                    selectVis.IsSelected = true;
                    if (dv != null)
                    {
                        selectVis.IsShowFous = dv.IsFocusAvailability;
                        selectVis.Resolutions = dv?.ResolutionCollection;
                        selectVis.CurResolution = dv?.CurrentResolution;
                        selectVis.LampVisible = dv.IsSupportLamp ? Visibility.Visible : Visibility.Collapsed;
                        selectVis.BrightnessVisible = dv.IsSupportBrightness ? Visibility.Visible : Visibility.Collapsed;
                        selectVis.BackLightVisible = dv.IsSupportBackLight ? Visibility.Visible : Visibility.Collapsed;
                        selectVis.IsDeviceScale = dv.IsDeviceScale;
                    }
                }


                PreviewType = VisualPreviewEnum.Normal;
                // The preview type is set to Normal before the sub-cameras are loaded.
                LoadSubCameras();

                // PIP uses the first device whose DeviceType is not the enum's default value. When
                // there is none, an empty DeviceModel is stored, so CurSubDevice is not left null
                // after this point.
                var dev = ops.DeviceList?.Where(o => o.CurrentDevice.DeviceType != default(SoltaRix.Models.VideoManager.DeviceTypeEnum)).FirstOrDefault(); 
                if (dev != null)
                {
                    PIPCamera.CurSubDevice = dev.CurrentDevice;
                }
                else
                {
                    PIPCamera.CurSubDevice = new SoltaRix.Models.VideoManager.DeviceModel();
                }
              

            }
            catch(Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
            
        }
        /// <summary>
        /// Builds the minimal model tree for list mode: one outer model and one selected video
        /// sub-item carrying only the key, VID and PID. When models already exist, only Row and Col
        /// are reset. Unlike IntoPreviewNormal, the sub-item is added even when the key matches no
        /// device; the VID and PID are then left unset.
        /// </summary>
        private void CreateData(DeviceListOps ops, int key)
        {
            Row = 1;
            Col = 1;
            if (!(VisualizerModels.Count > 0))
            {
                VisualizerModel model = CreateVisualizer(false);
                model.SubItems = new ObservableCollection<VisualizerModel>();
                VisualizerModels.Add(model);
                if (key >= 0)
                {
                    VisualizerModel sub = CreateVisualizer(true);
                    sub.Key = key;
                    sub.IsSelected = true;
                    sub.IsVideoModel = true;
                    var d = ops.DeviceList?.FirstOrDefault(x => x.CurrentDevice.Key == key);
                    if (d != null)
                    {
                        sub.DevicePid = d.CurrentDevice.PID;
                        sub.DeviceVid = d.CurrentDevice.VID;
                    }

                    VisualizerModels[0].SubItems.Add(sub);
                }
            }

        }
        #endregion

    }

}
