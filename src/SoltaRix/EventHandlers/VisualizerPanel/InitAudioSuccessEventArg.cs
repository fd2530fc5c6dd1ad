using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 初始化音频成功的时候，发送通知
    /// </summary>
    public class InitAudioSuccessEventArg:EventArgs
    {
    }
}
