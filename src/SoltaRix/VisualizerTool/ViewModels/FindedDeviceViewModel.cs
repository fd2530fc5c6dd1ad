/*
 * Drives the window that lists discovered network devices, where the user picks one through
 * DeviceIndex and confirms. Confirm hides the window first. Unless automatic WiFi connection is
 * on, it then checks that the chosen device still has the default credentials and authenticates
 * it. On success it closes the window and publishes a FindWIFIDeviceEventArgs with the device's
 * MAC address; on failure it shows a RemindTipView and reshows the window captured by the Loaded
 * command. The event Type depends on App.WifiMode and on whether any App.WifiDevInfos entry
 * reports an AP WLAN mode.
 */
using SoltaRix.EventHandlers.VisualizerPanel;
using SoltaRix.ViewModels;
using SoltaRix.VisualizerTool.Enums;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SoltaRix.VisualizerTool.ViewModels
{
    public class FindedDeviceViewModel : BaseViewModel
    {
        /// <summary>
        /// Candidate devices; DeviceIndex selects one of them when Confrim runs.
        /// </summary>
        private ObservableCollection<NetDevInfo> devInfos = new ObservableCollection<NetDevInfo>();
        private Visibility drApTipVisible = Visibility.Collapsed;
        /// <summary>
        /// These placeholder labels are shown until RegisterLanguageHandle replaces them with
        /// strings from the current language package.
        /// </summary>
        private string deviceNameText = "DeviceName";
        private string macAddressText = "MacAddress";
        private string confirmText = "Confirm";
        public ObservableCollection<NetDevInfo> DevInfos
        {
            get { return devInfos; }
            set { devInfos = value; RaisePropertyChanged("DevInfos"); }
        }

        /// <summary>
        /// Position of the selected entry in DevInfos. Confrim acts only when it lies in
        /// 0..Count-1, so a value such as -1 leads to no lookup, no authentication and no event.
        /// </summary>
        private int deviceIndex;
        public int DeviceIndex
        {
            get { return deviceIndex; }
            set { deviceIndex = value; RaisePropertyChanged("DeviceIndex"); }
        }

        public Visibility DrApTipVisible
        {
            get { return drApTipVisible; }
            set { drApTipVisible = value; RaisePropertyChanged("DrApTipVisible"); }
        }

        public string DeviceNameText
        {
            get { return deviceNameText; }
            set { deviceNameText = value; RaisePropertyChanged("DeviceNameText"); }
        }

        public string MacAddressText
        {
            get { return macAddressText; }
            set { macAddressText = value; RaisePropertyChanged("MacAddressText"); }
        }

        public string ConfirmText
        {
            get { return confirmText; }
            set { confirmText = value; RaisePropertyChanged("ConfirmText"); }
        }

        private string findMoreDeviceText;
        public string FindMoreDeviceText
        {
            get { return findMoreDeviceText; }
            set { findMoreDeviceText = value; RaisePropertyChanged("FindMoreDeviceText"); }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; RaisePropertyChanged("Title"); }
        }

        /// <summary>
        /// The two paths that open a RemindTipView set this to opposite values first: Confrim sets
        /// it false, and LoginViewModel.OpenHelpView sets it true.
        /// </summary>
        private bool isShowRemind;
        /// <summary>
        /// 是否显示提醒
        /// </summary>
        public bool IsShowRemind
        {
            get { return isShowRemind; }
            set { isShowRemind = value; RaisePropertyChanged("IsShowRemind"); }
        }

        /// <summary>
        /// Captured by the Loaded command. WinShow reshows this window and does nothing until
        /// Loaded has run.
        /// </summary>
        private Window window { get; set; }
        public ICommand ConfrimCommand { get; set; }
        public ICommand AddDeviceCommand { get; set; }
        public ICommand LoadedCommand { get; set; }
        public ICommand MouseLeftButtonDownCommand { get; set; }
        public ICommand WinCloseCommand { get; set; }
        #region override

        protected override void InitializedAttribute()
        {

        }

        protected override void InitializedCommand()
        {
            this.ConfrimCommand = new DelegateCommand<object>(Confrim);
            this.LoadedCommand = new DelegateCommand<EventCommandParameter>(Loaded);
            this.MouseLeftButtonDownCommand = new DelegateCommand<EventCommandParameter>(MouseLeftButtonDown);
            this.WinCloseCommand = new DelegateCommand<EventCommandParameter>(WinClose);
        }

        protected override void RegisterLanguageHandle()
        {
            DeviceNameText = LanguageHelper.CurrentPackage["Key_About_DeviceNameTitle"];
            MacAddressText = LanguageHelper.CurrentPackage["Key_MacAddressText"];
            ConfirmText = LanguageHelper.CurrentPackage["Key_Common_Confirm"];
            FindMoreDeviceText = LanguageHelper.CurrentPackage["Key_FindMoreDeviceText"];
            Title = LanguageHelper.CurrentPackage["Key_FindMoreDeviceTitle"];
        }
        #endregion
        #region command function
        /// <summary>
        /// 重新显示View
        /// </summary>
        public void WinShow()
        {
            if (window != null)
                window.Visibility = Visibility.Visible;
        }
        private void WinClose(EventCommandParameter parameter)
        {
            // Closes whatever Window the event passes and ignores any other parameter type.
            Window window = parameter.Parameter as Window;
            if (window != null)
            {
                window.Close();
            }
        }

        private void MouseLeftButtonDown(EventCommandParameter parameter)
        {
            Window window = parameter.Parameter as Window;
            // WPF's DragMove moves the window with the mouse while the left button is held down,
            // which is why it is tied to the left-button-down command.
            window.DragMove();
        }

        private void Loaded(EventCommandParameter parameter)
        {
            // Stored so that WinShow can make the window visible again after Confrim has hidden
            // it.
            window = parameter.Parameter as Window;
        }



        private void Confrim(object e)
        {
            // This local variable comes from the command parameter and shadows the field. Hiding
            // the window first keeps it out of view while authentication or the tip dialog runs.
            Window window = e as Window;
            window.Visibility = Visibility.Hidden;
            if (DevInfos != null && DevInfos.Count > 0)
            {
                if (DeviceIndex >= 0 && DeviceIndex <= DevInfos.Count - 1)
                {
                    NetDevInfo info = DevInfos[DeviceIndex];
                    // When automatic WiFi connection is on, the credential check is skipped and
                    // the else branch closes the window and publishes directly.
                    if (!ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsAutoWiFiConnection)
                    {
                        // Requires the listed device to still carry the default account and
                        // password, and the video service to accept them for that device index.
                        // Because && short-circuits, the network check runs only when the default
                        // credentials match.
                        if (info.UserName == "admin" && info.Password == "9999" && ViewModelLocator.GetInstance().IVideoManagerService.CheckNetDevAuthentication(info.DeviceIndex, info.UserName, info.Password))
                        {
                            if (window != null)
                                window.Close();
                            // Type rule: in AP mode the Type is 1 if any App.WifiDevInfos entry
                            // has a WlanMode containing "ap" in any letter case, otherwise 2;
                            // outside AP mode it is always 2. Example: WlanMode values "STA" and
                            // "Ap" give Type 1, while "STA" alone gives Type 2.
                            if (App.WifiMode == WifiMode.AP)
                            {
                                if (!App.WifiDevInfos.Any(o => o.WlanMode.ToLower().Contains("ap")))
                                {
                                    EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                        new FindWIFIDeviceEventArgs()
                                        {
                                            Type = 2,
                                            MacAddress = info.MacAddress
                                        });
                                }
                                else
                                {
                                    EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                        new FindWIFIDeviceEventArgs()
                                        {
                                            Type = 1,
                                            MacAddress = info.MacAddress
                                        });
                                }
                            }
                            else
                            {
                                EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                    new FindWIFIDeviceEventArgs()
                                    {
                                        Type = 2,
                                        MacAddress = info.MacAddress
                                    });
                            }
                        }
                        else
                        {
                            // The tip is opened modally, owned by the hidden window. Once the tip
                            // is dismissed, WinShow makes the Loaded-captured window visible
                            // again.
                            IsShowRemind = false;
                            SoltaRix.Views.SubWindows.RemindTipView remindTipView = new SoltaRix.Views.SubWindows.RemindTipView();
                            // The tip shares the DataContext of the window that was just hidden,
                            // so it reads the IsShowRemind value set above.
                            remindTipView.DataContext = window.DataContext;
                            remindTipView.Owner = window;
                            remindTipView.ShowDialog();
                            WinShow();
                        }
                    }
                    else
                    {
                        // Same close-and-publish path as the authenticated branch above, with the
                        // same Type rule.
                        if (window != null)
                            window.Close();
                        if (App.WifiMode == WifiMode.AP)
                        {
                            if (!App.WifiDevInfos.Any(o => o.WlanMode.ToLower().Contains("ap")))
                            {
                                EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                    new FindWIFIDeviceEventArgs()
                                    {
                                        Type = 2,
                                        MacAddress = info.MacAddress
                                    });
                            }
                            else
                            {
                                EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                    new FindWIFIDeviceEventArgs()
                                    {
                                        Type = 1,
                                        MacAddress = info.MacAddress
                                    });
                            }
                        }
                        else
                        {
                            EventAggregator<FindWIFIDeviceEventArgs>.Instance.Publish(this,
                                new FindWIFIDeviceEventArgs()
                                {
                                    Type = 2,
                                    MacAddress = info.MacAddress
                                });
                        }
                    }
                }
            }
        }
        #endregion
    }
}
