using System;
using SoltaRix.Models.VideoManager;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 视频格式切换
    /// </summary>
    class VideoCurrentFormatChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 当前摄像头格式模型
        /// </summary>
        public VideoFormatModel CurVideoFormatModel { get; set; }
        #endregion
    }
}
