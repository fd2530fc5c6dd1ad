using System;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// VP界面导航选择器状态
    /// </summary>
    public class VPNavigationSelectedChangedArg : EventArgs
    {

        #region 属性

        /// <summary>
        /// 下一个状态
        /// </summary>
        public VPNavigationEnum NavigationEnum { get; set; }

        /// <summary>
        /// 上一个状态
        /// </summary>
        public VPNavigationEnum PreNavigationEum { get; set; }

        #endregion
    }
}
