using System;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件改变是否能够启用事件参数
    /// </summary>
    public class TempFileChangIsEnabledEventArg : EventArgs
    {
        /// <summary>
        /// new一个 临时文件改变是否能够启用事件参数
        /// </summary>
        public TempFileChangIsEnabledEventArg(string imagePath)
        {
            // Only the path is set here. IsEnabled stays false until the raiser or a handler
            // assigns it.
            this.ImagePath = imagePath;
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// 是否可以启用
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
