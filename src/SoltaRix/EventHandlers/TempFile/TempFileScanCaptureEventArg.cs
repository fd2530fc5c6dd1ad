using System;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 扫描捕获事件参数
    /// </summary>
    public class TempFileScanCaptureEventArg : EventArgs
    {
    }
}
