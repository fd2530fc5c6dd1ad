namespace SoltaRix.Enums.VideoManager
{
    /// <summary>
    /// 设备列表模式
    /// </summary>
    public enum DeviceListModelEnum
    {
        /// <summary>
        /// 正常显示
        /// </summary>
        Normal,

        /// <summary>
        /// 列表显示
        /// </summary>
        ListModel,
    } 
}
