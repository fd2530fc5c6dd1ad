using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 录制视频状态事件参数
    /// </summary>
    public class VideoRecordStatusChangedEventArg : EventArgs
    {
        /// <summary>
        /// 表示 开始视频录制
        /// </summary>
        public bool IsBegin { get; set; }

        /// <summary>
        /// 视频保存路径
        /// </summary>
        public string VideoRecordingPath { get; set; }
    }
}
