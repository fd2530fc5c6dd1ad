using System;

using SoltaRix.Models;

namespace SoltaRix.EventHandlers.HeaderBar
{
    /// <summary>
    /// 升级事件参数
    /// </summary>
    public class AutoUpdateEventArg : EventArgs
    {
        /// <summary>
        /// 升级信息
        /// </summary>
        public UpdateInfo updateInfo { get; set; }

        /// <summary>
        /// 升级描述
        /// </summary>
        public string UpdateDesc { get; set; }
    }
}
