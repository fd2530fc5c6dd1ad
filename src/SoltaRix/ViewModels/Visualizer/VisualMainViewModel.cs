/*
 * Drives the visualizer main screen by taking the title bar, visualizer and navigation view models
 * from ViewModelLocator and the white-board panel view model from IocContainer, then controlling
 * header visibility and reacting to device events. Loaded runs once and does several things in
 * turn: it publishes a switch from Photo to Visualizer navigation, sets App.StartSing, sizes
 * controls against the main window handle and creates SetViewModel. A three-second DispatcherTimer
 * hides the header after the mouse leaves. Wi-Fi discovery events switch the device mode between
 * USB, AP and STA, and WriteLastsetting saves mode, language and visualizer toolbar state.
 */
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Services.VisualizerNavigation;
using SoltaRix.ViewModels.Services.NavigationBar;
using SoltaRix.ViewModels.VideoManager;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

namespace SoltaRix.ViewModels.Visualizer
{
    public class VisualMainViewModel : BaseViewModel, ISizeOptionModel
    {
        #region Private Attribute
        /// <summary>
        /// Set to 0 in InitializedAttribute; no other code in this class changes it.
        /// </summary>
        private int titlebarGirdRow;
        private Visibility whiteBorderPanelVisible = Visibility.Collapsed;
        private Visibility headerVisible = Visibility.Visible;
        private Visibility headerGridVisible = Visibility.Visible;
        private TitleBarViewModel titleBarViewModel;
        private VisualizerViewModel visualizerViewModel;
        private NavigationBar.VisualizerNavigationViewModel navigationViewModel;
        private VisualizerSetViewModel setViewModel;

        private WhiteBorderPanelViewModel whiteBorderPanelViewModel;

        /// <summary>
        /// 定时器
        /// </summary>
        private DispatcherTimer timer = null;

        /// <summary>
        /// Default of 32 until InitCtrSize replaces it with CtrSizeSvc.TitleBarHeight.
        /// </summary>
        private double titleBarMiniHeight = 32;

        /// <summary>
        /// Lets Loaded do its work only the first time, so a repeated Loaded event does not publish
        /// navigation again, set App.StartSing again or replace SetViewModel.
        /// </summary>
        private bool isLoaded = false;
        #endregion
        #region Proper
        /// <summary>
        /// Like the other setters here, it raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public Visibility WhiteBorderPanelVisible
        {
            get { return whiteBorderPanelVisible; }
            set
            {
                whiteBorderPanelVisible = value;
                RaisePropertyChanged(nameof(WhiteBorderPanelVisible));
            }
        }

        /// <summary>
        /// Changed by the timer, the mouse commands and the white-board state event, while
        /// HeaderGridVisible changes only with the white-board state.
        /// </summary>
        public Visibility HeaderVisible
        {
            get { return headerVisible; }
            set { headerVisible = value; RaisePropertyChanged(nameof(HeaderVisible)); }
        }

        public Visibility HeaderGridVisible
        {
            get { return headerGridVisible; }
            set { headerGridVisible = value; RaisePropertyChanged(nameof(HeaderGridVisible)); }
        }

        public int TitleBarGirdRow
        {
            get
            {
                return titlebarGirdRow;
            }
            set
            {
                titlebarGirdRow = value;
                RaisePropertyChanged(nameof(TitleBarGirdRow));
            }
        }

        public TitleBarViewModel TitleBarViewModel
        {
            get
            {
                return titleBarViewModel;
            }
            set
            {
                titleBarViewModel = value;
                RaisePropertyChanged(nameof(TitleBarViewModel));
            }
        }

        public VisualizerViewModel VisualizerViewModel
        {
            get
            {
                return visualizerViewModel;
            }
            set
            {
                visualizerViewModel = value;
                RaisePropertyChanged(nameof(VisualizerViewModel));
            }
        }
        /// <summary>
        /// 导航栏模型
        /// </summary>
        public NavigationBar.VisualizerNavigationViewModel NavigationViewModel
        {
            get { return navigationViewModel; }
            set { navigationViewModel = value; RaisePropertyChanged(nameof(NavigationViewModel)); }
        }
        /// <summary>
        /// 设置模型
        /// </summary>
        public VisualizerSetViewModel SetViewModel
        {
            get
            {
                return setViewModel;
            }
            set
            {
                setViewModel = value;
                RaisePropertyChanged(nameof(SetViewModel));
            }
        }
        public WhiteBorderPanelViewModel WhiteBorderPanelViewModel
        {
            get { return whiteBorderPanelViewModel; }
            set
            {
                whiteBorderPanelViewModel = value;
                RaisePropertyChanged(nameof(WhiteBorderPanelViewModel));
            }
        }

