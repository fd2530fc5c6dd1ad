using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 当书模式正在执行的时候，关闭主界面，发送的是否窗口已经关闭的通知
    /// </summary>
    public class CloseMainWhenBookIsExcuteEventArgs : System.EventArgs
    {
    }
}
