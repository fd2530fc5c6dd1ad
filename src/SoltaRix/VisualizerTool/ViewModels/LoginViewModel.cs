/*
 * Backs the device login window. It prefills the account and password from an XML cache keyed by
 * device MAC address and authenticates them through the video manager service. On success it
 * stores the pair in the cache and closes the login window and its parent. The constructor loads
 * the cache, so it exists before the Loaded command reads it, and the cache is written back both
 * after a successful login and whenever the window closes. A non-modal login also publishes a
 * FindWIFIDeviceEventArgs, while a modal login reports its result only through DialogResult.
 */
using MToolKit.MVVM.Framework;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SoltaRix.VisualizerTool.Views;
using System.IO;
using SoltaRix.Views.SubWindows;
using SoltaRix.Helpers;
using MToolkit.Log;
using SoltaRix.ViewModels;
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.VisualizerTool.Enums;

namespace SoltaRix.VisualizerTool.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        #region propties
        string loginText;
        public string LoginText
        {
            get { return loginText; }
            set { loginText = value; RaisePropertyChanged("LoginText"); }
        }
        string cancelText;

        public string CancelText
        {
            get { return cancelText; }
            set { cancelText = value; RaisePropertyChanged("CancelText"); }
        }
        string deviceName;
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; RaisePropertyChanged("DeviceName"); }
        }

        string userName;
        public string UserName
        {
            get { return userName; }
            set { userName = value; RaisePropertyChanged("UserName"); }
        }

        string password;
        public string Password
        {
            get { return password; }
            set { password = value; RaisePropertyChanged("Password"); }
        }

        string userNameText;
        public string UserNameText
        {
            get { return userNameText; }
            set { userNameText = value; RaisePropertyChanged("UserNameText"); }
        }

        string passwordText;
        public string PasswordText
        {
            get { return passwordText; }
            set { passwordText = value; RaisePropertyChanged("PasswordText"); }
        }

        /// <summary>
        /// Whether the plain-text copy of the password is shown. ShowPasswordBox uses it to decide
        /// which way to copy the value between the two boxes.
        /// </summary>
        bool isShow;
        public bool IsShow
        {
            get { return isShow; }
            set
            {
                isShow = value;
                RaisePropertyChanged("IsShow");
            }
        }

        bool isVerifying;
        /// <summary>
        /// 是否正在验证
        /// </summary>
        public bool IsVerifying
        {
            get { return isVerifying; }
            set
            {
                isVerifying = value;
                RaisePropertyChanged("IsVerifying");
            }
        }

        /// <summary>
        /// MAC address of the device being logged into. It is the cache key and is also used to
        /// find the device in App.WifiDevInfos.
        /// </summary>
        public string macAddress { get; set; }

        /// <summary>
        /// Passed to CheckNetDevAuthentication to identify the device.
        /// </summary>
        public int deviceIndex { get; set; }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; set; }
        /// <summary>
        /// 登录
        /// </summary>
        public ICommand LoginCommand { get; set; }
        /// <summary>
        /// 窗口关闭
        /// </summary>
        public ICommand WinCloseCommand { get; set; }

        public ICommand LoadedCommand { get; set; }
        /// <summary>
        /// 显示密码
        /// </summary>
        public ICommand ShowPasswordBoxCommand { get; set; }

        public ICommand OpenHelpViewCommand { get; set; }

        /// <summary>
        /// Set by the Loaded command. CheckAccount, ShowPasswordBox, Cancel and OpenHelpView all
        /// read it, so they expect Loaded to have run first.
        /// </summary>
        private LoginWindow window { get; set; }

        /// <summary>
        /// Parent window, which may be null. When it is set, closing the login window makes it
        /// visible again and a successful login closes it too.
        /// </summary>
        private Window pWindow { get; set; }

        /// <summary>
        /// True when the login window is used as a dialog. It decides whether DialogResult is set
        /// and whether the WiFi event is published.
        /// </summary>
        private bool isModeWindow { get; set; }

        /// <summary>
        /// Filled by LoadUserCache in the constructor, either from disk or as an empty list.
        /// </summary>
        private CacheModel Cache;

        private string cachePath = "";

        #endregion

        #region construction

        public LoginViewModel(Window parentWin, bool ismode, int deviceIndex, string deviceName, string macaddress)
        {
            this.pWindow = parentWin;
            this.isModeWindow = ismode;
            this.deviceIndex = deviceIndex;
            this.DeviceName = deviceName;
            this.macAddress = macaddress;
            // Loading here makes Cache available before the Loaded command looks up the MAC
            // address.
            this.LoadUserCache();
        }

        #endregion
        #region override

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            this.CancelCommand = new DelegateCommand<object>(Cancel);
            this.LoginCommand = new DelegateCommand<object>(Login);
            this.WinCloseCommand = new DelegateCommand<EventCommandParameter>(WinClose);
            this.LoadedCommand = new DelegateCommand<EventCommandParameter>(Loaded);
            this.ShowPasswordBoxCommand = new DelegateCommand<object>(ShowPasswordBox);
            this.OpenHelpViewCommand = new DelegateCommand<object>(OpenHelpView);
        }
        protected override void RegisterLanguageHandle()
        {
            this.LoginText = LanguageHelper.CurrentPackage["Key_LoginText"];
            this.UserNameText = LanguageHelper.CurrentPackage["Key_UserNameText"];
            this.CancelText = LanguageHelper.CurrentPackage["Key_Common_Cancel"];
            this.PasswordText = LanguageHelper.CurrentPackage["VisualCam_PasswordText"];
        }
        #endregion

        private void ShowPasswordBox(object e)
        {
            // When the plain view turns on, the masked value is copied into the text box; when it
            // turns off, the text is copied back into the PasswordBox. Either way the box being
            // shown holds the current password.
            if (IsShow == true)
            {
                window.PasswordBox2.Text = window.PasswordBox.Password;
            }
            else
            {
                window.PasswordBox.Password = window.PasswordBox2.Text;
            }
        }
        #region command function

        private void OpenHelpView(object e)
        {
            // Without a parent window, a FindedDeviceViewModel is created only to serve as the
            // tip's DataContext; its view is never shown.
            if (pWindow == null)
            {
                FindedDeviceView win = new FindedDeviceView();
                FindedDeviceViewModel viewModel = new FindedDeviceViewModel();
                win.DataContext = viewModel;
                (win.DataContext as FindedDeviceViewModel).IsShowRemind = true;
                RemindTipView remindTipView = new RemindTipView();
                remindTipView.DataContext = win.DataContext;
                // The tip dialog is owned by the login window, so it stays above it while open.
                remindTipView.Owner = this.window;
                remindTipView.ShowDialog();
            }
            else
            {
                (pWindow.DataContext as FindedDeviceViewModel).IsShowRemind = true;
                // With a parent window, the parent's DataContext gets IsShowRemind set to true and
                // serves as the tip's DataContext.
                RemindTipView remindTipView = new RemindTipView();
                remindTipView.DataContext = pWindow.DataContext;
                remindTipView.Owner = this.window;
                remindTipView.ShowDialog();
            }
        }

        private void Loaded(EventCommandParameter parameter)
        {
            window = parameter.Parameter as LoginWindow;
            // A cached entry for this MAC address takes priority, and the first match is used.
            // Without one, the default account and password are filled in.
            if (Cache.Info.Any(x => x.MacAddress == this.macAddress))
            {
                WIFIInfoModel info = Cache.Info.First(x => x.MacAddress == this.macAddress);
                UserName = info.Account;
                // WPF's PasswordBox.Password is not a bindable property, so it is set directly
                // alongside the Password property.
                window.PasswordBox.Password = info.Password;
                Password = info.Password;
            }
            else
            {
                UserName = "admin";
                window.PasswordBox.Password = "9999";
                Password = "9999";
            }
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="parameter"></param>
        private void WinClose(EventCommandParameter parameter)
        {
            Window window = parameter.Parameter as Window;
            if (window != null)
            {
                //登录时返回false
                if (this.isModeWindow && this.pWindow != null)
                    window.DialogResult = false;
                window.Close();
            }
            // The parent is made visible again whether or not a window was passed. The cache is
            // saved on this path even when nothing was added to it.
            if (this.pWindow != null)
                pWindow.Visibility = Visibility.Visible;
            SaveCache();
        }
        private void Cancel(object e)
        {
            // Cancel goes through WinClose with the Loaded-captured window, so it gets the same
            // DialogResult, parent and save handling.
            WinClose(new EventCommandParameter() { Parameter = window });
        }

        private void CheckAccount()
        {
            try
            {
                // Authenticates with the text currently in the PasswordBox rather than the
                // Password property, so the most recently typed value is used.
                if (ViewModelLocator.GetInstance().IVideoManagerService.CheckNetDevAuthentication(deviceIndex, UserName, window.PasswordBox.Password))
                {
                    this.Password = window.PasswordBox.Password;
                    // AddCache replaces any earlier entry for this MAC address.
                    AddCache(new WIFIInfoModel() { MacAddress = this.macAddress, Account = this.UserName, Password = this.Password });
                    if (this.isModeWindow)
                        this.window.DialogResult = true;
                    this.window.Close();
                    if (this.pWindow != null)
                        this.pWindow.Close();
                    SaveCache();
                    // Only non-modal logins publish the WiFi device event. The Type rule matches
                    // FindedDeviceViewModel: in AP mode it is 1 if some App.WifiDevInfos entry has
                    // a WlanMode containing "ap" in any letter case, else 2; outside AP mode it is
                    // 2.
                    if (!isModeWindow)
                    {
                        if (App.WifiDevInfos == null) return;
                        // The first App.WifiDevInfos entry with this MAC address supplies the
                        // MacAddress for the event.
                        var devInfo = App.WifiDevInfos.FirstOrDefault(o => o.MacAddress == this.macAddress);
                        if (App.WifiMode == WifiMode.AP)
                        {
                            if (!App.WifiDevInfos.Any(o => o.WlanMode.ToLower().Contains("ap")))
                            {
                                EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                    new FindWIFIDeviceEventArgs()
                                    {
                                        Type = 2,
                                        MacAddress = devInfo.MacAddress
                                    });
                            }
                            else
                            {
                                EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                    new FindWIFIDeviceEventArgs()
                                    {
                                        Type = 1,
                                        MacAddress = devInfo.MacAddress
                                    });
                            }
                        }
                        else
                        {
                            EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                new FindWIFIDeviceEventArgs()
                                {
                                    Type = 2,
                                    MacAddress = devInfo.MacAddress
                                });
                        }
                    }
                }
                else
                {
                    // Rejected credentials show an auto-closing warning with the localized
                    // login-failure text and leave the login window open.
                    ShowDialogHelper.ShowAutoCloseWindow("",
                        LanguageHelper.CurrentPackage["CLEARWARINGKEY"],
                        LanguageHelper.CurrentPackage["Key_LoginFailTip"]);
                }
            }
            catch (System.Exception err)
            {
                // Any exception in the check, including one from the service call, is caught here,
                // and only its stack trace is logged.
                LogHelper.LogError(err.StackTrace);
            }
        }

        private void Login(object e)
        {
            this.CheckAccount();
        }
        #endregion

        private void LoadUserCache()
        {
            // The cache file is cache.xml in the temp folder returned by PathHelper, and SaveCache
            // writes back to this same path.
            this.cachePath = Path.Combine(PathHelper.GetTempFolderPath(), "cache.xml");
            if (File.Exists(cachePath))
            {
                Cache = XmlHelper.DeserializeFromXml<CacheModel>(cachePath);
            }
            else
            {
                Cache = new CacheModel() { Info = new List<WIFIInfoModel>() };
            }
        }

        private void AddCache(WIFIInfoModel info)
        {
            // The old entry is removed and the new one appended. Example: a cache of [A, B] with a
            // new entry for A becomes [B, A-new].
            if (Cache.Info.Any(x => x.MacAddress == info.MacAddress))
            {
                WIFIInfoModel mm = Cache.Info.First(x => x.MacAddress == info.MacAddress);
                Cache.Info.Remove(mm);
            }
            Cache.Info.Add(info);
        }

        private void SaveCache()
        {
            // Writes the whole cache, overwriting the file at cachePath.
            XmlHelper.Write<CacheModel>(Cache, this.cachePath, null);
        }
    }
}
