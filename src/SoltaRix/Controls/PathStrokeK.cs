/*
 * A WPF ink stroke that paints its own path. It draws a round-capped polyline through its stylus
 * points, dashed for kinds 3 and 7, and adds filled arrowheads at the end for kind 1 or at both
 * ends for kind 2. AddPoints lets the path follow the pointer, and SetColor and SetSize update the
 * fields that DrawCore reads, then invalidate the stroke so it repaints.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 自绘路径笔画：1 箭头，2 双向箭头，3 虚线，7 圈选(虚线，逐点增加)
    /// </summary>
    public class PathStrokeK : Stroke
    {
        #region 字段

        private Color color;
        private double size;
        /// <summary>
        /// Any kind other than 1, 2, 3 or 7 draws a plain solid line with no arrowheads, and
        /// AddPoints treats it as a straight line.
        /// </summary>
        private readonly int kind;

        #endregion

        #region 构造

        public PathStrokeK(StylusPointCollection stylusPoints, Color color, int kind, double width)
            : base(stylusPoints)
        {
            this.kind = kind;
            // Going through SetColor and SetSize means the fields that DrawCore reads and the base
            // DrawingAttributes agree from the start.
            SetColor(color);
            SetSize(width);
        }

        #endregion

        #region 方法

        /// <summary>
        /// 增加一个点：圈选时追加，直线类替换终点
        /// </summary>
        /// <param name="point"></param>
        public void AddPoints(StylusPoint point)
        {
            // Example: points A,B plus C become A,C, and a lone A plus C becomes A,C. For kind 7,
            // A,B plus C becomes A,B,C.
            if (kind != 7 && StylusPoints.Count > 1)
            {
                StylusPoints.RemoveAt(StylusPoints.Count - 1);
            }
            StylusPoints.Add(point);
        }

        /// <summary>
        /// 设置线宽
        /// </summary>
        /// <param name="width"></param>
        public void SetSize(double width)
        {
            size = width;
            // The raw width stays in size. A width of 0 is drawn with the 1-unit fallback, but it
            // still gives an arrowhead length of 10 + 0 * 3 = 10.
            DrawingAttributes.Width = DrawingAttributes.Height = width > 0 ? width : 1;
            OnInvalidated(EventArgs.Empty);
        }

        /// <summary>
        /// 设置颜色
        /// </summary>
        /// <param name="newColor"></param>
        public void SetColor(Color newColor)
        {
            color = newColor;
            DrawingAttributes.Color = newColor;
            OnInvalidated(EventArgs.Empty);
        }

        protected override void DrawCore(DrawingContext drawingContext, DrawingAttributes drawingAttributes)
        {
            if (StylusPoints.Count == 0) return;
            var brush = new SolidColorBrush(color);
            var pen = new Pen(brush, size > 0 ? size : 1) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round, LineJoin = PenLineJoin.Round };
            if (kind == 3 || kind == 7)
            {
                pen.DashStyle = DashStyles.Dash;
            }
            var geometry = new StreamGeometry();
            using (var ctx = geometry.Open())
            {
                // The points form one open, unfilled figure. With a single point the figure has no
                // segments and shows nothing.
                ctx.BeginFigure((Point)StylusPoints[0], false, false);
                for (int i = 1; i < StylusPoints.Count; i++)
                {
                    ctx.LineTo((Point)StylusPoints[i], true, true);
                }
            }
            drawingContext.DrawGeometry(null, pen, geometry);
            if (StylusPoints.Count < 2) return;
            Point start = (Point)StylusPoints[0];
            // The arrow direction comes only from the first and last points, not from the final
            // segment. For kind 2 the second call swaps them so a head also sits on the start
            // point.
            Point end = (Point)StylusPoints[StylusPoints.Count - 1];
            if (kind == 1 || kind == 2)
            {
                DrawArrowHead(drawingContext, brush, pen, start, end);
            }
            if (kind == 2)
            {
                DrawArrowHead(drawingContext, brush, pen, end, start);
            }
        }

        /// <summary>
        /// 在终点画实心箭头
        /// </summary>
        private void DrawArrowHead(DrawingContext drawingContext, Brush brush, Pen pen, Point from, Point to)
        {
            Vector dir = to - from;
            // When the two ends coincide, the vector is zero and cannot be normalized to unit
            // length, so no head is drawn.
            if (dir.Length == 0) return;
            dir.Normalize();
            double arrowLength = 10 + size * 3;
            // back runs from the tip toward the tail. Rotating it by +30 and -30 degrees gives the
            // two barb ends, a 60-degree head that is 16 units long when size is 2.
            Vector back = -dir * arrowLength;
            Matrix left = Matrix.Identity;
            left.Rotate(30);
            Matrix right = Matrix.Identity;
            right.Rotate(-30);
            var head = new StreamGeometry();
            using (var ctx = head.Open())
            {
                ctx.BeginFigure(to, true, true);
                ctx.LineTo(to + back * left, true, true);
                ctx.LineTo(to + back * right, true, true);
            }
            // The head gets its own solid 1-unit pen, so the line's dash style never breaks its
            // outline.
            drawingContext.DrawGeometry(brush, new Pen(brush, 1), head);
        }

        #endregion
    }
}
