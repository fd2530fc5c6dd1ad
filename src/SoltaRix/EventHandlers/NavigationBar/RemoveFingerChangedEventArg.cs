using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 去手指改变事件参数
    /// </summary>
    public class RemoveFingerChangedEventArg : EventArgs
    {
        /// <summary>
        /// 是否去手指
        /// </summary>
        public bool IsRemoveFinger { get; set; }
    }
}
