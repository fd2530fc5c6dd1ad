/*
 * Drives the visualizer camera's connection picker: the user chooses USB, AP-mode WIFI or STA-mode
 * WIFI, and bound Visibility properties switch the view between a selection panel and a searching
 * panel. USB closes the picker and publishes a FindWIFIDeviceEventArgs through EventAggregator.
 * Each WIFI choice records its mode in App.WifiMode, then FindDevice runs discovery on a
 * background task; on failure a mode-specific auto-closing message appears and the selection panel
 * returns. On success Discovered stores the non-USB devices in App.WifiDevInfos, checks that one
 * matches the chosen mode, closes the picker and opens a FindedDeviceView listing them.
 */
using SoltaRix.Enums;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.Helpers;
using SoltaRix.Models;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels;
using SoltaRix.VisualizerTool.Enums;
using SoltaRix.VisualizerTool.Views;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SoltaRix.VisualizerTool.ViewModels
{
    /// <summary>
    /// 选择连接方式的VM
    /// </summary>
    public partial class SelectTypeViewModel : BaseViewModel
    {
        #region InitializedAttribute

        /// <summary>
        /// Win
        /// </summary>
        private Window window { get; set; }

        /// <summary>
        /// Initial values show the selection panel and hide the searching panel; FindDevice and its
        /// failure paths toggle SelectVisible and LookingVisible as a pair.
        /// </summary>
        private Visibility lookingVisible = Visibility.Collapsed;
        /// <summary>
        /// 正在找设备的状态显示
        /// </summary>
        public Visibility LookingVisible
        {
            get { return lookingVisible; }
            set
            {
                lookingVisible = value;
                RaisePropertyChanged("LookingVisible");
            }
        }

        private Visibility selectVisible = Visibility.Visible;
        /// <summary>
        /// 选择连接方式的状态显示
        /// </summary>
        public Visibility SelectVisible
        {
            get { return selectVisible; }
            set
            {
                selectVisible = value;
                RaisePropertyChanged("SelectVisible");
            }
        }

        private Visibility successedVisible = Visibility.Collapsed;
        /// <summary>
        /// 发现了设备的状态显示
        /// </summary>
        public Visibility SuccessedVisible
        {
            get { return successedVisible; }
            set
            {
                successedVisible = value;
                RaisePropertyChanged("SuccessedVisible");
            }
        }

        private Visibility successedTipVisible = Visibility.Visible;
        /// <summary>
        /// 正在找
        /// </summary>
        public Visibility SuccessedTipVisible
        {
            get { return successedTipVisible; }
            set
            {
                successedTipVisible = value;
                RaisePropertyChanged("SuccessedTipVisible");
            }
        }

        private Visibility switchVisible = Visibility.Collapsed;
        /// <summary>
        /// 切换连接方式的状态显示
        /// </summary>
        public Visibility SwitchVisible
        {
            get { return switchVisible; }
            set
            {
                switchVisible = value;
                RaisePropertyChanged("SwitchVisible");
            }
        }

        private string lookingDeviceTip;
        /// <summary>
        /// 正在查找设备中的提示
        /// </summary>
        public string LookingDeviceTip
        {
            get { return lookingDeviceTip; }
            set
            {
                lookingDeviceTip = value;
                RaisePropertyChanged("LookingDeviceTip");
            }
        }

        private string staModeText;
        /// <summary>
        /// STA模式
        /// </summary>
        public string STAModeText
        {
            get { return staModeText; }
            set
            {
                staModeText = value;
                RaisePropertyChanged("STAModeText");
            }
        }

        private string apModeText;
        /// <summary>
        /// AP模式
        /// </summary>
        public string APModeText
        {
            get { return apModeText; }
            set
            {
                apModeText = value;
                RaisePropertyChanged("APModeText");
            }
        }

        private string usbModeText;
        /// <summary>
        /// USB模式
        /// </summary>
        public string USBModeText
        {
            get { return usbModeText; }
            set
            {
                usbModeText = value;
                RaisePropertyChanged("USBModeText");
            }
        }

        private string selectConnectionText;
        /// <summary>
        /// 选择连接方式标题
        /// </summary>
        public string SelectConnectionText
        {
            get { return selectConnectionText; }
            set
            {
                selectConnectionText = value;
                RaisePropertyChanged("SelectConnectionText");
            }
        }

        protected override void InitializedAttribute()
        {
        }

        #endregion InitializedAttribute

        #region InitializedCommand

        /// <summary>
        /// 关闭窗体
        /// </summary>
        public ICommand WinCloseCommand { get; set; }

        /// <summary>
        /// USB按钮被Checked
        /// </summary>
        public ICommand USBCheckedCommand { get; set; }

        /// <summary>
        /// WIFI按钮被Checked
        /// </summary>
        public ICommand WIFICheckedCommand { get; set; }

        /// <summary>
        /// 窗体按下
        /// </summary>
        public ICommand MouseDownCommand { get; set; }

        /// <summary>
        /// 切换到STA模式
        /// </summary>
        public ICommand SwitchSTACommand { get; set; }

        /// <summary>
        /// 取消切换
        /// </summary>
        public ICommand CancelSwitchCommand { get; set; }

        /// <summary>
        /// STA Checked
        /// </summary>
        public ICommand STADCheckedCommand { get; set; }

        protected override void InitializedCommand()
        {
            WinCloseCommand = new DelegateCommand<EventCommandParameter>(WinClose);
            USBCheckedCommand = new DelegateCommand<EventCommandParameter>(USBChecked);
            WIFICheckedCommand = new DelegateCommand<EventCommandParameter>(WIFIChecked);
            MouseDownCommand = new DelegateCommand<EventCommandParameter>(MouseDown);
            STADCheckedCommand = new DelegateCommand<EventCommandParameter>(STADChecked);
        }

        #endregion InitializedCommand

        #region RegisterLanguageHandle

        /// <summary>
        /// 注册自定义语言改变事件
        /// </summary>
        protected override void RegisterLanguageHandle()
        {
            // Each text is looked up by key in LanguageHelper.CurrentPackage; FindDevice later
            // overwrites SelectConnectionText with the searching text, and its failure paths do
            // not set it back.
            LookingDeviceTip = LanguageHelper.CurrentPackage["VisualCam_LookingDeviceTip"];
            USBModeText = LanguageHelper.CurrentPackage["VisualCam_USBModeText"];
            APModeText = LanguageHelper.CurrentPackage["VisualCam_APModeText"];
            STAModeText = LanguageHelper.CurrentPackage["VisualCam_STAModeText"];
            SelectConnectionText = LanguageHelper.CurrentPackage["VisualCam_SelectConnection"];
        }

        #endregion RegisterLanguageHandle

        #region Method

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="win"></param>
        public SelectTypeViewModel(Window win)
        {
            // The window is kept so Discovered can close the picker after a successful search; it
            // is also stored in mWin before InitParameter runs.
            window = win;
            mWin = win;
            InitParameter();
        }

        /// <summary>
        /// STA模式被选中时触发
        /// </summary>
        /// <param name="parameter"></param>
        private void STADChecked(EventCommandParameter parameter)
        {
            // The mode must be set before FindDevice starts, because Discovered reads App.WifiMode
            // to decide which devices count as a match.
            App.WifiMode = WifiMode.STA;

            // This failure callback runs on the UI thread, from inside FindDevice, when discovery
            // returns false.
            FindDevice(() =>
            {
                FindDeciceFail(LanguageHelper.CurrentPackage["Key_FindDeviceFailTip"]);
            });
        }

        /// <summary>
        /// 发现了设备
        /// </summary>
        private void Discovered()
        {
            // Runs on the discovery task's thread: the list is built and stored in
            // App.WifiDevInfos there, and only the UI work below is marshalled to the dispatcher.
            var netDevInfos = new List<NetDevInfo>();
            ObservableCollection<DeviceModel> deviceList = ViewModelLocator.GetInstance().VideoManagerViewModel.GetDeviceList();
            foreach (DeviceModel deviceItem in deviceList)
            {
                // USB cameras are skipped, so only network devices reach App.WifiDevInfos and the
                // found-device window.
                if (deviceItem.CameraMode == CameraModeEnum.USB)
                {
                    continue;
                }
                // DevName removes every occurrence of the IP text from DeviceName, so a name
                // ending in its IP keeps only the prefix, including any trailing space; WlanMode
                // keeps the enum name as text for the mode check below.
                netDevInfos.Add(new NetDevInfo()
                {
                    DeviceIndex = deviceItem.Key,
                    DevName = deviceItem.DeviceName.Replace(deviceItem.IP, ""),
                    Vid = deviceItem.VID,
                    Pid = deviceItem.PID,
                    Ip = deviceItem.IP,
                    WlanMode = deviceItem.WlanType.ToString(),
                    MacAddress = deviceItem.MacAddess,
                    UserName = deviceItem.UserName,
                    Password = deviceItem.Password
                });
            }
            App.WifiDevInfos = netDevInfos;
            Application.Current.Dispatcher.Invoke(() =>
            {
                #region 判断搜索到的AP模式下是否有STA模式的镜头

                // In AP mode at least one device's lower-cased WlanMode must contain "ap", in STA
                // mode "sta"; otherwise the failure tip is shown, the selection panel returns and
                // the picker stays open. Any other mode skips this check.
                if (App.WifiMode == WifiMode.AP)
                {
                    if (!App.WifiDevInfos.Any(o => o.WlanMode.ToLower().Contains("ap")))
                    {
                        FindDeciceFail(LanguageHelper.CurrentPackage["Key_WIFIClientModeErrorTip"]);
                        SelectVisible = Visibility.Visible;
                        LookingVisible = Visibility.Collapsed;
                        return;
                    }
                }
                else if (App.WifiMode == WifiMode.STA)
                {
                    if (!App.WifiDevInfos.Any(o => o.WlanMode.ToLower().Contains("sta")))
                    {
                        FindDeciceFail(LanguageHelper.CurrentPackage["Key_WIFIAPModeErrorTip"]);
                        SelectVisible = Visibility.Visible;
                        LookingVisible = Visibility.Collapsed;
                        return;
                    }
                }

                #endregion 判断搜索到的AP模式下是否有STA模式的镜头

                // The picker closes before the duplicate check, so it closes even when an existing
                // found-device window stops a new one from opening.
                if (window != null)
                {
                    window.Close();
                }

                #region 只读取第一次的页面

                var isOpen = false;
                // Only one FindedDeviceView is opened: if the main view already owns one, the new
                // result is stored in App.WifiDevInfos but not shown again.
                foreach (var item in ViewModelLocator.MainViewInstance.OwnedWindows)
                {
                    if (item is FindedDeviceView)
                    {
                        isOpen = true;
                    }
                }
                if (isOpen)
                    return;

                #endregion 只读取第一次的页面

                var win = new FindedDeviceView();
                var winVM = new FindedDeviceViewModel();
                win.DataContext = winVM;
                // Devices are de-duplicated by exact, case-sensitive DevName and the first one
                // wins; for example, two entries named the same camera followed by different IPs
                // both trim to the same name and collapse into one.
                foreach (NetDevInfo devinfo in netDevInfos)
                {
                    if (!winVM.DevInfos.Any(o => o.DevName.Equals(devinfo.DevName)))
                    {
                        winVM.DevInfos.Add(devinfo);
                    }
                }
                // The first entry is selected only when the list is non-empty; an empty list
                // leaves DeviceIndex untouched.
                if (winVM.DevInfos.Count > 0)
                {
                    winVM.DeviceIndex = 0;
                }
                // Ownership by the main view is what lets the OwnedWindows check above find this
                // window on the next search.
                win.Owner = ViewModelLocator.MainViewInstance;
                win.Show();
            }
             );
        }

        /// <summary>
        /// 窗体鼠标按下时触发
        /// </summary>
        /// <param name="parameter"></param>
        private void MouseDown(EventCommandParameter parameter)
        {
            // Only a Window passed as the parameter is dragged; anything else is ignored.
            var win = parameter.Parameter as Window;
            if (win != null)
                win.DragMove();
        }

        /// <summary>
        /// 窗体关闭时触发
        /// </summary>
        /// <param name="parameter"></param>
        private void WinClose(EventCommandParameter parameter)
        {
            // Closes whichever window arrives as the parameter, not the stored window field.
            var win = parameter.Parameter as Window;
            if (win != null)
            {
                win.Close();
            }
        }

        /// <summary>
        /// USB按钮被选中时触发
        /// </summary>
        /// <param name="parameter"></param>
        private void USBChecked(EventCommandParameter parameter)
        {
            // Closes the picker first, then announces the USB choice with Type 0; no discovery
            // runs on this path and App.WifiMode is left as it was.
            var win = parameter.Parameter as Window;
            if (win != null)
                win.Close();
            MToolkit.Log.LogHelper.LogInfo("is USB");
            EventAggregator<FindWIFIDeviceEventArgs>
                    .Instance
                    .Publish(this, new FindWIFIDeviceEventArgs()
                    {
                        Type = 0
                    });
        }

        /// <summary>
        /// 找设备
        /// </summary>
        public void FindDevice(Action failaction)
        {
            // The UI switches to the searching state synchronously, before the task starts, so the
            // searching panel shows even if discovery returns at once.
            SelectConnectionText = LanguageHelper.CurrentPackage["VisualCam_FindDeviceText"];
            SelectVisible = Visibility.Collapsed;
            LookingVisible = Visibility.Visible;
            Task.Factory.StartNew(() =>
            {
                // DiscoverDevices blocks the task thread; on true, Discovered reads the device
                // list from VideoManagerViewModel rather than from this call.
                if (ViewModelLocator.GetInstance().IVideoManagerService.DiscoverDevices(2))
                {
                    Discovered();
                }
                else
                {
                    // On false, the failure callback and the panel reset run together on the UI
                    // thread, since both touch bound properties and dialogs.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        failaction();
                        SelectVisible = Visibility.Visible;
                        LookingVisible = Visibility.Collapsed;
                    });
                }
            });
        }

        /// <summary>
        /// 查找设备失败
        /// </summary>
        public void FindDeciceFail(string message)
        {
            // Every failure message in this class goes through here: an auto-closing window whose
            // other text comes from the CLEARWARINGKEY entry of the language package.
            ShowDialogHelper.ShowAutoCloseWindow("", LanguageHelper.CurrentPackage["CLEARWARINGKEY"], message);
        }

        /// <summary>
        /// WIFI按钮被选中时触发
        /// </summary>
        /// <param name="parameter"></param>
        private void WIFIChecked(EventCommandParameter parameter)
        {
            // The WIFI button means AP mode; it is set before FindDevice for the same reason as in
            // STADChecked.
            App.WifiMode = WifiMode.AP;

            FindDevice(() =>
            {
                FindDeciceFail(LanguageHelper.CurrentPackage["Key_APFindDeviceFailTip"]);
            });
        }

        #endregion Method
    }
}
