using System;
using System.Windows;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 实物摄像头更改事件
    /// </summary>
    public class SubCameraChangedEventArgs : System.EventArgs
    {
        #region 属性

        /// <summary>
        /// 实物摄像头的显示
        /// </summary>
        public Visibility Visibility { get; set; }

        #endregion
    }
}
