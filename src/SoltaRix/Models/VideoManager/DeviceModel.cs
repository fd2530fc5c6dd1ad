/*
 * Describes one camera device: its SDK index, name, type and mode, VID and PID, serial number,
 * camera and lens models, firmware, and network login, address and WLAN type. The identity values
 * have private setters, so whichever constructor created the object fixes them for good. Only
 * DeviceName, UserName, Password and IsFocusAvailability can change afterwards, and each of those
 * raises PropertyChanged when set.
 */
namespace SoltaRix.Models.VideoManager
{
    using MToolKit.MVVM.Framework;

    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceModel : ObservableObject
    {
        #region 成员变量
        /// <summary>
        /// The backing fields start as empty strings, so the parameterless constructor never
        /// exposes null for the name or the credentials.
        /// </summary>
        private string deviceName = string.Empty;
        private string userName = string.Empty;
        private string password = string.Empty;
        private bool isFocusAvailability;
        #endregion

        #region 构造函数
        /// <summary>
        /// 空设备
        /// </summary>
        public DeviceModel()
        {
            // Key -1 marks an empty device rather than an SDK index. DeviceType, CameraMode and
            // WlanType keep their enum zero values.
            Key = -1;
            VID = string.Empty;
            PID = string.Empty;
            SN = string.Empty;
            CameraModel = string.Empty;
            LensModel = string.Empty;
            FirmwareVersion = string.Empty;
            IP = string.Empty;
            MacAddess = string.Empty;
        }

        /// <summary>
        /// SDK枚举到的设备
        /// </summary>
        public DeviceModel(int key, string name, DeviceTypeEnum deviceType, CameraModeEnum cameraMode, string vid, string pid, string sn,
            string cameraModel, string lensModel, string firmwareVersion, string userName, string password, string ip, string mac, WlanTypeEnum wlanType)
        {
            // Arguments are stored exactly as given, null included, so strings on devices built
            // here may be null despite the empty-string defaults. Fields are set directly, so no
            // notifications are raised.
            Key = key;
            deviceName = name;
            DeviceType = deviceType;
            CameraMode = cameraMode;
            VID = vid;
            PID = pid;
            SN = sn;
            CameraModel = cameraModel;
            LensModel = lensModel;
            FirmwareVersion = firmwareVersion;
            this.userName = userName;
            this.password = password;
            IP = ip;
            MacAddess = mac;
            WlanType = wlanType;
        }
        #endregion

        #region 属性
        /// <summary>
        /// SDK中的设备下标
        /// </summary>
        public int Key { get; private set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                deviceName = value;
                RaisePropertyChanged("DeviceName");
            }
        }

        public DeviceTypeEnum DeviceType { get; private set; }

        public CameraModeEnum CameraMode { get; private set; }

        public string VID { get; private set; }

        public string PID { get; private set; }

        public string SN { get; private set; }

        public string CameraModel { get; private set; }

        public string LensModel { get; private set; }

        public string FirmwareVersion { get; private set; }

        /// <summary>
        /// 网络设备账户
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// 网络设备密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// IP and MacAddess cannot change after construction, so a different network address needs
        /// a new DeviceModel.
        /// </summary>
        public string IP { get; private set; }

        public string MacAddess { get; private set; }

        public WlanTypeEnum WlanType { get; private set; }

        /// <summary>
        /// 是否支持对焦(打开设备时由FocusAtOnce配置得出)
        /// </summary>
        public bool IsFocusAvailability
        {
            get { return isFocusAvailability; }
            set
            {
                isFocusAvailability = value;
                RaisePropertyChanged("IsFocusAvailability");
            }
        }
        #endregion
    }
}
