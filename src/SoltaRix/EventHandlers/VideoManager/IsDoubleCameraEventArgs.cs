using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 获取，设置AMS摄像头类型
    /// </summary>
    public class IsDoubleCameraEventArgs : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否是双摄像头
        /// </summary>
        public bool IsDoubleCamera { get; set; }
        #endregion
    }
}
