using System;
using SoltaRix.Models.SubWindows;

namespace SoltaRix.EventHandlers.Translator
{
    /// <summary>
    /// 添加到 Word 文档 事件参数
    /// </summary>
    public class AddToWordTxtEventArg : EventArgs
    {
        /// <summary>
        /// 原文
        /// </summary>
        public string SrcContent { get; set; }

        /// <summary>
        /// 返回的翻译结果
        /// </summary>
        public TransResp TransModel { get; set; }

        /// <summary>
        /// 返回的翻译结果 目前原始 Json 串
        /// </summary>
        public string JsonContent { get; set; }

        /// <summary>
        /// Adds nothing beyond the default. SrcContent, TransModel and JsonContent are all left for
        /// the raiser to assign.
        /// </summary>
        public AddToWordTxtEventArg()
            : base()
        {
        }
    }
}
