using System;

namespace SoltaRix.EventHandlers.ShareImage
{
    /// <summary>
    /// 分享图片到云端处理结束事件
    /// </summary>
    public class ShareImageEndEventArg : EventArgs
    {
        /// <summary>
        /// 二维码路径
        /// </summary>
        public string QrFilePath { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        public string UrlLink { get; set; }
    }
}
