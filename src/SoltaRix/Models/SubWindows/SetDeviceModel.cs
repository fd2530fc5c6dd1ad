/*
 * Plain holder for one device's number, name, identifiers, connection state, network addresses and
 * hardware details. Its properties raise no change notification, so assignments made after binding
 * are not pushed to the view.
 */
namespace SoltaRix.Models.SubWindows
{
    /// <summary>
    /// 设置窗口中显示的一台设备
    /// </summary>
    public class SetDeviceModel
    {
        public int Num { get; set; }

        public string DeviceName { get; set; }

        public string DeviceId { get; set; }

        public bool IsConnected { get; set; }

        public string MacAddress { get; set; }

        public bool IsWifiDevice { get; set; }

        public string DeviceModelText { get; set; }

        public string Ip { get; set; }

        public string SerialNumber { get; set; }

        public string MaxResolution { get; set; }

        public string FirmwareVer { get; set; }
    }
}
