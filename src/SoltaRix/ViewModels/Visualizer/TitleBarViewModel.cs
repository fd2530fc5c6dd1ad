/*
 * Backs the visualizer title bar with bindable texts, visibilities, sizes and enable flags.
 * Commands created in InitializedCommand pass window actions (minimize, maximize, restore, drag,
 * double-click) to an ITitleBarSvc resolved from IocContainer. After each one they update the
 * max/normal button visibilities and the static IsNormalSize. Handlers subscribed through
 * EventAggregator change flags when recording, the whiteboard state, updates or max-size requests
 * arrive. Tab selection turns NVIndex into a navigation mode, sets flags on the main view model
 * and publishes the change. ExportLog zips and emails the temp logs, and CloseWindow runs cleanup
 * in the background before killing the process.
 */
using SoltaRix.Enums.VP;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Models.Visualizer;
using SoltaRix.Services.VisualizerNavigation;
using SoltaRix.ViewModels.Services.Visualizer;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.Views.Visualizer;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Ionic.Zip;
using System.Diagnostics;
using SoltaRix.Helpers;
using MToolkit.Log;
using MToolkit.Controls.EmailManager;
using System.IO;
using System.Threading.Tasks;
using Button = System.Windows.Controls.Button;
using TextBox = System.Windows.Controls.TextBox;
using MessageBox = System.Windows.MessageBox;

namespace SoltaRix.ViewModels.Visualizer
{
    /// <summary>
    /// InitializedAttribute, InitializedCommand and RegisterLanguageHandle override BaseViewModel
    /// hooks and set up images, commands, subscriptions and localized texts.
    /// </summary>
    public class TitleBarViewModel : BaseViewModel, ISizeOptionModel
    {
        /// <summary>
        /// Only assigned when the software model names a sub-logo icon; otherwise it stays null and
        /// SubLogoVisible stays false.
        /// </summary>
        private ImageSource subLogoImage;
        public ImageSource SubLogoImage
        {
            get { return subLogoImage; }
            set
            {
                subLogoImage = value;
                RaisePropertyChanged("SubLogoImage");
            }
        }
        bool subLogoVisible = false;
        /// <summary>
        /// 子Logo是否显示
        /// </summary>
        public bool SubLogoVisible
        {
            get { return subLogoVisible; }
            set
            {
                subLogoVisible = value;
                RaisePropertyChanged("SubLogoVisible");
            }
        }
        /// <summary>
        /// 窗口是否为还原大小(与 CustomResizeWindow.IsMaximized 同一状态，全屏时据此决定是否先最大化)
        /// </summary>
        internal static bool IsNormalSize
        {
            // Static, so every instance shares it; it is stored inverted in
            // CustomResizeWindow.IsMaximized, so setting IsNormalSize = true clears IsMaximized
            // and the reverse.
            get { return !SoltaRix.Controls.CustomControls.CustomResizeWindow.IsMaximized; }
            set { SoltaRix.Controls.CustomControls.CustomResizeWindow.IsMaximized = !value; }
        }
        private string visualizerText;
        public string VisualizerText
        {
            get
            { return visualizerText; }
            set
            {
                visualizerText = value;
                this.RaisePropertyChanged("VisualizerText");
            }
        }
        private string splitScreenText;
        public string SplitScreenText
        {
            get
            { return splitScreenText; }
            set
            {
                splitScreenText = value;
                this.RaisePropertyChanged("SplitScreenText");
            }
        }
        private string whiteBorderText;
        public string WhiteBorderText
        {
            get
            { return whiteBorderText; }
            set
            {
                whiteBorderText = value;
                this.RaisePropertyChanged("WhiteBorderText");
            }
        }
        private string visualCamText;
        public string VisualCamText
        {
            get
            { return visualCamText; }
            set
            {
                visualCamText = value;
                this.RaisePropertyChanged("VisualCamText");
            }
        }

