using System;
using SoltaRix.Enums.VideoManager;

namespace SoltaRix.EventHandlers.VideoManager
{/// <summary>
    /// 视频模块工作中开始某一项操作前的事件参数
    /// </summary>
    public class VideoBeforeOptionEventArgs:EventArgs
    {
        #region 属性
        /// <summary>
        /// 之前当前视频管理器的状态
        /// </summary>
        public VideoManagerStatus Status { get; set; }

        #endregion
    }
}
