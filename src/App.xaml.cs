/*
 * Holds the application's process-wide static state and runs startup. A named mutex keeps a single
 * instance running. Startup then restores the last settings and the device connection mode, builds
 * and shows the main window, and starts camera SDK initialisation on a background task. That task
 * blocks on StartSing, calls the video manager service, and stores the result in LoadSDKRes. It
 * then sets InitSDKSing so other threads can wait for the result, and publishes a
 * device-initialised event on the UI thread unless the result is 2. GetSystemConfig posts a JSON
 * request to a server and returns null on any failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Windows;
using SoltaRix.ViewModels;
using MToolKit.MVVM.Framework;
using CmOcrService;
using CmConvertService;
using Ionic.Zip;
using MToolKit.MVVM;
using MToolkit.Controls;
using MToolkit.Log;
using SoltaRix.Enums;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Models;

namespace SoltaRix
{
    public partial class App
    {
        #region 程序的静态状态

        /// <summary>
        /// 软件配置(Configuration\SoftwareModel.xml),在资源加载之前读取
        /// </summary>
        public static SoftwareModel SoftwareModel { get; private set; } = SoftwareModel.Load();

        /// <summary>
        /// 视频的显示方式
        /// </summary>
        public static SRenderMode RenderMode { get; private set; } = SoftwareModel.RenderMode;

        /// <summary>
        /// 设备的连接状态
        /// </summary>
        public static Enums.VP.DevieStateEnum DevieStateEnum { get; set; }

        public static bool IsClosing { get; set; }

        /// <summary>
        /// InitSDK sets this true just before InitService and false right after it returns, so it
        /// reads false both before initialisation starts and after it finishes.
        /// </summary>
        public static bool IsOnInitSDK { get; set; }

        /// <summary>
        /// SDK初始化结果:0成功,1无授权,2失败
        /// </summary>
        public static int LoadSDKRes { get; set; }

        public static bool IsUIFinlished { get; set; }

        /// <summary>
        /// Manual-reset and created unsignalled. InitSDK blocks on it before touching the SDK, so
        /// initialisation cannot begin until it is set. Once set it stays set, and any later
        /// waiters pass straight through.
        /// </summary>
        public static System.Threading.EventWaitHandle StartSing { get; } = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);

        /// <summary>
        /// SDK初始化返回(LoadSDKRes已赋值)后置位
        /// </summary>
        public static System.Threading.EventWaitHandle InitSDKSing { get; } = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);

        public static VisualizerTool.Enums.WifiMode WifiMode { get; set; }

        public static System.Collections.Generic.List<VisualizerTool.NetDevInfo> WifiDevInfos { get; set; } = new System.Collections.Generic.List<VisualizerTool.NetDevInfo>();

        public static int LaunchType { get; set; }

        /// <summary>
        /// 保存主窗口句柄的文件
        /// </summary>
        public static string WindowHandlerTxt { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SoltaRix", "WindowHandler.txt");

        #endregion

        #region 设备与服务器

        /// <summary>
        /// 本机的MAC地址,发送给服务器
        /// </summary>
        public static string MacString { get; } = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(n => n.GetPhysicalAddress().ToString())
            .FirstOrDefault(m => !string.IsNullOrEmpty(m)) ?? string.Empty;

        /// <summary>
        /// 初始化SDK的查找方式:1 USB,2 Wi-Fi
        /// </summary>
        public static int ReadDeviceState()
        {
            // Anything other than USB maps to 2, the Wi-Fi search.
            return DevieStateEnum == Enums.VP.DevieStateEnum.USB ? 1 : 2;
        }

        /// <summary>
        /// 向服务器(POST GetSystemConfigReq)读取系统配置(升级地址),失败时返回null
        /// </summary>
        public static GetSystemConfigResp GetSystemConfig(string url, string lang, string mac)
        {
            try
            {
                var request = new GetSystemConfigReq { language = lang, mac = mac };
                using (var client = new WebClient())
                {
                    // The body is JSON text, so the content type must be set before UploadString,
                    // which sends a POST by default.
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // Serialises the request, posts it, and deserialises the reply. A network
                    // error or malformed JSON throws and ends up in the catch below.
                    return JsonConvert.DeserializeObject<GetSystemConfigResp>(client.UploadString(url, JsonConvert.SerializeObject(request)));
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
                return null;
            }
        }

        #endregion

        #region 启动

        /// <summary>
        /// 只允许运行一个实例
        /// </summary>
        private static System.Threading.Mutex singleInstance;

        /// <summary>
        /// 启动:单实例、上次设置、Locator(注册服务)、语言与皮肤、主窗口,然后在后台初始化相机SDK并检查更新
        /// (软件配置 SoftwareModel 在资源加载之前已读取)
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The mutex is named after Soft_Name and created already owned. isFirstInstance is
            // false when another process already holds that name. Keeping it in a static field
            // holds it for the life of the process.
            singleInstance = new System.Threading.Mutex(true, SoftwareModel.Soft_Name, out bool isFirstInstance);
            if (!isFirstInstance)
            {
                // A second instance only brings the existing window forward and exits, before any
                // settings are loaded or windows are created.
                Helpers.User32Helper.ActivateOtherWindow(SoftwareModel.Soft_Name);
                Shutdown();
                return;
            }

            Helpers.LastSettingHelper.LoadLastSetting();
            // Runs after LoadLastSetting. The restored mode later decides whether InitSDK searches
            // over USB or Wi-Fi.
            DevieStateEnum = Helpers.LastSettingHelper.ReadValue<Enums.VP.DevieStateEnum>("Key_DeviceStateModel");
            var locator = ViewModelLocator.GetInstance();
            Helpers.LanguageSetHelper.LoadCurrentLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name.ToLower());
            Helpers.SkinHelper.LoadSkin();

            var mainView = new Views.MainView();
            ViewModelLocator.MainViewInstance = mainView;
            mainView.DataContext = locator.CommonMainViewModel;
            // A WPF window has no native handle until SourceInitialized, so the handle file is
            // written from that event and not here.
            mainView.SourceInitialized += (sender, args) => WriteWindowHandler(mainView);
            MainWindow = mainView;
            mainView.Show();
            // The registration window is given the main window as Owner, which WPF allows only
            // once the owner has been shown, so this must follow Show().
            ShowRegistration(mainView);

            var videoManagerService = locator.IVideoManagerService;
            // InitSDK blocks on StartSing, so it runs as a background task to keep startup from
            // stalling.
            System.Threading.Tasks.Task.Factory.StartNew(() => InitSDK(videoManagerService));
            Services.HeaderBar.CheckUpdateSvc.Instance.Start();
        }

        /// <summary>
        /// 界面加载完毕后初始化相机SDK,并在界面线程上发布结果
        /// </summary>
        private static void InitSDK(SoltaRix.Services.IVideoManagerService videoManagerService)
        {
            // Blocks indefinitely until StartSing is set.
            StartSing.WaitOne();
            IsOnInitSDK = true;
            // ReadDeviceState passes 1 for USB or 2 for Wi-Fi, based on the restored
            // DevieStateEnum.
            LoadSDKRes = videoManagerService.InitService(ReadDeviceState());
            IsOnInitSDK = false;
            // Set only after LoadSDKRes is stored, so a thread waiting on InitSDKSing reads the
            // final result.
            InitSDKSing.Set();
            LogHelper.LogInfo("Init SDK result:" + LoadSDKRes);
            // Any result other than 2, including 1, publishes the event.
            if (LoadSDKRes != 2)
            {
                // Invoke runs the publish synchronously on the UI thread so subscribers can touch
                // UI objects; the background task waits until they finish.
                Current.Dispatcher.Invoke(new System.Action(() =>
                    EventAggregator<DeviceInitSucessEventArg>.Instance.Publish(null, new DeviceInitSucessEventArg())));
            }
        }

        /// <summary>
        /// IRIS/GALVALIX版本:未选“不再显示”时打开注册提醒
        /// </summary>
        private static void ShowRegistration(Window owner)
        {
            var versionMode = Helpers.VersionHelper.GetVersionMode();
            // Any mode other than IRIS reads the GALVALIX key.
            string showKey = versionMode == Helpers.VersionEnum.IRIS ? "Key_IsShowIRIS" : "Key_IsShowGALVALIX";
            // NONE returns first. A stored 0 suppresses the reminder; any other value shows it.
            if (versionMode == Helpers.VersionEnum.NONE || Helpers.LastSettingHelper.ReadValue<int>(showKey) == 0)
                return;
            var registration = new Views.SubWindows.RegistrationView();
            registration.Owner = owner;
            registration.DataContext = ViewModelLocator.GetInstance().RegistrationViewModel;
            registration.Show();
        }

        /// <summary>
        /// 保存主窗口句柄,供第二个实例激活本窗口
        /// </summary>
        private static void WriteWindowHandler(Window window)
        {
            // Creates the temp subfolder if it is missing, because WriteAllText does not create
            // directories.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(WindowHandlerTxt));
            // The handle is written as a decimal 64-bit number, overwriting any earlier file.
            System.IO.File.WriteAllText(WindowHandlerTxt, new System.Windows.Interop.WindowInteropHelper(window).Handle.ToInt64().ToString());
        }

        #endregion
    }
}