        /// <summary>
        /// Initial values match the maximized layout: the restore ("normal") button is shown and
        /// the maximize button hidden, the same pair MaxSize sets.
        /// </summary>
        private Visibility maxSizeButtonVisibility = Visibility.Collapsed;
        public Visibility MaxSizeButtonVisibility
        {
            get { return maxSizeButtonVisibility; }
            set
            {
                maxSizeButtonVisibility = value;
                RaisePropertyChanged("MaxSizeButtonVisibility");
            }
        }

        private Visibility normalSizeButtonVisibility = Visibility.Visible;
        public Visibility NormalSizeButtonVisibility
        {
            get { return normalSizeButtonVisibility; }
            set
            {
                normalSizeButtonVisibility = value;
                RaisePropertyChanged("NormalSizeButtonVisibility");
            }
        }

        /// <summary>
        /// SelectedChanged reads 0 as Visualizer, 1 as SplitScreen and 2 as Whiteboard; other
        /// values publish a change with no NavigationEnum set. FullScreen also checks for 1, and
        /// SelectedChanged resets it to 0 when the event data is unusable.
        /// </summary>
        private int nVIndex = 0;
        public int NVIndex
        {
            get { return nVIndex; }
            set
            {
                nVIndex = value;
                RaisePropertyChanged("NVIndex");
            }
        }
        /// <summary>
        /// Collapsed by MouseLeave and made visible again by MouseEnter.
        /// </summary>
        private Visibility mainGirdVisible = Visibility.Visible;
        public Visibility MainGirdVisible
        {
            get { return mainGirdVisible; }
            set
            {
                mainGirdVisible = value;
                RaisePropertyChanged("MainGirdVisible");
            }
        }
        private Visibility fullScreenVisible = Visibility.Visible;
        public Visibility FullScreenVisible
        {
            get
            {
                return fullScreenVisible;
            }
            set
            {
                fullScreenVisible = value;
                RaisePropertyChanged("FullScreenVisible");
            }
        }
        /// <summary>
        /// Made visible when a recording begins and collapsed when it ends, see
        /// VideoRecordStatusChangedEvent.
        /// </summary>
        private Visibility disableGridVisible = Visibility.Collapsed;

        public Visibility DisableGridVisible
        {
            get
            {
                return disableGridVisible;
            }
            set
            {
                disableGridVisible = value;
                RaisePropertyChanged("DisableGridVisible");
            }
        }

        /// <summary>
        /// Defaults until InitCtrSize copies the sizes from CtrSizeSvc.
        /// </summary>
        private double barHeight = 32;
        public double BarHeight
        {
            get { return barHeight; }
            set
            {
                barHeight = value;
                RaisePropertyChanged("BarHeight");
            }
        }

        private double titleFontSize = 18;
        public double TitleFontSize
        {
            get { return titleFontSize; }
            set
            {
                titleFontSize = value;
                RaisePropertyChanged("TitleFontSize");
            }
        }

        /// <summary>
        /// Black until InitializedAttribute finds the WinBarBackBrush resource.
        /// </summary>
        private SolidColorBrush tileBackGround = Brushes.Black;
        public SolidColorBrush TitleBackGround
        {
            get { return tileBackGround; }
            set
            {
                tileBackGround = value;
                RaisePropertyChanged("TitleBackGround");
            }
        }
        /// <summary>
        /// All commands except ExportLogCommand take an EventCommandParameter whose Parameter is
        /// expected to be the Window being acted on.
        /// </summary>
        public ICommand CloseCommand { get; set; }
        public ICommand SelectedChangedCommand { get; set; }
        public ICommand MinSizeCommand { get; set; }
        public ICommand FullScreenCommand { get; set; }
        public ICommand SettingCommand { get; set; }
        public ICommand MaxSizeCommand { get; set; }
        public ICommand NormalCommand { get; set; }
        public ICommand MouseEnterCommand { get; set; }
        public ICommand MouseLeaveCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand MouseLeftButtonUpCommand { get; set; }
        public ICommand MouseDoubleClickCommand { get; set; }
        public ICommand ExportLogCommand { get; set; }

