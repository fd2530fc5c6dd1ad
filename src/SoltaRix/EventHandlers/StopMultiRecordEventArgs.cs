using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 停止录像的事件
    /// </summary>
    public class StopMultiRecordEventArgs:EventArgs
    {
    }
}
