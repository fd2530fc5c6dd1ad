using System;
using System.Windows.Media;
using SoltaRix.Enums.VP;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    /// <summary>
    /// 画笔类型通知
    /// </summary>
    public class DarwTypeEventArg : EventArgs
    {
        #region 属性

        /// <summary>
        /// 画笔类型
        /// </summary>
        public SoltaRix.Enums.DrawTypeEnum DrawType { get; set; }

        /// <summary>
        /// 笔粗细度
        /// </summary>
        public double DrawSize { get; set; }

        /// <summary>
        /// 笔颜色
        /// </summary>
        public SolidColorBrush DrawColor { get; set; }

        /// <summary>
        /// 文本字体
        /// </summary>
        public FontFamily CurFontFamily { get; set; }

        /// <summary>
        /// 字体加粗
        /// </summary>
        public bool IsBold { get; set; }

        /// <summary>
        /// 字体倾斜
        /// </summary>
        public bool IsItalics { get; set; }

        /// <summary>
        /// 字体加下划线
        /// </summary>
        public bool IsUnderLine { get; set; }

        /// <summary>
        /// 消失状态
        /// </summary>
        public int DisappearTime { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        public double FontSize { get; set; }

        /// <summary>
        /// 描述信息
        /// </summary>
        public SetDrawParameterEnum DrawParameter { get; set; }
        #endregion
    }
}