        /// <summary>
        /// SelectedChanged sets all three flags back to false on every tab change; MouseDoubleClick
        /// skips resizing only when both MaxSizeDisabled and MinSizeDisabled are true.
        /// </summary>
        private bool minSizeDisabled = false;
        public bool MinSizeDisabled
        {
            get { return minSizeDisabled; }
            set
            {
                minSizeDisabled = value;
                RaisePropertyChanged("MinSizeDisabled");
            }
        }

        private bool maxSizeDisabled = false;
        public bool MaxSizeDisabled
        {
            get { return maxSizeDisabled; }
            set
            {
                maxSizeDisabled = value;
                RaisePropertyChanged("MaxSizeDisabled");
            }
        }

        private bool normalSizeDisabled = false;
        public bool NormalSizeDisabled
        {
            get { return normalSizeDisabled; }
            set
            {
                normalSizeDisabled = value;
                RaisePropertyChanged("NormalSizeDisabled");
            }
        }

        private bool isEnableMove = true;
        public bool IsEnableMove
        {
            get { return isEnableMove; }
            set
            {
                isEnableMove = value;
                RaisePropertyChanged("IsEnableMove");
            }
        }

        /// <summary>
        /// Turned off when the whiteboard panel goes mini or fullscreen and back on when it reports
        /// InitFinish.
        /// </summary>
        private bool enableZoomBtn = true;
        public bool EnableZoomBtn
        {
            get { return enableZoomBtn; }
            set
            {
                enableZoomBtn = value;
                RaisePropertyChanged("EnableZoomBtn");
            }
        }

        string settingText;
        public string SettingText
        {
            get
            { return settingText; }
            set
            {
                settingText = value;
                this.RaisePropertyChanged("SettingText");
            }
        }

        string exportLogText;
        public string ExportLogText
        {
            get { return exportLogText; }
            set
            {
                exportLogText = value;
                RaisePropertyChanged("ExportLogText");
            }
        }

        protected override void InitializedAttribute()
        {
            // The "as" cast gives null both when the resource is missing and when it is not a
            // SolidColorBrush, and either case falls back to black.
            var rs = Application.Current.Resources["WinBarBackBrush"] as SolidColorBrush;
            if (rs == null)
            {
                this.TitleBackGround = Brushes.Black;
            }
            else
            {
                this.TitleBackGround = rs;

            }
            if (!string.IsNullOrEmpty(App.SoftwareModel.SubLogoIcon))
            {
                this.SubLogoVisible = true;
                this.SubLogoImage = new BitmapImage(new Uri(string.Format("pack://application:,,,{0}", App.SoftwareModel.SubLogoIcon),
                        UriKind.RelativeOrAbsolute));
            }
            else
            {
                this.SubLogoVisible = false;
            }
        }
        protected override void InitializedCommand()
        {
            CloseCommand = new DelegateCommand<EventCommandParameter>(CloseWindow);
            MinSizeCommand = new DelegateCommand<EventCommandParameter>(MinWin);
            FullScreenCommand = new DelegateCommand<EventCommandParameter>(FullScreen);
            SelectedChangedCommand = new DelegateCommand<EventCommandParameter>(SelectedChanged);
            SettingCommand = new DelegateCommand<EventCommandParameter>(Setting);
            MaxSizeCommand = new DelegateCommand<EventCommandParameter>(MaxSize);
            NormalCommand = new DelegateCommand<EventCommandParameter>(Normal);
            MouseEnterCommand = new DelegateCommand<EventCommandParameter>(MouseEnter);
            MouseLeaveCommand = new DelegateCommand<EventCommandParameter>(MouseLeave);
            MouseLeftButtonDownCommand = new DelegateCommand<EventCommandParameter>(MouseLeftButtonDown);
            MouseLeftButtonUpCommand = new DelegateCommand<EventCommandParameter>(MouseLeftButtonUp);
            MouseDoubleClickCommand = new DelegateCommand<EventCommandParameter>(MouseDoubleClick);
            ExportLogCommand = new DelegateCommand<object>(ExportLog);

            // These subscriptions tie the view model to recording, whiteboard, device-switch,
            // update and max-size events published elsewhere.
            EventAggregator<VideoRecordStatusChangedEventArg>.Instance.Event += VideoRecordStatusChangedEvent;
            EventAggregator<WBPanelStateChangedEventArg>.Instance.Event += WBPanelState_Event;
            EventAggregator<SwitchDeviceEventArgs>.Instance.Event += SwtichDevice_Event;
            EventAggregator<SoltaRix.EventHandlers.HeaderBar.AutoUpdateEventArg>.Instance.Event += AutoUpdate_Event;
            EventAggregator<SoltaRix.EventHandlers.MaxSizeChangedArg>.Instance.Event += MaxSizeChanged_Event;
        }

