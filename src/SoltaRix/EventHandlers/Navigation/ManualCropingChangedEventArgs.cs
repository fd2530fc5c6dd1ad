using System;

namespace SoltaRix.EventHandlers.Navigation
{
    /// <summary>
    /// 手动裁剪发生改变
    /// </summary>
    public class ManualCropingChangedEventArgs : EventArgs
    {
        #region 属性

        /// <summary>
        /// 手动裁剪的类型
        /// </summary>
        public SoltaRix.Enums.CroppingEnum Cropping { get; set; }

        #endregion
    }
}
