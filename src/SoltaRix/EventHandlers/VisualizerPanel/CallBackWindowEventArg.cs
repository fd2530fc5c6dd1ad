using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 回调窗体事件向Video中发送事件通知
    /// </summary>
    public class CallBackWindowEventArg : EventArgs
    {
        #region 属性

        #endregion
    }
}
