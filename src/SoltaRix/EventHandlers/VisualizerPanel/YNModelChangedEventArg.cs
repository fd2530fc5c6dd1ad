using System;
using SoltaRix.Enums.VideoManager;
using SoltaRix.Models.Navigation;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 远近镜模式改变
    /// </summary>
    public class YNModelChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 操作导航的工具模型
        /// </summary>
        public ToolBarParameterModel ToolBarParameter { get; set; }

        /// <summary>
        /// 更改远近模式状态
        /// </summary>
        public DeviceListModelEnum ModelEnum { get; set; }
        #endregion
    }
}
