using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 添加马赛克
    /// </summary>
    public class AddMosaicChangedEventArgs : EventArgs
    {
        #region 属性
        /// <summary>
        /// 是否添加马赛克
        /// </summary>
        public bool IsAdd { get; set; }
        /// <summary>
        /// 切换文件的GUID
        /// </summary>
        public string ControlGUID { get; set; }
        #endregion
    }
}
