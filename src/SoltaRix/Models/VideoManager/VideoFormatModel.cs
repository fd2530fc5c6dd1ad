namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// 视频格式
    /// </summary>
    public class VideoFormatModel
    {
        public VideoFormatModel(int key, string formatName, DeviceModel device)
        {
            Key = key;
            FormatName = formatName;
            Device = device;
        }

        /// <summary>
        /// 格式下标
        /// </summary>
        public int Key { get; private set; }

        /// <summary>
        /// 格式名称(MJPG, YUY2, H.264...)
        /// </summary>
        public string FormatName { get; private set; }

        /// <summary>
        /// 所属设备
        /// </summary>
        public DeviceModel Device { get; private set; }
    }
}
