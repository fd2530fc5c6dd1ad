using System;

namespace SoltaRix.EventHandlers.TempFile
{
    /// <summary>
    /// 临时文件页面排序改变事件参数
    /// </summary>
    public class TempFileSortPageChangedEventArg : EventArgs
    {
    }
}
