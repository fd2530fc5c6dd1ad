using System;
using System.Collections.Generic;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 语音播放完成或取消事件参数
    /// </summary>
    public class TempFileVoiceStateChangedEventArg : EventArgs
    {
        /// <summary>
        /// 路径集合
        /// </summary>
        public List<string> Paths { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Unlike the other flags here, this defaults to true. The tip stays visible unless
        /// something explicitly sets it false.
        /// </summary>
        private bool isVoiceTipCanVisible = true;
        /// <summary>
        /// 语音提示是否可见
        /// </summary>
        public bool IsVoiceTipCanVisible
        {
            get { return isVoiceTipCanVisible; }
            set { isVoiceTipCanVisible = value; }
        }
        /// <summary>
        /// 是否全局取消
        /// </summary>
        public bool IsCancelAll { get; set; }
    }
}
