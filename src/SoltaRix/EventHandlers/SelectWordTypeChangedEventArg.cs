using System;

namespace SoltaRix.EventHandlers
{
    /// <summary>
    /// 框选模式变化
    /// </summary>
    public class SelectWordTypeChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 框选模式
        /// </summary>
        public SoltaRix.Enums.NavigationBar.SelectWordEnum SelectWordType { get; set; }

        #endregion
    }
}
