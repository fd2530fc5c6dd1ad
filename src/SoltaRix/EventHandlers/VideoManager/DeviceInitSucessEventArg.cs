using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 设备初始化成功
    /// </summary>
    public class DeviceInitSucessEventArg : EventArgs
    {
    }
}
