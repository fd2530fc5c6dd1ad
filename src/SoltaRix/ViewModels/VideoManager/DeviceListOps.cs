/*
 * Keeps the application's list of camera devices, each wrapped in a MainDevice, and moves that
 * list through load, open, reset and teardown. Device lists come from VideoManagerViewModel or the
 * video manager service. SetDeviceList and ResetDeviceList wrap new entries under a shared lock
 * and skip any entry already present with the same key and name. Only SetDeviceList opens a
 * device: the one whose key matches the chosen key, after a login step when not in USB mode.
 * DeviceStateChanged tears everything down on a worker thread, reinitialises the service, waits
 * for a ReSetDevicesEventArg signal and rebuilds the list on the UI thread. Login state, the
 * selected device and the reset flag are shared across these calls, and WriteLastsetting stores
 * values that GetOpenIndex and OpenCameraWithReset read back.
 */
using System;
using SoltaRix.Enums.VP;
using SoltaRix.Helpers;
using SoltaRix.Models;
using SoltaRix.Models.VideoManager;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Linq;
using SoltaRix.EventHandlers.SubWindows;
using SoltaRix.Views.SubWindows;
using SoltaRix.VisualizerTool.ViewModels;
using SoltaRix.EventHandlers.NavigationBar;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.VisualizerTool.Views;
using SoltaRix.EventHandlers.VisualizerPanel;
using System.Windows.Controls;
using SoltaRix.Models.Visualizer;
using System.Windows.Threading;

namespace SoltaRix.ViewModels.VideoManager
{
    /// <summary>
    /// Callers reach the shared object through Instance. Its state (DeviceList, CurSelectedDevice,
    /// isLogin, IsResetDevice and the reset signal) is kept between calls.
    /// </summary>
    public class DeviceListOps
    {
        /// <summary>
        /// Gets or sets the device list.
        /// </summary>
        public ObservableCollection<MainDevice> DeviceList { get; set; } = new ObservableCollection<MainDevice>();

        /// <summary>
        /// Set when a device opens after a successful login, by OpenCameraWithReset, or to an empty
        /// MainDevice(0) when SetDeviceList ends with no devices. WriteLastsetting and
        /// OpenCameraWithReset read its resolution.
        /// </summary>
        public MainDevice CurSelectedDevice { get; set; }

        /// <summary>
        /// Created by the static initializer; Instance returns this same object on every call.
        /// </summary>
        private static DeviceListOps instance = new DeviceListOps();
        public static DeviceListOps Instance
        {
            get
            {
                return DeviceListOps.instance;
            }
        }

