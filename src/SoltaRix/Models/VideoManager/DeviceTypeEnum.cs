namespace SoltaRix.Models.VideoManager
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceTypeEnum
    {
        /// <summary>
        /// 主相机
        /// </summary>
        Main,

        /// <summary>
        /// 附属相机
        /// </summary>
        Deputy,

        /// <summary>
        /// 展台
        /// </summary>
        Certificate,

        /// <summary>
        /// 其他设备
        /// </summary>
        Other = 99
    }
}