        /// <summary>
        /// 合并窗口高度属性
        /// </summary>
        public double TitleBarMiniHeight
        {
            get { return titleBarMiniHeight; }
            set { titleBarMiniHeight = value; RaisePropertyChanged(nameof(TitleBarMiniHeight)); }
        }
        /// <summary>
        /// These stay null until InitializedCommand assigns them.
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        public ICommand MouseEnterCommand { get; set; }

        public ICommand MouseLeaveCommand { get; set; }

        #endregion
        #region Intialize
        /// <summary>
        /// The timer created by InitTimer has to exist before MouseEnter or MouseLeave run, since
        /// both call it without a null check; it is only created here, not started.
        /// </summary>
        protected override void InitializedAttribute()
        {
            TitleBarViewModel = ViewModelLocator.GetInstance().TitleBarViewModel;
            WhiteBorderPanelViewModel = IocContainer.Resolve<WhiteBorderPanelViewModel>("WhiteBorderPanelViewModel");
            VisualizerViewModel = ViewModelLocator.GetInstance().VisualizerViewModel;
            NavigationViewModel = ViewModelLocator.GetInstance().VisualizerNavigationViewModel;
            TitleBarGirdRow = 0;
            InitTimer();
            LogHelper.LogInfo("Load ViusalCam UI...");
        }
        /// <summary>
        /// All three commands take an EventCommandParameter, and none of their handlers reads it.
        /// </summary>
        protected override void InitializedCommand()
        {
            this.LoadedCommand = new DelegateCommand<EventCommandParameter>(this.Loaded);
            this.MouseEnterCommand = new DelegateCommand<EventCommandParameter>(this.MouseEnter);
            this.MouseLeaveCommand = new DelegateCommand<EventCommandParameter>(this.MouseLeave);
            EventAggregator<DeviceInitSucessEventArg>.Instance.Event += DeviceInitSucessEvent;
            EventAggregator<WBPanelStateChangedEventArg>.Instance.Event += WBPanelStateChangedEvent;
            EventAggregator<FindWIFIDeviceEventArgs>.Instance.Event += FindWIFIDeviceEvent;
        }
        protected override void RegisterLanguageHandle()
        {
        }

        #endregion
        /// <summary>
        /// Loaded calls this only after CtrSizeSvc.InitCtrSize has received the window handle, so
        /// TitleBarMiniHeight and the child sizes are read after that setup.
        /// </summary>
        public void InitCtrSize()
        {
            this.TitleBarViewModel.InitCtrSize();
            this.VisualizerViewModel.InitCtrSize();
            NavigationViewModel.InitCtrSize();
            this.WhiteBorderPanelViewModel.InitCtrSize();
            TitleBarMiniHeight = CtrSizeSvc.TitleBarHeight;

            ViewModelLocator.GetInstance().ToolBarViewModel.InitCtrSize();
            ViewModelLocator.GetInstance().FolderViewModel.InitCtrSize();
        }
        private void InitTimer()
        {
            timer = new DispatcherTimer();
            // The header therefore disappears three seconds after the mouse leaves, unless the
            // mouse comes back first.
            timer.Interval = TimeSpan.FromSeconds(3);
            timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// The timer is not stopped here, so it keeps ticking every three seconds and collapses the
        /// header again until MouseEnter stops it.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            //自动隐藏导航条
            HeaderVisible = Visibility.Collapsed;
        }

        private void MouseLeave(EventCommandParameter parameter)
        {
            //开始计时，隐藏导航条
            timer.Start();
        }

        private void MouseEnter(EventCommandParameter parameter)
        {
            //停止计时
            timer.Stop();
            // Because Stop comes first, the next MouseLeave starts a fresh three-second count
            // rather than continuing a partial one.
            HeaderVisible = Visibility.Visible;
        }

