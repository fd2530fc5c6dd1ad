using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 释放热键的消息
    /// </summary>
    public class CustomHkCaptureEventArg : EventArgs
    {
    }
}