        /// <summary>
        /// 导航栏全屏时最大化主窗口
        /// </summary>
        private void MaxSizeChanged_Event(object sender, SoltaRix.EventHandlers.MaxSizeChangedArg e)
        {
            // The main window comes from CommonMainViewModel; if it is not yet set the request is
            // ignored, otherwise it goes through the public MaxSize overload like a button press.
            var mainWin = ViewModelLocator.GetInstance().CommonMainViewModel.mainWin;
            if (mainWin != null)
            {
                MaxSize(mainWin);
            }
        }

        protected override void RegisterLanguageHandle()
        {
            this.VisualizerText = LanguageHelper.CurrentPackage["Key_VisulizerText"];
            this.WhiteBorderText = LanguageHelper.CurrentPackage["Key_WhiteBorderText"];
            this.SplitScreenText = LanguageHelper.CurrentPackage["Key_SplitScreenText"];
            this.SettingText = LanguageHelper.CurrentPackage["Key_HeaderBar_Setting"];
            this.ExportLogText = LanguageHelper.CurrentPackage["Key_HeaderBar_ExportLogText"];
            // The test is case-insensitive and matches the text anywhere in Soft_Name; in that
            // case a localized caption is used, and in every other case the software name itself
            // becomes the caption.
            if (App.SoftwareModel.Soft_Name.ToLower().Contains("deli"))
            {
                this.VisualCamText = LanguageHelper.CurrentPackage["Key_DeliVisualCamText"];
            }
            else
            {
                this.VisualCamText = App.SoftwareModel.Soft_Name;
            }
        }

        public void ExportLog(object obj)
        {
            // The work is queued on the UI dispatcher, so the folder dialog runs on the UI thread
            // while ExportLog itself returns at once. Any exception inside is only logged.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // Only the first configured email name is used; an empty key means the zip is
                    // written but not sent.
                    var emailCollect = EmailHelper.GetEmailNameCollection();
                    var emailKey = "";
                    if (emailCollect != null && emailCollect.Count > 0)
                        emailKey = emailCollect.FirstOrDefault();

                    // Source folder is %TEMP%\Log\<process name>, where every ".exe" is removed
                    // from the AppDomain friendly name, so "App.exe" gives "...\Log\App".
                    var logPath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Log",
                        AppDomain.CurrentDomain.FriendlyName.Replace(".exe", ""));
                    var diskPath = "";
                    System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                    dialog.SelectedPath = "C:";
                    dialog.ShowNewFolderButton = true;
                    // Cancelling the dialog returns before any folder or zip is created.
                    System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        diskPath = dialog.SelectedPath;
                    }
                    else
                    {
                        return;
                    }
                    // A new staging folder is used: "<chosen>\Log", or "<chosen>\Log_" plus a
                    // 32-hex-digit GUID when that already exists, so an existing Log folder is
                    // neither merged nor deleted later.
                    var createPath = diskPath + "\\Log";
                    if (Directory.Exists(createPath))
                        createPath = diskPath + "\\Log_" + Guid.NewGuid().ToString("N");
                    if (!Directory.Exists(createPath))
                    {
                        Directory.CreateDirectory(createPath);
                    }
                    // The system event log is written into the staging folder before the
                    // application log files are copied next to it.
                    ApplicationHelper.CreateSystemEventLog(createPath);
                    // Only top-level files are copied; if the source folder does not exist
                    // GetFiles throws and the export ends in the catch.
                    var files = Directory.GetFiles(logPath);
                    foreach (var file in files)
                    {
                        File.Copy(file, Path.Combine(createPath, Path.GetFileName(file)));
                    }
                    // The archive name is fixed, so an earlier LogZip.zip in the chosen folder is
                    // deleted first and replaced.
                    string zipFileName = diskPath + "\\LogZip.zip";
                    if (File.Exists(zipFileName))
                    {
                        File.Delete(zipFileName);
                    }
                    // Ionic.Zip adds the staging folder's contents and saves the archive; the
                    // using block disposes the ZipFile once saved.
                    using (ZipFile zip = new ZipFile())
                    {
                        zip.AddDirectory(createPath);
                        zip.Save(zipFileName);
                    }

