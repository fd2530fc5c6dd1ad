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
            singleInstance = new System.Threading.Mutex(true, SoftwareModel.Soft_Name, out bool isFirstInstance);
            if (!isFirstInstance)
            {
                Helpers.User32Helper.ActivateOtherWindow(SoftwareModel.Soft_Name);
                Shutdown();
                return;
            }

            Helpers.LastSettingHelper.LoadLastSetting();
            var locator = ViewModelLocator.GetInstance();
            Helpers.LanguageSetHelper.LoadCurrentLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name.ToLower());
            Helpers.SkinHelper.LoadSkin();

            var mainView = new Views.MainView();
            ViewModelLocator.MainViewInstance = mainView;
            mainView.DataContext = locator.CommonMainViewModel;
            mainView.SourceInitialized += (sender, args) => WriteWindowHandler(mainView);
            MainWindow = mainView;
            mainView.Show();
            ShowRegistration(mainView);

            var videoManagerService = locator.IVideoManagerService;
            System.Threading.Tasks.Task.Factory.StartNew(() => InitSDK(videoManagerService));
            Services.HeaderBar.CheckUpdateSvc.Instance.Start();
        }

        /// <summary>
        /// 界面加载完毕后初始化相机SDK,并在界面线程上发布结果
        /// </summary>
        private static void InitSDK(SoltaRix.Services.IVideoManagerService videoManagerService)
        {
            StartSing.WaitOne();
            IsOnInitSDK = true;
            LoadSDKRes = videoManagerService.InitService(ReadDeviceState());
            IsOnInitSDK = false;
            LogHelper.LogInfo("Init SDK result:" + LoadSDKRes);
            if (LoadSDKRes != 2)
            {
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
            string showKey = versionMode == Helpers.VersionEnum.IRIS ? "Key_IsShowIRIS" : "Key_IsShowGALVALIX";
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
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(WindowHandlerTxt));
            System.IO.File.WriteAllText(WindowHandlerTxt, new System.Windows.Interop.WindowInteropHelper(window).Handle.ToInt64().ToString());
        }

        #endregion
    }
}
