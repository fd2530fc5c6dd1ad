/*
 * Event payload with one boolean, IsLencense, whose comment describes an expiry state.
 */
using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    public class VideoLecenseChangedArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 是否到期
        /// </summary>
        public bool IsLencense { get; set; }

        #endregion
    }
}
