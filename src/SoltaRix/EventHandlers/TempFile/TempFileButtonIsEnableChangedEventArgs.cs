using System;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件按钮是否启用改变后事件参数
    /// </summary>
    public class TempFileButtonIsEnableChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 清除按钮是否启用
        /// </summary>
        public bool ClearButtonIsEnable { get; set; }

        /// <summary>
        /// 功能按钮是否启用
        /// </summary>
        public bool FunctionButtonIsEnable { get; set; }
    }
}
