using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 当书照片张数改变
    /// </summary>
    public class SMShotCountChangedEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 图片路径
        /// </summary>
        public string ImgPath { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 照片总数
        /// </summary>
        public int AllCount { get; set; }

        /// <summary>
        /// 当前照片
        /// </summary>
        public int CurrentIndex { get; set; }

        #endregion
    }
}
