using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    ///  从高拍仪预览捕获图像的事件参数
    ///  1，前进、后退按钮触发
    ///  2，减号、除号触发
    ///  3，指纹按钮触发
    ///  4，热键前进捕获、后退按钮触发
    /// </summary>
    public class CaptureStatusChangedEventArg : EventArgs
    {
        public CaptureStatusChangedEventArg()
        {
            // This explicit false matches the bool default. AI capture stays off unless the raiser
            // sets it after construction.
            IsAiCapture = false;
        }
        /// <summary>
        /// 视频捕获中
        /// </summary>
        public bool IsVideoing { get; set; }

        /// <summary>
        /// 是否开始执行 截图操作
        /// </summary>
        public bool IsBegin { get; set; }

        /// <summary>
        /// 是否开始执行 AI 智能拍摄
        /// </summary>
        public bool IsAiCapture { get; set; }
    }
}
