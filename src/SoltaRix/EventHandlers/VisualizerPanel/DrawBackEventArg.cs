using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 回退上一笔绘制
    /// </summary>
    public class DrawBackEventArg : EventArgs
    {
    }
}
