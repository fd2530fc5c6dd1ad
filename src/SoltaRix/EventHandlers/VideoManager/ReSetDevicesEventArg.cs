using System;
using System.Collections.Generic;
using SoltaRix.ViewModels.VideoManager;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 重新获取设备列表
    /// </summary>
    public class ReSetDevicesEventArg :EventArgs
    {
        #region 属性
        /// <summary>
        /// 视频是否在播放状态
        /// </summary>
        public bool IsVideoShowing { get; set; }

        /// <summary>
        /// 当前设备列表
        /// </summary>
        public List<MainDevice> Devices { get; set; }

        /// <summary>
        /// 后续添加的回调
        /// </summary>
        public Action action { get; set; }
        #endregion
    }
}
