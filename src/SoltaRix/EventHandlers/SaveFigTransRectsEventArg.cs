using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 图片切换事件
    /// </summary>
    public class SaveFigTransRectsEventArg : EventArgs
    {
    }
}