                    // The staging copy is removed recursively once zipped; only LogZip.zip stays
                    // in the chosen folder.
                    if (Directory.Exists(createPath))
                    {
                        Directory.Delete(createPath, true);
                    }

                    // Sending runs on the thread pool so the UI thread does not wait for the mail
                    // transfer; nothing is sent when no email name was found.
                    Task.Factory.StartNew(() =>
                    {
                        if (!string.IsNullOrEmpty(emailKey))
                        {
                            EmailHelper.Send(emailKey, new List<string>() { zipFileName });
                        }
                    });
                }
                catch (Exception ex)
                {
                    LogHelper.LogError(ex);
                }
            }), new object[0]);
        }


        /// <summary>
        /// 白板面板状态变化
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void WBPanelState_Event(object arg1, WBPanelStateChangedEventArg arg2)
        {
            // MiniSize and FullscreenSize disable the zoom button, InitFinish enables it, and any
            // other state leaves it unchanged.
            switch (arg2.State)
            {
                case SoltaRix.Enums.VP.WhiteBorderStateEnum.MiniSize:
                case SoltaRix.Enums.VP.WhiteBorderStateEnum.FullscreenSize:
                    this.EnableZoomBtn = false;
                    break;
                case SoltaRix.Enums.VP.WhiteBorderStateEnum.InitFinish:
                    this.EnableZoomBtn = true;
                    break;
            }
        }

        /// <summary>
        /// 初始化高度
        /// </summary>
        public void InitCtrSize()
        {
            // Copies the current title bar height and font size from CtrSizeSvc; call again after
            // those values change.
            this.BarHeight = CtrSizeSvc.TitleBarHeight;
            this.TitleFontSize = CtrSizeSvc.TitleFontSize;
        }


        private void VideoRecordStatusChangedEvent(object sender, VideoRecordStatusChangedEventArg e)
        {
            // IsBegin true shows the overlay grid for the whole recording; the matching end event
            // hides it.
            if (e.IsBegin)
            {
                this.DisableGridVisible = Visibility.Visible;
            }
            else
            {
                this.DisableGridVisible = Visibility.Collapsed;
            }
        }


        private void MouseDoubleClick(EventCommandParameter parameter)
        {
            // The toggle goes by Application.Current.MainWindow's state but resizes the window
            // passed in Parameter; a minimized main window matches neither branch. Unlike the
            // button commands it does not call SetStopMotionWinSize.
            if (!this.MaxSizeDisabled || !this.MinSizeDisabled)
            {
                Window win = parameter.Parameter as Window;
                var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
                if (Application.Current.MainWindow.WindowState == WindowState.Normal)
                {
                    titleBarSvc.MaxSize(win);
                    this.NormalSizeButtonVisibility = Visibility.Visible;
                    this.MaxSizeButtonVisibility = Visibility.Collapsed;
                    IsNormalSize = false;
                }
                else if(Application.Current.MainWindow.WindowState == WindowState.Maximized)
                {
                    titleBarSvc.Normal(win);
                  
                    this.NormalSizeButtonVisibility = Visibility.Collapsed;
                    this.MaxSizeButtonVisibility = Visibility.Visible;
                    IsNormalSize = true;
                }
            }
        }

        private void MouseLeftButtonUp(EventCommandParameter parameter)
        {
            // Ends the drag started by MouseLeftButtonDown; unlike the down handler it passes no
            // window.
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.MouseLeftButtonUp();
        }

        private void MouseLeftButtonDown(EventCommandParameter parameter)
        {
            // Hands the window to the title bar service so it can start a drag or resize from the
            // bar.
            Window win = parameter.Parameter as Window;
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.MouseLeftButtonDown(win);
        }

        private void MouseLeave(EventCommandParameter parameter)
        {
            MainGirdVisible = Visibility.Collapsed;
        }
        private void MouseEnter(EventCommandParameter parameter)
        {
            MainGirdVisible = Visibility.Visible;
        }

        /// <summary>
        /// Restores the window through the service, then shows the maximize button, hides the
        /// restore button and marks the size as normal before the stop-motion window is resized.
        /// </summary>
        private void Normal(EventCommandParameter parameter)
        {
            Window win = parameter.Parameter as Window;
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.Normal(win);
            this.NormalSizeButtonVisibility = Visibility.Collapsed;
            this.MaxSizeButtonVisibility = Visibility.Visible;
            IsNormalSize = true;
            this.SetStopMotionWinSize();
        }


        /// <summary>
        /// Lets non-command callers such as MaxSizeChanged_Event reuse the command path; the window
        /// is both Sender and Parameter and EventArgs is null.
        /// </summary>
        public void MaxSize(Window win)
        {
            MaxSize(new EventCommandParameter() { Sender = win, EventArgs = null, Parameter = win });
        }

        /// <summary>
        /// Mirror of Normal: maximizes through the service, shows the restore button, clears
        /// IsNormalSize and then resizes the stop-motion window.
        /// </summary>
        private void MaxSize(EventCommandParameter parameter)
        {
            Window win = parameter.Parameter as Window;
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.MaxSize(win);
            this.NormalSizeButtonVisibility = Visibility.Visible;
            this.MaxSizeButtonVisibility = Visibility.Collapsed;
            IsNormalSize = false;
            this.SetStopMotionWinSize();
        }
        private void SetOpmation()
        {
            // Works on the first visualizer model and its first sub item; if either is absent
            // nothing is applied.
            var vm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel;
            var model = vm.VisualizerModels.FirstOrDefault();
            if (model != null && model.SubItems.FirstOrDefault() != null)
            {
                vm.SetOpmation(model.SubItems.FirstOrDefault());
            }
        }

        private void SetStopMotionWinSize()
        {
            // The call runs on a thread-pool thread after a 50 ms pause, so the caller returns
            // without waiting for it; the argument passed is 1.
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(50);
                var vm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.VisualizerViewModel;
                vm.SetStopMotionWinSize(1);
            });
        }
        private void Setting(EventCommandParameter parameter)
        {
            // SetViewModel is created once and reused, so settings state stays between openings;
            // Loaded is called on each opening before the modal ShowDialog blocks until the dialog
            // closes.
            VisualizerSetting setting = new VisualizerSetting();
            var commonMainViewModel = ViewModelLocator.GetInstance().CommonMainViewModel;
            if (commonMainViewModel == null) return;
            if (commonMainViewModel.VisualMainViewModel.SetViewModel == null)
            {
                commonMainViewModel.VisualMainViewModel.SetViewModel = new VisualizerSetViewModel();
            }
            setting.DataContext = commonMainViewModel.VisualMainViewModel.SetViewModel;
            commonMainViewModel.VisualMainViewModel.SetViewModel.Loaded(new object());
            setting.ShowDialog();
        }

        private void FullScreen(EventCommandParameter parameter)
        {
            // Enters full screen by showing the visualizer's quit button and hiding the header; in
            // split screen (NVIndex 1) the quit button margin is left unchanged, otherwise it gets
            // a 35-pixel top offset.
            var vm = ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel;
            vm.VisualizerViewModel.QuitBtnVisible = Visibility.Visible;
            if (this.NVIndex != 1)
            {
                vm.VisualizerViewModel.QuitBtnMargin = new Thickness(0, 35, 0, 0);
            }
            vm.HeaderVisible = Visibility.Collapsed;
        }

        private void MinWin(EventCommandParameter parameter)
        {
            // Minimizes through the title bar service; no button visibility changes are needed.
            Window win = parameter.Parameter as Window;
            var titleBarSvc = IocContainer.Resolve<ITitleBarSvc>();
            titleBarSvc.MinWin(win);
        }

        private void CloseWindow(EventCommandParameter parameter)
        {
            Window win = parameter.Parameter as Window;
            CloseWindow(win);
        }

        /// <summary>
        /// Shutdown order: flag SoftClosing and stop hand detection and device-list polling on the
        /// calling thread, then run cleanup on a background task, then in a continuation release
        /// the SDK and kill the process. Because the process is killed rather than closed, code
        /// that runs on a normal window close does not run here.
        /// </summary>
        public static void CloseWindow(Window win)
        {
            var commonMainVm = ViewModelLocator.GetInstance().CommonMainViewModel;
            var mainVm = commonMainVm.MainViewModel;
            var videoManageVm = ViewModelLocator.GetInstance().VideoManagerViewModel;
            SoltaRix.ViewModels.Services.CommoMainViewModelService.SoftClosing = true;
            //停止检测手部位置线程
            SoltaRix.Services.VisualizerNavigation.HandDetectSvc.Instance.Quit();
            SoltaRix.Services.SwitchDeviceListModelSvc.Instance.Stop();
            // This try only covers scheduling the tasks; errors inside the first task are caught
            // and logged there.
            try
                {                    
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            LogHelper.LogInfo("Start clear task for quit...");
                            // Last settings are written before LastSettingHelper unloads them,
                            // then temporary drawing images are deleted.
                            commonMainVm.VisualMainViewModel.WriteLastsetting();
                            LastSettingHelper.UnloadLastSetting();                            
                            //清除画视的临时图片
                            SoltaRix.ViewModels.Services.NavigationBar.VisualizerNavigationViewModelService.DeleteTempFile();
                            // Lights are switched off only for the first device in the list and
                            // only when it reports a book device.
                            var d = ViewModels.VideoManager.DeviceListOps.Instance.DeviceList.FirstOrDefault();
                            if (d != null && d.IsHaveBookDevice)
                            {//关闭所有灯光                               
                               videoManageVm.CloseAllLight(d.CurrentDevice.Key);
                            }
                        }
                        catch (Exception ee)
                        {
                            LogHelper.LogError(ee);
                        }
                    }).ContinueWith((r) =>
                    {
                        App.IsClosing = true;

                        // SDK uninit and DLL detach are skipped while SDK initialisation is in
                        // progress or a device switch is under way; the process is then killed
                        // without them.
                        if (!App.IsOnInitSDK)
                        {                            
                            var vm = videoManageVm as SoltaRix.ViewModels.VideoManager.VideoManagerViewModel;
                        if (vm != null)
                            {
                                LogHelper.LogInfo("UnInit...");
                                if (!SoltaRix.Services.SwitchDeviceListModelSvc.Instance.IsSwitching)
                                {
                                    vm.UnInit();
                                    vm.DoDllProcessDetach();
                                }
                            }
                        }
                        // IsClosing is cleared just before Kill ends the process.
                        App.IsClosing = false;
                        using (var process = Process.GetCurrentProcess())
                        {
                            process.Kill();
                        }
                    });                 
                }
                catch (Exception e)
                {
                    LogHelper.LogError(e);
                    App.IsClosing = false;
                }
        }

        /// <summary>
        /// 检查到新版本:提示新版本号与升级说明
        /// </summary>
        private void AutoUpdate_Event(object sender, SoltaRix.EventHandlers.HeaderBar.AutoUpdateEventArg e)
        {
            // Shows a window that closes by itself, with the new version, the software name and
            // the update description.
            ShowDialogHelper.ShowAutoCloseWindow(e.updateInfo.NewVersion, App.SoftwareModel.Soft_Name, e.UpdateDesc);
        }

        private void SwtichDevice_Event(object obj, SwitchDeviceEventArgs args)
        {

        }

        private void SelectedChanged(EventCommandParameter parameter)
        {
            // The window's DataContext must be the CommonMainViewModel, since the mode flags below
            // are set on its VisualMainViewModel.
            Window win = parameter.Parameter as Window;
            var vm = win.DataContext as CommonMainViewModel;
            var args = parameter.EventArgs as SelectionChangedEventArgs;
            // Needs selection-change arguments with both item lists and a current visual model;
            // any other case resets NVIndex to 0, which selects the Visualizer mode.
            if (args != null && args.RemovedItems != null && args.AddedItems != null
                && ViewModelLocator.GetInstance().VisualizerViewModel.CurVisualModel != null)
            {
                if (args.AddedItems.Count > 0)
                {
                    var preItem = args.RemovedItems.Count > 0 ? args.RemovedItems[0] as TabItem : null;
                    var curItem = args.AddedItems[0] as TabItem;

                    var changeArg = new VPNavigationSelectedChangedArg();

                    // Each tab change enables the min, max and normal buttons again.
                    MinSizeDisabled = false;
                    MaxSizeDisabled = false;
                    NormalSizeDisabled = false;

                    // The previous tab's Tag gives PreNavigationEum; a missing or unknown tag
                    // leaves it at its default.
                    var tag = preItem?.Tag?.ToString();
                    if (!string.IsNullOrEmpty(tag))
                    {
                        if (tag == "Visualizer")
                        {
                            changeArg.PreNavigationEum = VPNavigationEnum.Visualizer;
                        }
                        else if (tag == "SplitScreen")
                        {
                            changeArg.PreNavigationEum = VPNavigationEnum.SplitScreen;
                        }
                        else if (tag == "WhiteBorder")
                        {
                            changeArg.PreNavigationEum = VPNavigationEnum.Whiteboard;
                        }
                    }
                    // The new mode comes from NVIndex, not from the added TabItem. Index 0 turns
                    // off whiteboard and compare, 1 turns on compare, 2 turns on whiteboard and
                    // shows its panel.
                    if (NVIndex == 0)
                    {
                        changeArg.NavigationEnum = VPNavigationEnum.Visualizer;
                        vm.VisualMainViewModel.NavigationViewModel.IsWhiteBorder = false;
                        vm.VisualMainViewModel.NavigationViewModel.IsCompareModel = false;
                        vm.VisualMainViewModel.WhiteBorderPanelVisible = System.Windows.Visibility.Collapsed;
                    }
                    else if (NVIndex == 1)
                    {
                        changeArg.NavigationEnum = VPNavigationEnum.SplitScreen;
                        vm.VisualMainViewModel.NavigationViewModel.IsWhiteBorder = false;
                        vm.VisualMainViewModel.NavigationViewModel.IsCompareModel = true;
                        vm.VisualMainViewModel.WhiteBorderPanelVisible = System.Windows.Visibility.Collapsed;
                    }
                    else if (NVIndex == 2)
                    {
                        changeArg.NavigationEnum = VPNavigationEnum.Whiteboard;
                        vm.VisualMainViewModel.NavigationViewModel.IsWhiteBorder = true;
                        vm.VisualMainViewModel.NavigationViewModel.IsCompareModel = false;
                        vm.VisualMainViewModel.WhiteBorderPanelVisible = Visibility.Visible;
                    }
                    // Published with this view model as sender, so navigation subscribers receive
                    // both the previous and the new mode in one argument.
                    EventAggregator<VPNavigationSelectedChangedArg>.Instance.Publish(this, changeArg);
                }
            }
            else
            {
                NVIndex = 0;
            }
        }
    }
}
