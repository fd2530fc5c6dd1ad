/*
 * Holds the bindable state of the main window: display mode, panel visibility flags, the
 * navigation tabs, group models and the toolbar, video and folder child view models taken from
 * ViewModelLocator. InitializedAttribute fills the children and the two navigation entries,
 * selects the first and starts in visualizer mode. InitializedCommand binds the window commands to
 * static MainViewModelService handlers and subscribes to EventAggregator and system events. Most
 * of those events go to MainViewModelService. Full-screen, translator full-screen and
 * capture-status events are handled here and change DisplayType, NewWordViewVisible and
 * IsGroupModelsEnabled. Setting DisplayType also recomputes IsVisibilityByDisplayType, so the two
 * stay in step.
 */
namespace SoltaRix.ViewModels
{
    #region using

    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;

    using Ionic.Zip;

    using SoltaRix.EventHandlers;
    using SoltaRix.EventHandlers.Folder;
    using SoltaRix.EventHandlers.IVideoManagerService;
    using SoltaRix.EventHandlers.TempFile;
    using SoltaRix.Models;
    using SoltaRix.ViewModels.NavigationBar;
    using SoltaRix.ViewModels.Services;
    using SoltaRix.ViewModels.ToolBar;
    using SoltaRix.ViewModels.Visualizer;

    using MToolKit.MVVM.Framework;
    using SoltaRix.Enums;
    using MToolkit.Log;

    using Microsoft.Win32;
    using SoltaRix.EventHandlers.VideoManager;
    using SoltaRix.EventHandlers.NavigationBar;
    using SoltaRix.EventHandlers.VisualizerPanel;
    #endregion using

    #region public class MainViewModel : BaseViewModel

    public class MainViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Starts as Normal, which matches the initial true of isVisibilityByDisplayType, since the
        /// DisplayType setter would derive true for any non-FullScreen value.
        /// </summary>
        private SoltarixDisplayType displayType = SoltarixDisplayType.Normal;
        private bool isVisibilityByDisplayType = true;
        private bool isMaxEnabled = false;
        /// <summary>
        /// Starts collapsed; ClosingVisibility only raises a change when a different value is
        /// assigned.
        /// </summary>
        private Visibility closingVisibility = Visibility.Collapsed;
        private Visibility mainBorderVisibility = Visibility.Visible;
        private string curProcessNum;
        private string allProcessNum;
        private VideoViewModel videoViewModel;
        /// <summary>
        /// Created empty here and filled in InitializedAttribute, so the property is never null
        /// before that runs unless a caller assigns null.
        /// </summary>
        private ObservableCollection<BaseNavigationViewModel> navigationViewModels = new ObservableCollection<BaseNavigationViewModel>();
        private bool isOpenBookbtn = false;
        /// <summary>
        /// Defaults to 0 until something assigns a key.
        /// </summary>
        private int curSelectSetMenuKey = 0;
        private bool isShowToolTips = false;
        private bool isShowDetail = true;
        private bool isShowNavigation = false; 
        private bool isNormal = true;
        private bool isVisualizer = false;
        private bool isVisitor = false;
        private Visibility tempFileVisible = Visibility.Visible;
        private Visibility newWordViewVisible = Visibility.Collapsed;
        private bool isShowModelGroup = false;
        private ObservableCollection<NavigationGroupModel> groupModels = new ObservableCollection<NavigationGroupModel>();   
        /// <summary>
        /// Begins as a fresh empty model rather than null, so bindings on CurGroupModel have an
        /// object to read before any group is chosen.
        /// </summary>
        private NavigationGroupModel curGroupModel = new NavigationGroupModel();
        /// <summary>
        /// Toggled by CaptureStatusChangedEvent: false while a capture is running, true otherwise.
        /// </summary>
        private bool isGroupModelsEnabled = true;
        private bool isTabEnabled = true;
        #endregion
        #region Commands
        public ICommand ModelGroupChangedCommand { get; set; }
        public ICommand MidPanelMouseUpCommand { get; set; }
        public ICommand MouseLeftButtonUpCommand { get; set; }
        public ICommand SelectedChangedCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand ClosedCommand { get; set; }
        public ICommand ClosingCommand { get; set; }
        public ICommand SizeChangedCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        #endregion
        /// <summary>
        /// Plain auto-property with no change notification, so bindings will not see later
        /// assignments.
        /// </summary>
        public string ToSetNavigation
        {
            get; 
            set;
        }

        
        #region Properties

