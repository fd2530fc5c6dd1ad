using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 图片复印导出结果 进度事件参数
    /// </summary>
    public class ReportProcessEventArgs : EventArgs
    {

    }
}
