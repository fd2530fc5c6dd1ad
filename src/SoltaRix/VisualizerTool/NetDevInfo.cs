/*
 * A plain settable data holder for one discovered network device: its identifiers, network address
 * and login credentials. It has no behaviour of its own.
 */
namespace SoltaRix.VisualizerTool
{
    /// <summary>
    /// 搜索到的网络(WiFi)设备信息
    /// </summary>
    public class NetDevInfo
    {
        public int DeviceIndex { get; set; }

        public string DevName { get; set; }

        public string Vid { get; set; }

        public string Pid { get; set; }

        public string Ip { get; set; }

        public string WlanMode { get; set; }

        public string MacAddress { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
