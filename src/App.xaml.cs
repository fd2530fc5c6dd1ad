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

        public static bool IsOnInitSDK { get; set; }

        /// <summary>
        /// SDK初始化结果:0成功,1无授权,2失败
        /// </summary>
        public static int LoadSDKRes { get; set; }

        public static bool IsUIFinlished { get; set; }

        public static System.Threading.EventWaitHandle StartSing { get; } = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);

        public static VisualizerTool.Enums.WifiMode WifiMode { get; set; }

        public static System.Collections.Generic.List<VisualizerTool.NetDevInfo> WifiDevInfos { get; set; } = new System.Collections.Generic.List<VisualizerTool.NetDevInfo>();

        public static int LaunchType { get; set; }

        /// <summary>
        /// 保存主窗口句柄的文件
        /// </summary>
        public static string WindowHandlerTxt { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SoltaRix", "WindowHandler.txt");

        #endregion

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var mainView = new Views.MainView();
            MainWindow = mainView;
            mainView.Show();
        }
    }
}