        /// <summary>
        /// Kept as a string and passed through unchanged; no parsing or range check happens here.
        /// </summary>
        public string CurProcessNum
        {
            get
            {
                return this.curProcessNum;
            }
            set
            {
                this.curProcessNum = value;
                this.RaisePropertyChanged("CurProcessNum");
            }
        }

        public string AllProcessNum
        {
            get
            {
                return this.allProcessNum;
            }
            set
            {
                this.allProcessNum = value;
                this.RaisePropertyChanged("AllProcessNum");
            }
        }

        /// <summary>
        /// Raises a change on every assignment, even when the value is the same.
        /// </summary>
        public int CurSelectSetMenuKey
        {
            get
            {
                return this.curSelectSetMenuKey;
            }
            set
            {
                this.curSelectSetMenuKey = value;
                this.RaisePropertyChanged("CurSelectSetMenuKey");
            }
        }

        /// <summary>
        /// The derived flag is updated before DisplayType's own notification, so listeners to
        /// DisplayType already see the matching IsVisibilityByDisplayType. Example: FullScreen
        /// gives false; Normal, or any other value, gives true.
        /// </summary>
        public SoltarixDisplayType DisplayType
        {
            get
            {
                return this.displayType;
            }
            set
            {
                this.displayType = value;
                // Only FullScreen hides what binds to IsVisibilityByDisplayType; every other mode
                // shows it.
                if (displayType == SoltarixDisplayType.FullScreen)
                    IsVisibilityByDisplayType = false;
                else
                    IsVisibilityByDisplayType = true;

                // Raised even when the same mode is assigned again.
                this.RaisePropertyChanged("DisplayType");
            }
        }

        public bool IsVisibilityByDisplayType
        {
            get
            {
                return this.isVisibilityByDisplayType;
            }
            set
            {
                this.isVisibilityByDisplayType = value;
                this.RaisePropertyChanged("IsVisibilityByDisplayType");
            }
        }

        public bool IsShowToolTips
        {
            get
            {
                return this.isShowToolTips;
            }
            set
            {
                this.isShowToolTips = value;
                this.RaisePropertyChanged("IsShowToolTips");
            }
        }

        public bool IsMaxEnabled
        {
            get
            {
                return this.isMaxEnabled;
            }
            set
            {
                this.isMaxEnabled = value;
                this.RaisePropertyChanged("IsMaxEnabled");
            }
        }

        /// <summary>
        /// The equality check skips the notification when the value does not change.
        /// </summary>
        public Visibility ClosingVisibility
        {
            get
            {
                return this.closingVisibility;
            }
            set
            {
                if (this.closingVisibility == value)
                    return;

                this.closingVisibility = value;
                this.RaisePropertyChanged("ClosingVisibility");
            }
        }

        /// <summary>
        /// Same guard as ClosingVisibility: assigning the current value raises nothing.
        /// </summary>
        public Visibility MainBorderVisibility
        {
            get
            {
                return this.mainBorderVisibility;
            }
            set
            {
                if (this.mainBorderVisibility == value)
                    return;

                this.mainBorderVisibility = value;
                this.RaisePropertyChanged("MainBorderVisibility");
            }
        }

        /// <summary>
        /// Backed by a field declared further down, next to the other child view model fields.
        /// </summary>
        public VisualizerViewModel VisualizerViewModel
        {
            get
            {
                return this.visualizerViewModel;
            }
            set
            {
                this.visualizerViewModel = value;
                this.RaisePropertyChanged("VisualizerViewModel");
            }
        }

        public ToolBarViewModel ToolBarViewModel
        {
            get
            {
                return this.toolBarViewModel;
            }
            set
            {
                this.toolBarViewModel = value;
                this.RaisePropertyChanged("ToolBarViewModel");
            }
        }

        public FolderViewModel FolderViewModel
        {
            get
            {
                return this.folderViewModel;
            }
            set
            {
                this.folderViewModel = value;
                this.RaisePropertyChanged("FolderViewModel");
            }
        }

        /// <summary>
        /// Replacing the collection swaps the whole list; the entries added in InitializedAttribute
        /// are not copied to a new collection.
        /// </summary>
        public ObservableCollection<BaseNavigationViewModel> NavigationViewModels
        {
            get
            {
                return this.navigationViewModels;
            }
            set
            {
                // Reference comparison, so assigning the same collection instance raises nothing.
                if (this.navigationViewModels == value)
                    return;

                this.navigationViewModels = value;
                this.RaisePropertyChanged("NavigationViewModels");
            }
        }

