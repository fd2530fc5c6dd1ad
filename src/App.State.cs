using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using MToolkit.Log;
using Newtonsoft.Json;
using SoltaRix.Enums;
using SoltaRix.Models;

namespace SoltaRix
{
    /// <summary>
    /// 程序的静态状态(启动过程在 App.xaml.cs)
    /// </summary>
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
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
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
    }
}
