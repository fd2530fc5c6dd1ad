using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 发现无线设备通知的事件
    /// </summary>
    public class FindWIFIDeviceEventArgs : EventArgs
    {
        #region 属性
        /// <summary>
        /// 判断是初始化还是查找变化 0:初始化状态,1:变化时类型
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 设备的物理地址
        /// </summary>
        public string MacAddress { get; set; }
        /// <summary>
        /// 信息
        /// </summary>
        public string Message { get; set; }
        #endregion
    }
}