        /// <summary>
        /// The guard uses reference equality on view model instances.
        /// </summary>
        public BaseNavigationViewModel SelectedNavigation
        {
            get
            {
                return this.selectedNavigation;
            }

            set
            {
                if (this.selectedNavigation == value)
                    return;

                // Only the field changes here; reacting to a tab switch is left to
                // SelectedChangedCommand and its handler.
                this.selectedNavigation = value;

                this.RaisePropertyChanged("SelectedNavigation");
            }
        }

        public VideoViewModel VideoViewModel
        {
            get
            {
                return this.videoViewModel;
            }
            set
            {
                this.videoViewModel = value;
                this.RaisePropertyChanged("VideoViewModel");
            }
        }

        /// <summary>
        /// Backing field placed next to its property rather than in the Fields region.
        /// </summary>
        private bool isOnlyHaveHotKeyNavigation;

        public bool IsOnlyHaveHotKeyNavigation
        {
            get
            {
                return isOnlyHaveHotKeyNavigation;
            }

            set
            {
                this.isOnlyHaveHotKeyNavigation = value;
                this.RaisePropertyChanged("IsOnlyHaveHotKeyNavigation");
            }
        }

        public bool IsOpenBookbtn
        {
            get
            {
                return this.isOpenBookbtn;
            }
            set
            {
                this.isOpenBookbtn = value;
                this.RaisePropertyChanged("IsOpenBookbtn");
            }
        }

        public bool IsShowDetail
        {
            get
            {
                return this.isShowDetail;
            }
            set
            {
                this.isShowDetail = value;
                this.RaisePropertyChanged("IsShowDetail");
            }
        }

        public bool IsShowNavigation
        {
            get
            {
                return this.isShowNavigation;
            }
            set
            {
                this.isShowNavigation = value;
                this.RaisePropertyChanged("IsShowNavigation");
            }
        }

        /// <summary>
        /// IsNormal and IsVisualizer are separate flags with no coupling in their setters;
        /// InitializedAttribute sets them to opposite values.
        /// </summary>
        public bool IsNormal
        {
            get
            {
                return this.isNormal;
            }
            set
            {
                this.isNormal = value;
                this.RaisePropertyChanged("IsNormal");
            }
        }

        public bool IsVisualizer
        {
            get
            {
                return isVisualizer;
            }

            set
            {
                this.isVisualizer = value;
                this.RaisePropertyChanged("IsVisualizer");
            }
        }

        public bool IsVisitor
        {
            get
            {
                return this.isVisitor;
            }
            set
            {
                this.isVisitor = value;
                this.RaisePropertyChanged("IsVisitor");
            }
        }

        public Visibility TempFileVisible
        {
            get
            {
                return this.tempFileVisible;
            }
            set
            {
                this.tempFileVisible = value;
                this.RaisePropertyChanged("TempFileVisible");
            }
        }

        public Visibility NewWordViewVisible
        {
            get
            {
                return this.newWordViewVisible;
            }
            set
            {
                this.newWordViewVisible = value;
                this.RaisePropertyChanged("NewWordViewVisible");
            }
        }

        /// <summary>
        /// No equality guard, so each assignment raises IsOCRModel.
        /// </summary>
        private bool isOCRModel;

        public bool IsOCRModel
        {
            get { return isOCRModel; }
            set
            {
                isOCRModel = value;
                RaisePropertyChanged("IsOCRModel");
            }
        }

        public bool IsShowModelGroup
        {
            get
            {
                return this.isShowModelGroup;
            }
            set
            {
                this.isShowModelGroup = value;
                this.RaisePropertyChanged("IsShowModelGroup");
            }
        }

        /// <summary>
        /// UpdateGroupModelTxt walks whichever collection is current when it runs.
        /// </summary>
        public ObservableCollection<NavigationGroupModel> GroupModels
        {
            get
            {
                return this.groupModels;
            }
            set
            {
                this.groupModels = value;
                this.RaisePropertyChanged("GroupModels");
            }
        }