        /// <summary>
        /// Releases working resources and the frame handle only when the main scene exists and
        /// holds at least one device. Any exception is logged and swallowed, so callers such as
        /// Init continue.
        /// </summary>
        public void ClearMainData(VideoManagerViewModel videoManager)
        {
            try
            {
                if (videoManager.MainDeviceScene != null && videoManager.MainDeviceScene.DeviceCollection.Count > 0)
                {
                    videoManager.ReleaseAllWorkingResource();
                    videoManager.UnInitFrameHandle();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError("ClearMainData:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Decides whether the device may be opened. With automatic Wi-Fi connection off, it
        /// returns true without any window only when the stored user name and password equal the
        /// fixed pair checked here and the service accepts them for dev.Key; otherwise it shows a
        /// reminder dialog and returns false. With automatic connection on, it shows the login
        /// window and returns its result. It opens windows, so callers run it through
        /// Dispatcher.Invoke on the UI thread.
        /// </summary>
        public bool ShowLoginDialog(DeviceModel dev)
        {
            if (!ViewModelLocator.GetInstance().CommonMainViewModel.VisualMainViewModel.NavigationViewModel.VisualizerParameter.IsAutoWiFiConnection)
            {
                if (dev.UserName == "admin" && dev.Password=="9999" && ViewModelLocator.GetInstance().IVideoManagerService.CheckNetDevAuthentication(dev.Key ,dev.UserName, dev.Password))
                {
                    return true;
                }
                else
                {
                    // IsShowRemind is set to false before the view is shown, so the dialog opens
                    // in that state. This branch always returns false.
                    FindedDeviceViewModel findedDevicePage = new FindedDeviceViewModel();
                    findedDevicePage.IsShowRemind = false;
                    RemindTipView reminPad = new RemindTipView();
                    reminPad.DataContext = findedDevicePage;
                    reminPad.ShowDialog();
                    return false; ;
                }
            }
            else
            {
                var login = new LoginWindow();
                // The view model receives the device key, name and MAC, so the window can
                // authenticate that specific device.
                var vm = new LoginViewModel(null,true, dev.Key, dev.DeviceName, dev.MacAddess);
                login.DataContext = vm;
                // A null dialog result, meaning the window closed without a value, counts as a
                // refusal.
                var dialogResult = login.ShowDialog() ?? false;

                if (dialogResult)
                {
                    // Only an accepted login writes the entered credentials back to the device
                    // model, where WriteLastsetting can later persist them.
                    dev.UserName = vm.UserName;
                    dev.Password = vm.Password;
                }
                return dialogResult;

            }
         

        }
        /// <summary>
        /// Guards DeviceList and isLogin in SetDeviceList and in the add loop of ResetDeviceList.
        /// </summary>
        private volatile object _lock=new object();

        /// <summary>
        /// Set to true at the start of each SetDeviceList call and cleared only by a refused login.
        /// WriteLastsetting stores credentials only while it is true.
        /// </summary>
        private bool isLogin { get; set; }

        /// <summary>
        /// Wraps each new DeviceModel in a MainDevice, appends it to DeviceList and opens the one
        /// whose key equals openDevKey. Returns true only when that device was found, its login
        /// passed and OpenCamera succeeded; if no key matches, the result stays false even though
        /// devices were added. isSwitchmode skips the login dialog, and isSpecial forces 1920x1080.
        /// Any exception is logged and yields false.
        /// </summary>
        public bool SetDeviceList(VideoManagerViewModel videoManager, ObservableCollection<DeviceModel> list, int openDevKey, bool isSwitchmode, bool isSpecial)
        {
            bool Status = false;
            try
            {
                lock (_lock)
                {
                    isLogin = true;
                    if (list != null)
                    {
                        foreach (DeviceModel device in list)
                        {
                            // A device with the same key and name as an existing entry is skipped,
                            // so repeated calls neither duplicate entries nor reopen them.
                            if (DeviceList.Any(x => x.CurrentDevice.Key == device.Key && x.CurrentDevice.DeviceName == device.DeviceName))
                            {
                                continue;
                            }

                            LogHelper.LogInfo("DevName:" + device.DeviceName + ",DevType:" + device.DeviceType.ToString());
                            // For network devices the SDK reports a YUV format, and MainDevice
                            // receives that value plus one, so a reported 0 becomes 1. USB devices
                            // always get 0.
                            int yuvFormat = 0;

                            MainDevice mainDevice;
                            if (App.DevieStateEnum == DevieStateEnum.USB)
                            {
                                mainDevice = new MainDevice(0);
                            }
                            else
                            {
                                CamSDKHelper.camGetDevYuvFormat(device.Key, ref yuvFormat);
                                mainDevice = new MainDevice(yuvFormat + 1);
                            }

                            // Hooks the device's own frame callback. ClearDevices and UnInit
                            // remove the same delegate.
                            mainDevice._mainHandle2 = new FrameReceivedHandle(mainDevice.OnCameraFrameReceived);

                            mainDevice.CurrentDevice = device;

                            if (device.Key == openDevKey)
                            {
                                // Network devices need a login unless the call is a mode switch.
                                // The dialog runs synchronously on the UI thread, so isLogin is
                                // set before the open below.
                                if (App.DevieStateEnum != DevieStateEnum.USB && !isSwitchmode)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                      {
                                          isLogin = ShowLoginDialog(device);
                                      });
                                }

                                int PreEVCamWidth = LastSettingHelper.ReadValue<int>("Key_PreWidth");
                                int PreEVCamHeight = LastSettingHelper.ReadValue<int>("Key_PreHeight");

                                if (isLogin)
                                {
                                    if (isSpecial)
                                    {
                                        Status = mainDevice.OpenCamera(1920, 1080, 0);
                                    }
                                    else
                                    {
                                        // One VID/PID pair, compared without regard to case, opens
                                        // at 3840x2160; every other device opens at 1920x1080.
                                        if (mainDevice.CurrentDevice.PID.ToLower() == "0b18" && mainDevice.CurrentDevice.VID.ToLower() == "2e5a")
                                        {
                                            Status = mainDevice.OpenCamera(3840, 2160, 0);
                                        }
                                        else
                                        {
                                            Status = mainDevice.OpenCamera(1920, 1080, 0);
                                        }
                                             
                                    }
                                }
                                else
                                {
                                    // A refused login leaves the device closed and makes the
                                    // result false.
                                    Status = isLogin;
                                }

                                // RGB drawing is enabled only in USB mode, when aerial mode is not
                                // disabled and the device is not scaled.
                                if (!AerialModel.IsDisableAerial && !mainDevice.IsDeviceScale && App.DevieStateEnum == DevieStateEnum.USB)
                                {
                                    mainDevice.IsOpenRGBDraw = true;
                                }
                                else
                                {
                                    mainDevice.IsOpenRGBDraw = false;
                                }

                                if (isLogin)
                                {
                                    CurSelectedDevice = mainDevice;
                                }
                            }

                            // Every new device is added whether or not it was opened, so the list
                            // reflects the full enumeration.
                            DeviceList.Add(mainDevice);
                        }
                    }


                    if (DeviceList.Count > 0)
                    {
                        videoManager.SetMainDeviceEnable();
                    }
                    else
                    {
                        // With no devices, an empty MainDevice(0) keeps CurSelectedDevice non-null
                        // for later readers such as WriteLastsetting.
                        CurSelectedDevice = new MainDevice(0);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError("SetDeviceList error:" + ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }

            return Status;
        }

        /// <summary>
        /// Copies the data by device.
        /// </summary>
        /// <param name="frameModel">The frame model.</param>
        /// <param name="devKey">The dev key.</param>
        public void CopyDataByDevice(ref CopyFrameModel frameModel, int devKey)
        {
            // Copies one RGB frame from the device with the given key into frameModel. Does
            // nothing, leaving frameModel unchanged, when the list is empty or no device has that
            // key.
            if (DeviceList == null || !(DeviceList.Count > 0))
                return;

            var device = DeviceList.FirstOrDefault(o => o.CurrentDevice.Key == devKey);
            if (device == null)
                return;

            device.CopyOneRGBFrame(ref frameModel);
        }

        /// <summary>
        /// Subscribes to the reset signal, then in non-USB modes blocks the calling thread until a
        /// ReSetDevicesEventArg is published, so the device list is read only once the SDK reports
        /// it is ready. It then releases old data, chooses the device to open from the saved MAC
        /// and rebuilds DeviceList from scratch.
        /// </summary>
        public void Init(VideoManagerViewModel videoManager)
        {
            EventAggregator<ReSetDevicesEventArg>.Instance.Event += ReSetDevicesEvent;
            if(App.DevieStateEnum != DevieStateEnum.USB)
            { 
                resetEvent.WaitOne();
            }
            ClearMainData(videoManager);
            ObservableCollection<DeviceModel> list = videoManager.GetDeviceList();

            int openDevKey = GetOpenIndex(list);
            DeviceList.Clear();
            SetDeviceList(videoManager, list, openDevKey, false, false);
        }

        /// <summary>
        /// Persists the selected device so the next start can reopen it. Credentials and MAC are
        /// written only when the last login succeeded; resolution is written whenever a device is
        /// selected. GetOpenIndex reads the MAC back and OpenCameraWithReset reads the size.
        /// </summary>
        public void WriteLastsetting()
        {
            if (CurSelectedDevice != null)
            {
                if (isLogin)
                {
                        var device = CurSelectedDevice.CurrentDevice;
                        LastSettingHelper.WriteValue("Key_PreUserName", device.UserName);
                        LastSettingHelper.WriteValue("Key_PreUserPassword", device.Password);
                        LastSettingHelper.WriteValue("Key_PreMacAddress", device.MacAddess);
                }
                LastSettingHelper.WriteValue("Key_PreWidth", CurSelectedDevice.CurrentResolution.Width);
                LastSettingHelper.WriteValue("Key_PreHeight", CurSelectedDevice.CurrentResolution.Height);
            }
                
         
        }

        /// <summary>
        /// Frame frequency that OpenCameraWithReset applies to the device it opens; starts at 1.
        /// </summary>
        public int FrequencyCache = 1;

        /// <summary>
        /// In non-USB modes, returns the position in list of the device whose MAC matches the saved
        /// one; otherwise, or when nothing matches, returns 0. For example, if the saved MAC
        /// belongs to the third entry, the result is 2, which SetDeviceList then compares against
        /// device keys.
        /// </summary>
        private int GetOpenIndex(ObservableCollection<DeviceModel> list)
        {
            int openDevKey = 0;

            if (App.DevieStateEnum != DevieStateEnum.USB)
            {
                string preMACAddress = LastSettingHelper.ReadValue<string>("Key_PreMacAddress");

                DeviceModel device = list.FirstOrDefault(o => o.MacAddess == preMACAddress);
                if (device != null)
                {
                    openDevKey = list.IndexOf(device);
                }
            }

            return openDevKey;
        }

        /// <summary>
        /// Forwards the hand-writing switch to every device in the list.
        /// </summary>
        public void SetHandWrite(bool isOpen)
        {
            if (DeviceList == null) return;
            foreach (MainDevice device in DeviceList)
            {
                device.SetHandWrite(isOpen);
            }
        }
        
        /// <summary>
        /// Releases each device's resources and detaches its frame callback before emptying the
        /// list. The list object itself is kept.
        /// </summary>
        public void ClearDevices(VideoManagerViewModel videoManager)
        {
            if (DeviceList != null)
            {
                foreach (MainDevice mainDevice in DeviceList)
                {
                    mainDevice.ReleaseWorkingResource();
                    mainDevice._mainHandle2 -= new FrameReceivedHandle(mainDevice.OnCameraFrameReceived);
                }
                DeviceList.Clear();
            }
        }

        /// <summary>
        /// Only devices whose key matches are changed. Drawing turns on only when isOpen is true
        /// and the app is in USB mode; otherwise it is forced off.
        /// </summary>
        public void SetRGBDrawStatus(int key,bool isOpen)
        {
            if (DeviceList != null && DeviceList.Count > 0)
            {
                foreach (MainDevice mainDevice in DeviceList)
                {
                    if (mainDevice.CurrentDevice != null && mainDevice.CurrentDevice.Key == key)
                    {
                        if (isOpen && App.DevieStateEnum == DevieStateEnum.USB)
                        {
                            mainDevice.IsOpenRGBDraw = true;
                        }
                        else
                        {
                            mainDevice.IsOpenRGBDraw = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the priority to every device that has a DeviceModel attached; entries without one
        /// are skipped.
        /// </summary>
        public void SetDispatcherProperty(DispatcherPriority dispatcherPriority)
        {
            if (DeviceList != null && DeviceList.Count > 0)
            {
                foreach (MainDevice mainDevice in DeviceList)
                {
                    if (mainDevice.CurrentDevice != null)
                    {
                        mainDevice.SetDispatcherProerty(dispatcherPriority);
                    }
                }              
            }
        }

        /// <summary>
        /// A return value of 0 from ReloadSDK means success and leads to ResetDeviceList. Any other
        /// value is only logged, and the list is left as it is.
        /// </summary>
        public void ResetSDK(VideoManagerViewModel videoManager)
        {
            if (videoManager.ReloadSDK(App.ReadDeviceState()) == 0)
            {
                ResetDeviceList(videoManager);
            }
            else
            {
                LogHelper.LogError("SDK Reset Error");
            }
        }

        /// <summary>
        /// Rebuilds DeviceList after an SDK reload without opening any camera, then publishes the
        /// license state. The license check and enumeration run before the lock; only the add loop
        /// holds it. AP and STA modes always count as licensed, while other modes use the
        /// CheckLicense result.
        /// </summary>
        public void ResetDeviceList(VideoManagerViewModel videoManager)
        {
            bool isLencenes = videoManager.CheckLicense();
            ObservableCollection<DeviceModel> list = videoManager.GetDeviceList();
            LogHelper.LogInfo("GetDeviceList End count:" + list.Count);
            foreach (DeviceModel device in list)
            {
                LogHelper.LogInfo(device.DeviceName);
            }

            // Microphone names are enumerated as part of the same reset.
            SoltaRix.Helpers.Record.VRecordHelper.Instance.GetAllMicrophoneName();
            LogHelper.LogInfo("GetAllMicrophoneName End");


            // Uses the same wrapping and de-duplication by key and name as SetDeviceList, but with
            // no login and no OpenCamera.
            lock (_lock)
            {
                if (list != null)
                {
                    foreach (DeviceModel device in list)
                    {
                        if (DeviceList.Any(x => x.CurrentDevice.Key == device.Key && x.CurrentDevice.DeviceName == device.DeviceName))
                        {
                            continue;
                        }
                        LogHelper.LogInfo(string.Format("device key: {0} name: {1}", device.Key, device.DeviceName));

                        int yuvFormat = 0;
                        MainDevice mainDevice;
                        if (App.DevieStateEnum == DevieStateEnum.USB)
                        {
                            mainDevice = new MainDevice(0);
                        }
                        else
                        {
                            CamSDKHelper.camGetDevYuvFormat(device.Key, ref yuvFormat);
                            mainDevice = new MainDevice(yuvFormat + 1);
                        }

                        mainDevice._mainHandle2 = new FrameReceivedHandle(mainDevice.OnCameraFrameReceived);

                        mainDevice.CurrentDevice = device;

                        DeviceList.Add(mainDevice);
                    }
                }
            }

            LogHelper.LogInfo("DeviceList add end , count :" + DeviceList.Count);
            // The license event is published only when at least one device exists.
            if (DeviceList.Count > 0)
            {
                bool isLisense = false;
                if (App.DevieStateEnum == DevieStateEnum.AP || App.DevieStateEnum == DevieStateEnum.STA)
                {
                    isLisense = true;
                }
                else
                {
                    if (!isLencenes)
                    {
                        isLisense = false;
                    }
                    else
                    {
                        isLisense = true;
                    }
                }

                LogHelper.LogInfo("Reset device the lencese is " + isLisense.ToString());
                EventAggregator<VideoLecenseChangedArg>.Instance.Publish(null, new VideoLecenseChangedArg() { IsLencense = isLisense });
            }
            LogHelper.LogInfo("Reset Device end");
        }

        /// <summary>
        /// Reopens the first device after a reset, but only when its key is 0. Resolution comes
        /// from the selected device if there is one, otherwise from the size saved by
        /// WriteLastsetting. One VID/PID pair always opens at 3840x2160. The device then becomes
        /// the selection and gets FrequencyCache.
        /// </summary>
        public void OpenCameraWithReset()
        {
            if (DeviceList.Count > 0)
            {
                int EVCamWidth = 0;
                int EVCamHeight = 0;
                MainDevice mainDevice = DeviceList.First();
                var device = mainDevice.CurrentDevice;
                if (device.Key == 0)
                {
                    LogHelper.LogInfo("Reset to open device");
                    // For this VID/PID pair, waits two seconds on the calling thread before
                    // opening.
                    if (device.VID.ToLower()=="2e5a" && device.PID.ToLower() == "0c1c")
                        Thread.Sleep(2000);

                    if(CurSelectedDevice == null)
                    {
                        EVCamWidth = LastSettingHelper.ReadValue<int>("Key_PreWidth");
                        EVCamHeight = LastSettingHelper.ReadValue<int>("Key_PreHeight");
                    }
                    else
                    {
                        EVCamWidth = CurSelectedDevice.CurrentResolution.Width;
                        EVCamHeight = CurSelectedDevice.CurrentResolution.Height;
                    } 

                    if (mainDevice.CurrentDevice.PID.ToLower() == "0b18" && mainDevice.CurrentDevice.VID.ToLower() == "2e5a")
                    {
                        mainDevice.OpenCamera(3840, 2160, 0);
                    }
                    else
                    {
                        mainDevice.OpenCamera(EVCamWidth, EVCamHeight, 0);
                    }

                    CurSelectedDevice = mainDevice;
                    mainDevice.SetFrequency(FrequencyCache);

                }
            }
        }

        /// <summary>
        /// Uninitialises the video manager and empties the list without releasing each device
        /// first.
        /// </summary>
        public void UnloadSDK(VideoManagerViewModel videoManager)
        {
            videoManager.UnInitVideoManager();

            if (DeviceList != null)
            {
                DeviceList.Clear();
            }
        }

        /// <summary>
        /// Reloads the sdk.
        /// </summary>
        /// <param name="videoManager">The video manager.</param>
        public void ReloadSDK(VideoManagerViewModel videoManager,int state, Action action)
        {
            // Registers the draw image type, then synchronously on the UI thread reinitialises the
            // service with state, clears DeviceList and rebuilds it using the saved MAC choice.
            // action runs after the dispatcher call returns, so it sees the rebuilt list; a null
            // action throws at that point.
            DeviceOpManager.RegisterDarwImageType();

            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    ViewModelLocator.GetInstance().IVideoManagerService.InitService(state);

                    DeviceList.Clear();

                    var list = videoManager.GetDeviceList();

                    int openDevKey = GetOpenIndex(list);

                    SetDeviceList(videoManager, list, openDevKey, false, false);
                });
            action.Invoke();
        }

        /// <summary>
        /// Created unsignalled. ReSetDevicesEvent sets it, and because it resets automatically,
        /// each WaitOne in Init or DeviceStateChanged consumes one signal.
        /// </summary>
        private AutoResetEvent resetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Switches the device connection mode. It returns at once when a reset is already running
        /// or the video manager is being updated. Otherwise it hides the video, then a worker
        /// thread closes and disposes every device, reinitialises the service with state, waits for
        /// the reset signal and fetches the new list. The rebuild and open then run asynchronously
        /// on the UI thread, preferring the device whose MAC equals macAdress, and publish video
        /// visibility and license state.
        /// </summary>
        public void DeviceStateChanged(VideoManagerViewModel videoManager, string macAdress, int state, DevieStateEnum devieState,bool isSepcail)
        {
            LogHelper.LogInfo("Start Changed Device");
            // Discards any earlier signal, so the worker waits for one raised after this reset
            // starts.
            resetEvent.Reset();
            LogHelper.LogInfo("resetEvent reset");


            if (IsResetDevice)
                return;

            if (DeviceOpManager.isUpdateVideoManager)
                return;

            // Drawing is stopped before the teardown begins.
            DeviceOpManager.IsDrawing = false;

            EventAggregator<DeviceStateChangedEventArg>.Instance.Publish(null, new DeviceStateChangedEventArg() { IsVideoShow = false,DevieState=devieState });

            Thread thread = new Thread(() =>
             {

                 // Set on the worker thread and cleared only at the end of the UI-thread callback,
                 // so further calls return early until the new list is open.
                 IsResetDevice = true;
                 foreach (MainDevice mainDevice in DeviceList)
                 {
                     // Only devices that have a last-opened device are closed.
                     if (mainDevice._lastDevice != null)
                     {
                         mainDevice.CloseCamera();
                     }
                 }

                 videoManager.UnInitVideoManager();
                 if (DeviceList != null)
                 {
                     // Each pass removes the element at index 0. With i=0 it removes it and i
                     // becomes -1; the loop then adds one and reads index 0 again, until the list
                     // is empty and the guard breaks. Each removed device is disposed.
                     for (int i = 0; i < DeviceList.Count; i++)
                     {
                         if (i > DeviceList.Count - 1)
                             break;

                         MainDevice mainDevice = DeviceList[i];
                         DeviceList.RemoveAt(i);
                         i--;
                         mainDevice.Dispose();
                         mainDevice = null;
                     }
                 }
                 LogHelper.LogInfo("clear Device list");
                 DeviceList.Clear();

                 DeviceOpManager.RegisterDarwImageType();
                 // res is kept for the license decision: outside AP and STA modes, a value of 1
                 // means unlicensed.
                 int res = ViewModelLocator.GetInstance().IVideoManagerService.InitService(state);
                 // Blocks the worker until ReSetDevicesEventArg is published, so GetDeviceList is
                 // read only after the SDK reports it is ready.
                 resetEvent.WaitOne();
                 LogHelper.LogInfo("Get Device list");
                 ObservableCollection<DeviceModel> list = videoManager.GetDeviceList();
                 Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                       {
                                                                           // Entries with an empty MAC never match, and key
                                                                           // stays 0 when no device has the requested MAC.
                                                                           DeviceModel device = list.FirstOrDefault(o => !string.IsNullOrEmpty(o.MacAddess) && o.MacAddess == macAdress);
                                                                           int key = 0;
                                                                           if (device != null)
                                                                           {
                                                                               key = device.Key;
                                                                           }
                                                                           // SetDeviceList opens the device with that key and
                                                                           // runs its login; isOpenDeviceStatus carries that
                                                                           // result into the checks below.
                                                                           bool isOpenDeviceStatus = SetDeviceList(videoManager, list, key, false,isSepcail);

                                                                           LogHelper.LogInfo("set device list end");

                                                                           if (DeviceList.Count > 0)
                                                                           {
                                                                               MainDevice mainDevice = null;
                                                                               if (devieState != DevieStateEnum.USB)
                                                                               {
                                                                                   // Falls back to the first device when no MAC
                                                                                   // matches.
                                                                                   mainDevice = DeviceList.FirstOrDefault(x => x.CurrentDevice.MacAddess == macAdress) ??
                                                                                                                        DeviceList.FirstOrDefault();

                                                                                   // A second login, and an open with width and height
                                                                                   // 0, happen only when the chosen device is not the
                                                                                   // one SetDeviceList already opened.
                                                                                   if (mainDevice.CurrentDevice.Key != key || App.DevieStateEnum == DevieStateEnum.USB)
                                                                                   {
                                                                                       Application.Current.Dispatcher.Invoke(() =>
                                                                                       {
                                                                                           isLogin = ShowLoginDialog(mainDevice.CurrentDevice);
                                                                                       });

                                                                                       if (isLogin)
                                                                                       {
                                                                                           isOpenDeviceStatus = mainDevice.OpenCamera(0, 0, 0);
                                                                                           CurSelectedDevice = mainDevice;
                                                                                       }
                                                                                       else
                                                                                       {
                                                                                           isOpenDeviceStatus = isLogin;
                                                                                       }
                                                                                   }
                                                                               }
                                                                               else
                                                                               {
                                                                                   // In USB mode the first device is opened with width
                                                                                   // and height 0 and selected, replacing the result
                                                                                   // from SetDeviceList.
                                                                                   mainDevice = DeviceList.First();
                                                                                   isOpenDeviceStatus = mainDevice.OpenCamera(0, 0, 0);
                                                                                   CurSelectedDevice = mainDevice;
                                                                               }
                                                                           }

                                                                           if (isOpenDeviceStatus)
                                                                           {
                                                                               EventAggregator<DeviceStateChangedEventArg>.Instance.Publish(null, new DeviceStateChangedEventArg() { IsVideoShow = true, DevieState = devieState });
                                                                           }
                                                                           else
                                                                           {
                                                                               // On failure the video stays hidden, and a
                                                                               // device-switch event is published with DeviceOpened
                                                                               // set to true.
                                                                               EventAggregator<DeviceStateChangedEventArg>.Instance.Publish(null, new DeviceStateChangedEventArg() { IsVideoShow = false, DevieState = devieState });
                                                                               EventAggregator<SwitchDeviceEventArgs>.Instance.Publish(null, new SwitchDeviceEventArgs() { DeviceOpened = true });
                                                                           }

                                                                           IsResetDevice = false;

                                                                           bool isLisense = false;
                                                                           // AP and STA modes count as licensed; other modes
                                                                           // are unlicensed only when InitService returned 1.
                                                                           if (devieState == DevieStateEnum.AP || devieState == DevieStateEnum.STA)
                                                                           {
                                                                               isLisense = true;
                                                                           }
                                                                           else
                                                                           {
                                                                               if (res == 1)
                                                                               {
                                                                                   isLisense = false;
                                                                               }
                                                                               else
                                                                               {
                                                                                   isLisense = true;
                                                                               }
                                                                           }

                                                                           LogHelper.LogInfo("The lecense:" + res.ToString());
                                                                           EventAggregator<VideoLecenseChangedArg>.Instance.Publish(null, new VideoLecenseChangedArg() { IsLencense = isLisense });

                                                                       }));
             });

            thread.Start();
        }

        /// <summary>
        /// Releases one waiter blocked in Init or DeviceStateChanged.
        /// </summary>
        private void ReSetDevicesEvent(object sender, ReSetDevicesEventArg e)
        {
            resetEvent.Set();
        }


        /// <summary>
        /// True while DeviceStateChanged or UnInit is rebuilding devices; DeviceStateChanged
        /// returns early while it is set.
        /// </summary>
        public bool IsResetDevice { get; set; }

        /// <summary>
        /// UnInit 
        /// </summary>
        public void UnInit(VideoManagerViewModel videoManager)
        {
            // Tears down all devices while IsResetDevice is set. It then resets the main and sub
            // scenes to empty device models with their frame callbacks reattached, and reloads the
            // device collection from the service on the UI thread. Exceptions are logged and
            // swallowed.
            try
            {
                IsResetDevice = true;
                if (DeviceList != null)
                {
                    foreach (MainDevice mainDevice in DeviceList)
                    {
                        mainDevice.ReleaseWorkingResource();
                        mainDevice._mainHandle2 -= new FrameReceivedHandle(mainDevice.OnCameraFrameReceived);
                    }
                }

                if (DeviceList != null)
                {
                    DeviceList.Clear();
                }

                videoManager.MainDeviceScene.CurrentDevice = new DeviceModel();
                videoManager.SubDevice.CurrentDevice = new DeviceModel();

                // The scenes' frame callbacks are assigned fresh, replacing any earlier delegate.
                videoManager.MainDeviceScene._mainHandle = new FrameReceivedHandle(videoManager.MainDeviceScene.OnMainCameraFrameReceived);
                videoManager.SubDevice._mainHandle = new FrameReceivedHandle(videoManager.SubDevice.OnSubCameraFrameReceived);

                var list = ViewModelLocator.GetInstance().IVideoManagerService.InitDeviceCollection();
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    videoManager.LoadDeviceList(list);
                });
                IsResetDevice = false;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("UnInit error:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Selects the first entry in the main scene's collection, enables it and opens it with
        /// width and height 0. Does nothing when the collection is empty.
        /// </summary>
        public void ReSetPreDevices(VideoManagerViewModel videoManager)
        {
            if (videoManager.MainDeviceScene.DeviceCollection.Count > 0)
            {
                videoManager.MainDeviceScene.CurrentDevice = videoManager.MainDeviceScene.DeviceCollection[0];
                videoManager.SetMainDeviceEnable();
                videoManager.MainDeviceScene.OpenCamera(0, 0, 0);
            }
        }
    }
}
