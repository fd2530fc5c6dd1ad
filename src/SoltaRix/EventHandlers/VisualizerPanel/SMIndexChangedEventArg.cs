using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// Index and AllCount are plain ints. Nothing checks that Index lies within AllCount, and the
    /// path may be null.
    /// </summary>
    public class SMIndexChangedEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 子摄像头
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 全部
        /// </summary>
        public int AllCount { get; set; }

        /// <summary>
        /// 当前索引
        /// </summary>
        public string CurrentImagePath { get; set; }

        #endregion
    }
}
