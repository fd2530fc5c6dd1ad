/*
 * Backs the main window: it exposes topmost, image-drag, mouse-down and cursor state for binding,
 * holds the main and visualizer view models resolved from IocContainer, and wires the window's
 * event commands. Close, load, left-button-up and drag-enter events are forwarded to static
 * methods on CommoMainViewModelService, while location changes go to the ITitleBarSvc resolved
 * when the event fires. InitializedAttribute fills the child view models and the title, and
 * MainCursor also pushes its value onto the main view instance.
 */
using SoltaRix.Helpers;
using SoltaRix.Models;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.Services;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.Visualizer;
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Input;

namespace SoltaRix.ViewModels
{
    public class CommonMainViewModel : BaseViewModel
    {
        #region InitializedAttribute

        /// <summary>
        /// Starts false, so the window is not kept above other windows until something sets it.
        /// </summary>
        private bool isTopmost = false;

        /// <summary>
        /// 是否置顶
        /// </summary>
        public bool IsTopmost
        {
            get
            {
                return isTopmost;
            }
            set
            {
                isTopmost = value;
                RaisePropertyChanged("IsTopmost");
            }
        }

        private bool isAllowDrap;

        /// <summary>
        /// 允许拖拉图片
        /// </summary>
        public bool IsAllowDrap
        {
            get
            {
                return isAllowDrap;
            }
            set
            {
                isAllowDrap = value;
                RaisePropertyChanged("IsAllowDrap");
            }
        }

        private bool isMouseDown = false;

        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        public bool IsMouseDown
        {
            get
            {
                return isMouseDown;
            }
            set
            {
                // Raises the notification only on a real change, so repeated writes of the same
                // state during mouse handling do not re-trigger bindings.
                if (isMouseDown != value)
                {
                    isMouseDown = value;
                    RaisePropertyChanged("IsMouseDown");
                }
            }
        }

        private Cursor mainCursor;

        /// <summary>
        /// 主窗口的光标
        /// </summary>
        public Cursor MainCursor
        {
            get
            {
                return mainCursor;
            }
            set
            {
                // A null cursor is stored and notified but not applied, so the window keeps its
                // previous cursor; a non-null one is applied only once ViewModelLocator holds a
                // main view instance.
                if (mainCursor != value)
                {
                    mainCursor = value;
                    if (mainCursor != null && ViewModelLocator.MainViewInstance != null)
                    {
                        //主窗体的光标
                        ViewModelLocator.MainViewInstance.Cursor = value;
                    }
                    RaisePropertyChanged("MainCursor");
                }
            }
        }

        private MainViewModel mainViewModel;
        /// <summary>
        /// 主VM
        /// </summary>
        public MainViewModel MainViewModel
        {
            get { return mainViewModel; }
            set
            {
                mainViewModel = value;
                RaisePropertyChanged("MainViewModel");
            }
        }

        private VisualMainViewModel visualMainViewModel;
        /// <summary>
        /// Visual相关的VM
        /// </summary>
        public VisualMainViewModel VisualMainViewModel
        {
            get { return visualMainViewModel; }
            set
            {
                visualMainViewModel = value;
                RaisePropertyChanged("VisualMainViewModel");
            }
        }

        /// <summary>
        /// Win
        /// </summary>
        public Window mainWin = null;
        /// <summary>
        /// 初始化属性
        /// </summary>
        protected override void InitializedAttribute()
        {
            // Both child view models are resolved from IocContainer by registered name, and each
            // assignment raises a change notification for views bound to them.
            VisualMainViewModel = IocContainer.Resolve<VisualMainViewModel>("VisualMainViewModel");
            MainViewModel = IocContainer.Resolve<MainViewModel>("MainViewModel");
            // Image dragging is enabled by default, and the title comes from the software model
            // held on App.
            IsAllowDrap = true;
            Title = App.SoftwareModel.Soft_Name;
        }

        #endregion InitializedAttribute

        #region InitializedCommand

        /// <summary>
        /// 关闭Window的命令
        /// </summary>
        public ICommand ClosedCommand { get; set; }

        /// <summary>
        /// 窗体加载时触发
        /// </summary>
        public ICommand LoadedCommand { get; set; }

        /// <summary>
        /// 鼠标左键抬起
        /// </summary>
        public ICommand MouseLeftButtonUpCommand { get; set; }

        /// <summary>
        /// 拖拉图片命令
        /// </summary>
        public ICommand DragEnterCommand { get; set; }

        /// <summary>
        /// 窗口位置有变化
        /// </summary>
        public ICommand LocationChangedCommand { get; set; }

        /// <summary>
        /// 初始化命令
        /// </summary>
        protected override void InitializedCommand()
        {
            // Each command receives an EventCommandParameter; these four go to static service
            // methods, so the handlers see only what the parameter carries, not this instance.
            ClosedCommand = new DelegateCommand<EventCommandParameter>(CommoMainViewModelService.Close);
            LoadedCommand = new DelegateCommand<EventCommandParameter>(CommoMainViewModelService.Loaded);
            MouseLeftButtonUpCommand = new DelegateCommand<EventCommandParameter>(CommoMainViewModelService.MouseLeftButtonUp);
            DragEnterCommand = new DelegateCommand<EventCommandParameter>(CommoMainViewModelService.DragEnter);
            // LocationChanged is the only handler that lives on this class.
            LocationChangedCommand = new DelegateCommand<EventCommandParameter>(LocationChanged);
        }

        #endregion InitializedCommand

        #region RegisterLanguageHandle

        protected override void RegisterLanguageHandle()
        {
        }

        #endregion RegisterLanguageHandle

        #region Method
        /// <summary>
        /// 构造函数
        /// </summary>
        public CommonMainViewModel()
        {

        }

        /// <summary>
        /// 窗口位置有变化
        /// </summary>
        /// <param name="parameter"></param>
        private void LocationChanged(EventCommandParameter parameter)
        {
            // Resolved on every move rather than cached, so whichever ITitleBarSvc is registered
            // at that moment receives the call.
            var mainService = IocContainer.Resolve<ITitleBarSvc>();
            mainService.LocationChanged();
        }

        #endregion Method
    }
}