        /// <summary>
        /// Assigning null is accepted and raised as is; nothing restores the default instance.
        /// </summary>
        public NavigationGroupModel CurGroupModel
        {
            get
            {
                return this.curGroupModel;
            }
            set
            {
                this.curGroupModel = value;
                this.RaisePropertyChanged("CurGroupModel");
            }
        }

        /// <summary>
        /// Also written by CaptureStatusChangedEvent, so a manual value is overwritten at the next
        /// capture start or stop.
        /// </summary>
        public bool IsGroupModelsEnabled
        {
            get
            {
                return this.isGroupModelsEnabled;
            }
            set
            {
                this.isGroupModelsEnabled = value;
                this.RaisePropertyChanged("IsGroupModelsEnabled");
            }
        }

        public bool IsTabEnabled
        {
            get
            {
                return this.isTabEnabled;
            }
            set
            {
                this.isTabEnabled = value;
                this.RaisePropertyChanged("IsTabEnabled");
            }
        }

        /// <summary>
        /// Backing field placed next to its property rather than in the Fields region.
        /// </summary>
        private string modeText;

        public string ModeText
        {
            get { return modeText; }

            set
            {
                this.modeText = value;
                this.RaisePropertyChanged("ModeText");
            }
        }

        #endregion Properties

        #region override method

        /// <summary>
        /// 初始化成员属性（MVVM模式中的ViewModel）
        /// </summary>
        protected override void InitializedAttribute()
        {
            // Each child is fetched from the ViewModelLocator singleton and set through its
            // property, so a change notification is raised for each one.
            ToolBarViewModel = ViewModelLocator.GetInstance().ToolBarViewModel;
            VideoViewModel = ViewModelLocator.GetInstance().VideoViewModel;  
            FolderViewModel = ViewModelLocator.GetInstance().FolderViewModel;
            // Visualizer navigation is added first, so it sits at index 0.
            NavigationViewModels.Add(ViewModelLocator.GetInstance().VisualizerNavigationViewModel);
            NavigationViewModels.Add(ViewModelLocator.GetInstance().VideoNavigationViewModel);
            // Index 0 is safe only because the two Add calls above run first; it selects the
            // visualizer tab, matching the mode set below.
            SelectedNavigation = NavigationViewModels[0];
            //以画视模式启动
            IsVisualizer = true;
            // Cleared together with IsVisualizer set above, so the window does not start with both
            // modes flagged.
            IsNormal = false;

            // Written once when this initialization finishes.
            LogHelper.LogInfo(@"Load VisualizerUI...");
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // Each command wraps a static MainViewModelService method that receives an
            // EventCommandParameter.
            LoadedCommand = new DelegateCommand<EventCommandParameter>(MainViewModelService.Loaded);
            SelectedChangedCommand = new DelegateCommand<EventCommandParameter>(MainViewModelService.SelectedChanged);
            MouseLeftButtonDownCommand = new DelegateCommand<EventCommandParameter>(MainViewModelService.MouseLeftButtonDown);

            // Handlers are attached with +=, so every run of this method adds another subscription
            // to the shared aggregator instance.
            EventAggregator<VideoResolutionChangedEventArg>.Instance.Event +=
    new Action<object, VideoResolutionChangedEventArg>(MainViewModelService.VideoResolutionChanged);

            // A change in the folder's current file path is passed to MainViewModelService.
            EventAggregator<FolderPathChangedEventArg>.Instance.Event +=
    new Action<object, FolderPathChangedEventArg>(MainViewModelService.FolderCurrentFilePathChanged);

            // 临时显示区的扫描抓拍事件注册
            EventAggregator<TempFileScanCaptureEventArg>.Instance.Event +=
              new Action<object, TempFileScanCaptureEventArg>(MainViewModelService.TempFileScanCapture);

            // 临时显示区的删除抓拍的图片的事件注册
            EventAggregator<TempFileDeleteImageEventArg>.Instance.Event +=
              new Action<object, TempFileDeleteImageEventArg>(MainViewModelService.TempFileDeleteImage);

            // 监测屏幕分辨率改变
            SystemEvents.DisplaySettingsChanged += new System.EventHandler(MainViewModelService.SystemEvents_DisplaySettingsChanged);

            // 视频区域按钮改变事件注册
            EventAggregator<VideoKeyButtonDeviceChangeEventArgs>.Instance.Event +=
              new Action<object, VideoKeyButtonDeviceChangeEventArgs>(MainViewModelService.VideoKeyButtonChangeEvent);

            // 监听菜单栏传来的是否可以点击的最大化按钮事件
            EventAggregator<IsEnableMaxProcEvetArgs>.Instance.Event +=
              new Action<object, IsEnableMaxProcEvetArgs>(MainViewModelService.IsEnableMaxProcess);

            // 监听视频放大事件
            EventAggregator<VPFullScreenEventArg>.Instance.Event +=
              new Action<object, VPFullScreenEventArg>(VPFullScreenEvent);


            // 监听设备初始化成功
            EventAggregator<DeviceInitSucessEventArg>.Instance.Event +=
              new Action<object, DeviceInitSucessEventArg>(MainViewModelService.DeviceInitSucess);
            
            //双摄像头
            EventAggregator<IsDoubleCameraEventArgs>.Instance.Event +=
new Action<object, IsDoubleCameraEventArgs>(MainViewModelService.IsDoubleCamera);

            // 监听英文全屏事件
            EventAggregator<TranslatorFullEventArg>.Instance.Event +=
              new Action<object, TranslatorFullEventArg>(TranslatorFullEvent);

            // Attached as a method group; this handler lives in this class because it writes
            // IsGroupModelsEnabled directly.
            EventAggregator<CaptureStatusChangedEventArg>.Instance.Event += CaptureStatusChangedEvent;
        }

