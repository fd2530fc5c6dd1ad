/*
 * An ink stroke rendered as a closed, unfilled polyline through its stylus points. The pen uses
 * the drawing attributes' color and width and this stroke's DashStyle, falling back to solid when
 * DashStyle is null.
 */
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 圈选框笔画：按 DashStyle 画虚线轮廓
    /// </summary>
    public class LassoStroke : Stroke
    {
        public LassoStroke(StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes)
            : base(stylusPoints, drawingAttributes)
        {
        }

        /// <summary>
        /// 虚线样式
        /// </summary>
        public DashStyle DashStyle { get; set; }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            // An empty stroke draws nothing, since BeginFigure needs a first point.
            if (StylusPoints.Count == 0) return;
            var pen = new Pen(new SolidColorBrush(drawingAttributes.Color), drawingAttributes.Width)
            {
                DashStyle = DashStyle ?? DashStyles.Solid
            };
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                // isFilled false and isClosed true: the figure is joined back from the last point
                // to the first.
                ctx.BeginFigure((System.Windows.Point)StylusPoints[0], false, true);
                for (int i = 1; i < StylusPoints.Count; i++)
                {
                    // isStroked true and isSmoothJoin false, giving sharp corners between
                    // segments.
                    ctx.LineTo((System.Windows.Point)StylusPoints[i], true, false);
                }
            }
            // A null brush draws only the outline. Color and width come from the drawingAttributes
            // parameter, not the stroke's own DrawingAttributes property.
            drawingContext.DrawGeometry(null, pen, geometry);
        }
    }
}
