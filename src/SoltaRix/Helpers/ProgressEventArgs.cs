using System;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// IOProgressHandler 的事件参数
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
    }
}
