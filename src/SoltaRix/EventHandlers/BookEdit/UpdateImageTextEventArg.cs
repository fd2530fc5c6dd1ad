using System;

namespace SoltaRix.EventHandlers.BookEdit
{
    /// <summary>
    /// 更新图块附加文本事件 最后会通知图片框重绘事件参数
    /// </summary>
    public class UpdateImageTextEventArg : EventArgs
    {
        /// <summary>
        /// 图片文件名
        /// </summary>
        public string FileName { get; set; }
    }
}