        ///<summary>
        ///启动时注册语言事件
        ///</summary>
        protected override void RegisterLanguageHandle()
        {
        }
        #endregion

        /// <summary>
        /// Locks group switching for the length of a capture. Example: IsBegin true sets
        /// IsGroupModelsEnabled to false; a later event with IsBegin false sets it back to true.
        /// </summary>
        private void CaptureStatusChangedEvent(object sender, CaptureStatusChangedEventArg e)
        {
            // Unlike the full-screen handlers, there is no null check on e before reading it.
            IsGroupModelsEnabled = !e.IsBegin;
        }

        /// <summary>
        /// Backing fields for the child view model and selection properties declared above.
        /// </summary>
        private VisualizerViewModel visualizerViewModel;
        private ToolBarViewModel toolBarViewModel;
        private FolderViewModel folderViewModel;
        private BaseNavigationViewModel selectedNavigation;
        #region Constructors

        /// <summary>
        /// Does nothing itself; the starting state comes from the field initializers and the
        /// override methods above.
        /// </summary>
        public MainViewModel()
        {
        }

        #endregion Constructors

        #region Samething view method

        private void CreateModelGroups()
        {
        }

        /// <summary>
        /// Refreshes each group's DisplayName from the current language package, using its
        /// DisplayKey as the lookup key; the entries are changed in place and the collection is not
        /// replaced.
        /// </summary>
        private void UpdateGroupModelTxt()
        {
            foreach (NavigationGroupModel groupInfo in GroupModels)
            {
                // Reads through the package indexer; what it returns for a key that is not present
                // depends on that package.
                groupInfo.DisplayName = LanguageHelper.CurrentPackage[groupInfo.DisplayKey];
            }
        }


        /// <summary>
        /// Null arguments are ignored. Otherwise the incoming mode goes through the DisplayType
        /// setter, so IsVisibilityByDisplayType follows it.
        /// </summary>
        private void VPFullScreenEvent(object sender, VPFullScreenEventArg e)
        {
            if (e != null)
            {
                // Example: FullScreen here makes IsVisibilityByDisplayType false; Normal makes it
                // true.
                DisplayType = e.SoltarixDisplayType;
            }
        }

        /// <summary>
        /// Does the same as VPFullScreenEvent and also shows or hides the new-word view, which is
        /// hidden only in full screen.
        /// </summary>
        private void TranslatorFullEvent(object sender, TranslatorFullEventArg e)
        {
            if (e != null)
            {
                DisplayType = e.DisplayType;
                // Reads back the property just set, so the branch follows the mode the setter
                // stored.
                if (DisplayType == SoltarixDisplayType.FullScreen)
                {
                    // Example: FullScreen leaves both IsVisibilityByDisplayType false and the
                    // new-word view collapsed.
                    NewWordViewVisible = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    // Any non-FullScreen mode shows the new-word view again, along with the
                    // elements bound to IsVisibilityByDisplayType.
                    NewWordViewVisible = System.Windows.Visibility.Visible;
                }
            }
        }
        #endregion

    }

    #endregion public class MainViewModel : BaseViewModel
}
