using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 预览上可拖动的裁切/打码框:四个角点和放框的画布(模板中的 PART_CanvasLayout)
    /// </summary>
    [TemplatePart(Name = "PART_CanvasLayout", Type = typeof(Canvas))]
    public class CroppingControl : Control
    {
        #region Properties

        /// <summary>
        /// 放框的画布
        /// </summary>
        public Canvas CanvasLayout { get; private set; }

        /// <summary>
        /// 框的LeftTop点 X
        /// </summary>
        public double LeftTopPointX { get; set; }

        /// <summary>
        /// 框的LeftTop点 Y
        /// </summary>
        public double LeftTopPointY { get; set; }

        /// <summary>
        /// 框的RightTop点 X
        /// </summary>
        public double RightTopPointX { get; set; }

        /// <summary>
        /// 框的RightTop点 Y
        /// </summary>
        public double RightTopPointY { get; set; }

        /// <summary>
        /// 框的RightBottom点 X
        /// </summary>
        public double RightBottomPointX { get; set; }

        /// <summary>
        /// 框的RightBottom点 Y
        /// </summary>
        public double RightBottomPointY { get; set; }

        /// <summary>
        /// 框的LeftBottom点 X
        /// </summary>
        public double LeftBottomPointX { get; set; }

        /// <summary>
        /// 框的LeftBottom点 Y
        /// </summary>
        public double LeftBottomPointY { get; set; }

        #endregion

        #region Method

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            CanvasLayout = GetTemplateChild("PART_CanvasLayout") as Canvas;
        }

        #endregion
    }
}
