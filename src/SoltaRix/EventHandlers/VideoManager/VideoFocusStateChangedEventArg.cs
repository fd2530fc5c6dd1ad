using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 视频聚焦通知前台UI状态
    /// </summary>
    public class VideoFocusStateChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 摄像头状态
        /// </summary>
        public FocusStateEnum State { get; set; }

        /// <summary>
        /// 对应实例的FormUid
        /// </summary>
        public string FormUid { get; set; }

        #endregion
    }
}
