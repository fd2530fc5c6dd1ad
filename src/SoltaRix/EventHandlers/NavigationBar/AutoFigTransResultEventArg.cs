using System;
using SoltaRix.Models.SubWindows;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 自动取词翻译结果返回事件参数
    /// </summary>
    public class AutoFigTransResultEventArg : EventArgs
    {
        /// <summary>
        /// 原文内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 返回的翻译结果
        /// </summary>
        public string Res { get; set; }

        /// <summary>
        /// 返回的翻译结果对象
        /// </summary>
        public TransResp ResModel { get; set; }
    }
}
