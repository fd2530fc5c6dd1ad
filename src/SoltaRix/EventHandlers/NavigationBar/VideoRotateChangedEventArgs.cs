using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 更新视频旋转事件
    /// </summary>
    public class VideoRotateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 表示视频保留至小数点两位的 旋转角度
        /// </summary>
        public double Rotate { get; set; }
    }
}