        #region Event
        /// <summary>
        /// 白板面板状态改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WBPanelStateChangedEvent(object sender, WBPanelStateChangedEventArg e)
        {
            // The WhiteBorder state shows both the header and its grid, and any other state hides
            // both. While the timer is running it can still collapse HeaderVisible afterwards.
            if (e.State == Enums.VP.WhiteBorderStateEnum.WhiteBorder)
            {
                HeaderVisible = Visibility.Visible;
                HeaderGridVisible = Visibility.Visible;
            }
            else
            {
                HeaderVisible = Visibility.Collapsed;
                HeaderGridVisible = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 设备初始化OK后刷新相机列表
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void DeviceInitSucessEvent(object arg1, DeviceInitSucessEventArg arg2)
        {
            // Once device initialization succeeds, the video manager registers for device changes.
            ViewModelLocator.GetInstance().VideoManagerViewModel.RegisterDeviceChanged();
        }

        /// <summary>
        /// 主界面加载完毕
        /// </summary>
        /// <param name="parameter"></param>
        private void Loaded(EventCommandParameter parameter)
        {
            if (isLoaded)
                return;
            isLoaded = true;
            this.VisualizerViewModel.FullSreenUCVisibility = Visibility.Visible;
            this.VisualizerViewModel.IsOverScreen = true;

            //初始化ToolBar事件
            var toolBarViewModel = ViewModelLocator.GetInstance().ToolBarViewModel;
            toolBarViewModel.ToolBarParameter.IsVisual = true;
            toolBarViewModel.ToolBarParameter.MainVisibility = Visibility.Visible;
            // PreNavigation is Photo, so listeners handle this as a switch from photo to
            // visualizer. The event carries the navigation view model's toolbar, folder and
            // navigation parameters.
            EventAggregator<NavigationSelectionChangedEventArgs>.Instance.Publish(this, new NavigationSelectionChangedEventArgs()
            {
                PreNavigation = Enums.NavigationEnum.Photo,
                Navigation = Enums.NavigationEnum.Visualizer,
                ToolBarParameter = NavigationViewModel.ToolBarParameter,
                FolderParameter = NavigationViewModel.FolderParameter,
                NavigationParameter = NavigationViewModel.NavigationParameter
            });
            // Both App flags are set only after the navigation event has been published, and
            // before control sizing.
            App.IsUIFinlished = true;
            App.StartSing.Set();
            // Sizing is skipped when there is no main window. The layout uses a 1920×1080
            // reference size together with that window's handle.
            if (ViewModelLocator.MainViewInstance != null)
            {
                IntPtr handle = new WindowInteropHelper(ViewModelLocator.MainViewInstance).Handle;
                CtrSizeSvc.InitCtrSize(handle, 1920, 1080);
                InitCtrSize();
            }
            // SetViewModel stays null until this point, and Loaded reaches this line only once.
            SetViewModel = new VisualizerSetViewModel();
        }

        /// <summary>
        /// 设置设备状态
        /// </summary>
        /// <param name="type"></param>
        /// <param name="macAdress"></param>
        /// <param name="devieState"></param>     
        private void SetDeviceState(int type, string macAdress, Enums.VP.DevieStateEnum devieState)
        {
            // DeviceOpened=false is published before the state change. PlayType is true only when
            // the visualizer's capture type is Record.
            EventAggregator<SwitchDeviceEventArgs>.Instance.Publish(null, new SwitchDeviceEventArgs() { DeviceOpened = false });
            LogHelper.LogInfo("Set Device State");
            var capType = this.VisualizerViewModel.GetCaptype();
            var PlayType = capType == Enums.VP.CaptureType.Record;
            DeviceListOps.Instance.DeviceStateChanged(ViewModelLocator.GetInstance().VideoManagerViewModel, macAdress, type, devieState, PlayType);
        }

        /// <summary>
        /// e.Type selects the mode: 0 is USB, 1 is AP, 2 is STA, and -1 shows a no-device dialog;
        /// any other value does nothing. The main window is activated for every non-null event,
        /// including -1.
        /// </summary>
        private void FindWIFIDeviceEvent(object sender, FindWIFIDeviceEventArgs e)
        {
            if (e == null) return;
            ViewModelLocator.MainViewInstance?.Activate();
            switch (e.Type)
            {
                case 0:
                    // The reset is skipped only when the app is already in USB mode and has at
                    // least one listed device. For example, in AP mode, or in USB mode with an
                    // empty list, it calls SetDeviceState with type 1 and publishes IsOpen=true.
                    if (!(App.DevieStateEnum == Enums.VP.DevieStateEnum.USB && DeviceListOps.Instance.DeviceList != null
                        && DeviceListOps.Instance.DeviceList.Count > 0))
                    {
                        SetDeviceState(1, e.MacAddress, Enums.VP.DevieStateEnum.USB);
                        EventAggregator<ArialStatusChangedEventArg>.Instance.Publish(null, new ArialStatusChangedEventArg() { IsOpen = true });
                    }
                    // The mode is recorded whether or not the reset above ran.
                    App.DevieStateEnum = Enums.VP.DevieStateEnum.USB;
                    break;
                case 1:
                    // A reset happens only when no device is selected or the selected device's MAC
                    // differs from e.MacAddress. IsOpen=false is published before SetDeviceState
                    // with type 2.
                    if (DeviceListOps.Instance.CurSelectedDevice == null || DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.MacAddess != e.MacAddress)
                    {
                        EventAggregator<ArialStatusChangedEventArg>.Instance.Publish(null, new ArialStatusChangedEventArg() { IsOpen = false });
                        SetDeviceState(2, e.MacAddress, Enums.VP.DevieStateEnum.AP);
                    }
                    App.DevieStateEnum = Enums.VP.DevieStateEnum.AP;
                    break;
                case 2:
                    // This follows the AP case and also passes type 2, but records the STA state.
                    if (DeviceListOps.Instance.CurSelectedDevice == null || DeviceListOps.Instance.CurSelectedDevice.CurrentDevice.MacAddess != e.MacAddress)
                    {
                        EventAggregator<ArialStatusChangedEventArg>.Instance.Publish(null, new ArialStatusChangedEventArg() { IsOpen = false });
                        SetDeviceState(2, e.MacAddress, Enums.VP.DevieStateEnum.STA);
                    }
                    App.DevieStateEnum = Enums.VP.DevieStateEnum.STA;
                    break;
                case -1:
                    // App.DevieStateEnum is left unchanged in this case.
                    Helpers.ShowDialogHelper.ShowAutoCloseWindow(string.Empty, LanguageHelper.CurrentPackage["CLEARWARINGKEY"]
                , "Sorry, no wireless devices found!");
                    break;
            }
        }
        #endregion
        #region ReadWrite
        /// <summary>
        /// Device list, mode, language and both navigation services are written first, then the
        /// visualizer toolbar keys. UnloadLastSetting comes last, after every WriteValue.
        /// </summary>
        public void WriteLastsetting()
        {
            DeviceListOps.Instance.WriteLastsetting();
            Helpers.LastSettingHelper.WriteValue("Key_DeviceStateModel", App.DevieStateEnum);
            Helpers.LastSettingHelper.WriteValue("Key_SelectedLanguageKey", LanguageHelper.CurrentLanguage);
            VisualizerNavigationViewModelService.WriteLastSetting(NavigationViewModel);
            VideoNavigationViewModelService.WriteLastSetting();
            //画视导航的工具栏参数(常规模式下工具栏显示的是视频导航的)
            var navigationVm = NavigationViewModel;
            Helpers.LastSettingHelper.WriteValue("Visualizer_LineWeight", navigationVm.ToolBarParameter.ThicknessValue);
            Helpers.LastSettingHelper.WriteValue("Visualizer_LineColor", navigationVm.ToolBarParameter.ThickColor);
            // Only the size value of the current font size is stored, not the font size object.
            Helpers.LastSettingHelper.WriteValue("Visualizer_InputWeight", navigationVm.ToolBarParameter.CurFontSize.SizeValue);
            Helpers.LastSettingHelper.WriteValue("Visualizer_EraserWeight", navigationVm.ToolBarParameter.LastSettingEraserSize);

            Enums.DrawTypeEnum drawType = navigationVm.ToolBarParameter.DrawType;
            // The Select tool is saved as Pencil, so Select is never saved as the last tool. For
            // example, Select is stored as Pencil, while any other tool is stored as it is.
            if (navigationVm.ToolBarParameter.DrawType == Enums.DrawTypeEnum.Select)
            {
                drawType = Enums.DrawTypeEnum.Pencil;
            }
            Helpers.LastSettingHelper.WriteValue("Visualizer_SelectBtn", drawType);
            Helpers.LastSettingHelper.WriteValue("Visualizer_IsOpenMagnifier", navigationVm.ToolBarParameter.IsOpenMagnifier);
            Helpers.LastSettingHelper.UnloadLastSetting();
        }
        #endregion
    }
}
