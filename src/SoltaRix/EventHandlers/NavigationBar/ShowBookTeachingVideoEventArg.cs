using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 展示教材教学引导视频事件参数
    /// </summary>
    public class ShowBookTeachingVideoEventArg : EventArgs
    {
    }
}
