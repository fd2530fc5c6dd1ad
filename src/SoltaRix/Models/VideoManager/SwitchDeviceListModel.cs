namespace SoltaRix.Models.VideoManager
{
    using SoltaRix.Enums.VideoManager;
    using SoltaRix.Models.Navigation;

    /// <summary>
    /// 设备列表模式切换任务
    /// </summary>
    public class SwitchDeviceListModel
    {
        /// <summary>
        /// 结束切换线程
        /// </summary>
        public bool IsAbortThread { get; set; }

        /// <summary>
        /// 切换到的设备列表模式
        /// </summary>
        public DeviceListModelEnum ModelEnum { get; set; }

        /// <summary>
        /// 切换时的工具栏参数
        /// </summary>
        public ToolBarParameterModel ToolBarParameter { get; set; }
    }
}
