using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 退出教材封面模式事件参数
    /// </summary>
    public class ExitBookCoverModelEventArg:EventArgs
    {
    }
}
