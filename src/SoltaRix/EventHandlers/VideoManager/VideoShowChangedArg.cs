/*
 * Event payload with one boolean, IsShow, carrying a show or hide state.
 */
using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    public class VideoShowChangedArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; }
        #endregion
    }
}
