using System;

namespace SoltaRix.EventHandlers.BookEdit
{
    /// <summary>
    /// TTS发音完成后 自动发生的事件参数
    /// </summary>
    public class TTSSpeakerComplatedEventArg : EventArgs
    {
    }
}
