/*
 * Draws live preview shapes on a WPF InkCanvas while the pointer moves: an arrow, outline and
 * filled triangles, rectangles and ellipses, and a straight line. It turns the newest preview into
 * an ink Stroke when the mouse button or touch is lifted over it. Each Draw method stores the
 * anchor point and canvas in shared static fields, removes the previous untagged preview, adds a
 * new shape and subscribes release handlers to it. Those handlers read the static fields back and
 * call the matching conversion method. Outline shapes lose their preview on conversion, while
 * filled shapes keep it and have a transparent stroke linked through Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Media;
using System.Windows.Ink;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// All state is static, so only one gesture is tracked at a time across every canvas. A Draw
    /// call on another canvas before release changes which canvas a pending handler converts on.
    /// </summary>
    public class CanvasArrowHelper
    {
        /// <summary>
        /// Anchor of the gesture in progress. Each Draw method sets it, and the release handlers
        /// read it when they build the final stroke.
        /// </summary>
        private static Point StartPoint = new Point();
        /// <summary>
        /// Canvas of the gesture in progress. RemoveElement and every handler act on it, so each
        /// Draw method assigns it before calling RemoveElement.
        /// </summary>
        private static InkCanvas CurrentCanvas = new InkCanvas();

        /// <summary>
        /// Scale for the arrowhead side length, which is 30 times this value: the default 1 gives
        /// 30 units and 2 gives 60. It is internal, so it is set from elsewhere in the assembly.
        /// </summary>
        internal static double pr = 1;

        /// <summary>
        /// 绘制箭头
        /// </summary>
        public static void DrawArrow(InkCanvas inkCanvas, Point startPoint, Point curPoint, SolidColorBrush brush, double weight, double arrowAngle = Math.PI / 6, double arrowLength = 30.0)
        {

            // The arrowLength argument is overwritten here, so the head size can only be changed
            // through pr.
            arrowLength = 30.0 * pr;
            StartPoint = startPoint;
            CurrentCanvas = inkCanvas;

            // The five points start as copies of the anchor so that indexes 0 to 4 exist for the
            // assignments below. The shape runs from the shaft start to the tip, then to one barb,
            // to the other barb, and back to the tip, and Fill paints the head as a solid
            // triangle.
            Polygon arrowPolygon = new Polygon()
            {
                Stroke = brush,
                StrokeThickness = weight,
                StrokeLineJoin = PenLineJoin.Round,
                Fill = brush,
                Points = new PointCollection() { StartPoint, StartPoint, StartPoint, StartPoint, StartPoint }
            };
            // Releasing over the preview finalises it. The handler uses StartPoint and
            // CurrentCanvas, not this method's arguments.
            arrowPolygon.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(Polygon_MouseLeftButtonUp);
            arrowPolygon.TouchUp += new EventHandler<TouchEventArgs>(ArrowPolygon_TouchUp);

            double beginX = arrowPolygon.Points[0].X;
            double beginY = arrowPolygon.Points[0].Y;
            double endX = curPoint.X;
            double endY = curPoint.Y;

            Point beginPoint = new Point(beginX, beginY);
            Point endPoint = new Point(endX, endY);

            // Math.Atan returns angles only between −π/2 and π/2, so theta gives the slope of the
            // shaft but not which way it points. A vertical shaft divides a nonzero number by
            // zero, and Atan maps the resulting infinity to ±π/2.
            double theta = Math.Atan((endY - beginY) / (endX - beginX));
            double a1 = theta - arrowAngle;
            double a2 = theta + arrowAngle;

            // The barbs must point back toward the start, so flag is −1 when the tip is to the
            // right. Example with pr 1, start (0,0) and tip (100,0): theta is 0, and the barbs
            // land near (100 − 30·cos 30°, 15) ≈ (74.0, 15) and (74.0, −15).
            int flag = (endX > beginX) ? -1 : 1;
            double xx1 = endX + flag * arrowLength * Math.Cos(a1);
            double yy1 = endY + flag * arrowLength * Math.Sin(a1);

            double xx2 = endX + flag * arrowLength * Math.Cos(a2);
            double yy2 = endY + flag * arrowLength * Math.Sin(a2);


            Point endPoint1 = new Point(xx1, yy1);
            Point endPoint2 = new Point(xx2, yy2);

            // Index 0 is still the anchor, because all five placeholders were the anchor.
            arrowPolygon.Points[0] = new Point(beginX, beginY);
            arrowPolygon.Points[1] = new Point(endX, endY);
            arrowPolygon.Points[2] = new Point(xx1, yy1);
            arrowPolygon.Points[3] = new Point(xx2, yy2);
            arrowPolygon.Points[4] = new Point(endX, endY);

            // RemoveElement runs after CurrentCanvas is assigned, so it clears the previous
            // preview on this canvas and leaves the newest arrow as the last child.
            RemoveElement();
            inkCanvas.Children.Add(arrowPolygon);
        }

        private static void ArrowPolygon_TouchUp(object sender, TouchEventArgs e)
        {
            Polygon p = sender as Polygon;
            // The touch position relative to the canvas becomes the arrow tip. Touch capture is
            // released on the canvas afterwards.
            ArrowToStroke(e.GetTouchPoint(CurrentCanvas).Position);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// Removes whatever child is last, relying on the preview having been added last. It then
        /// recomputes the same five points from StartPoint with a fixed 30-degree barb angle. The
        /// stroke takes the canvas's default drawing attributes, not the preview's brush and
        /// thickness.
        /// </summary>
        private static void ArrowToStroke(Point endPoint)
        {
            // An empty canvas has no preview to replace, so no stroke is created.
            if (CurrentCanvas.Children == null || CurrentCanvas.Children.Count == 0) return;
            CurrentCanvas.Children.RemoveAt(CurrentCanvas.Children.Count - 1);

            double a = Math.PI / 6;
            double arrowLength = 30.0 * pr;//箭头斜边长度

            double beginX = StartPoint.X;
            double beginY = StartPoint.Y;
            double endX = endPoint.X;
            double endY = endPoint.Y;

            Point beginPoint = new Point(beginX, beginY);
            Point bndPoint = new Point(endX, endY);

            // When the start and the tip coincide, theta is set to 0 so that Atan never receives
            // 0/0. Because flag is then 1, both barbs fall 30·pr units to the right of the point
            // at ±30 degrees.
            double theta = (endX == beginX && endY == beginY) ? 0 : Math.Atan((endY - beginY) / (endX - beginX));
            double a1 = theta - a;
            double a2 = theta + a;

            int flag = (endX > beginX) ? -1 : 1;
            double xx1 = endX + flag * arrowLength * Math.Cos(a1);
            double yy1 = endY + flag * arrowLength * Math.Sin(a1);

            double xx2 = endX + flag * arrowLength * Math.Cos(a2);
            double yy2 = endY + flag * arrowLength * Math.Sin(a2);

            Point point3 = new Point(xx1, yy1);
            Point point4 = new Point(xx2, yy2);

            // The points follow the same order as the preview polygon, so the ink draws the shaft
            // and then the outline of the head, ending at the tip.
            List<Point> points = new List<Point>() { new Point(beginX, beginY), new Point(endX, endY), new Point(xx1, yy1), new Point(xx2, yy2), new Point(endX, endY) };
            StylusPointCollection res = new StylusPointCollection(points);
            // Cloning means later changes to this stroke's attributes do not alter the canvas
            // defaults.
            Stroke st = new Stroke(res) { DrawingAttributes = CurrentCanvas.DefaultDrawingAttributes.Clone() };
            Guid guidString = Guid.NewGuid();
            // A fresh Guid is used for every stroke. The stored string value records which kind of
            // shape the stroke came from.
            st.AddPropertyData(guidString, "Arrow");
            CurrentCanvas.Strokes.Add(st);
        }

        private static void Polygon_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Polygon p = sender as Polygon;
            // A stroke is created only when the left button reports released, but mouse capture on
            // the canvas is released in every case.
            if (e.LeftButton == MouseButtonState.Released)
            {
                Point EndPoint = e.GetPosition(CurrentCanvas);
                ArrowToStroke(EndPoint);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// Previews an outline isosceles triangle with its apex at startPoint and a horizontal base
        /// at endPoint.Y, running from endPoint to its mirror about startPoint.X. Example: start
        /// (50,0) and end (80,60) give base corners (80,60) and (20,60). The fourth point repeats
        /// the apex to close the outline.
        /// </summary>
        public static void DrawTriangle(Point startPoint, Point endPoint, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {
            StartPoint = startPoint;
            CurrentCanvas = inkCanvas;

            Polygon triPolygon = new Polygon()
            {
                Stroke = brush,
                StrokeThickness = weight,
                StrokeLineJoin = PenLineJoin.Round,
                Points = new PointCollection() { new Point(StartPoint.X, StartPoint.Y), new Point(endPoint.X, endPoint.Y), new Point(endPoint.X - (endPoint.X - startPoint.X) * 2, endPoint.Y), new Point(StartPoint.X, StartPoint.Y) },
            };
            triPolygon.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(TrianglePolygon_MouseLeftButtonUp);
            triPolygon.TouchUp += new EventHandler<TouchEventArgs>(TrianglePolygon_TouchUp);

            RemoveElement();
            inkCanvas.Children.Add(triPolygon);
        }

        private static void TrianglePolygon_TouchUp(object sender, TouchEventArgs e)
        {
            // The touch release position and the stored anchor define the final triangle.
            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            TriangleToStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        private static void TrianglePolygon_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Conversion runs on every left-button-up raised on the preview. The button state only
            // decides whether mouse capture is released.
            Point EndPoint = e.GetPosition(CurrentCanvas);
            TriangleToStroke(EndPoint, StartPoint, CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                CurrentCanvas.ReleaseMouseCapture();
            }
        }


        /// <summary>
        /// This method takes the canvas and both points as arguments, so it can finalise a triangle
        /// without the static state. It removes the last child and records the same four vertices,
        /// apex first and last, as an ink stroke.
        /// </summary>
        public static void TriangleToStroke(Point endPoint, Point startPoint, InkCanvas inkCanvas)
        {

            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;
            inkCanvas.Children.RemoveAt(inkCanvas.Children.Count - 1);

            // The third x is 2·start.X − end.X written out, which is the mirror of end.X about the
            // apex.
            List<Point> points = new List<Point>() { new Point(startPoint.X, startPoint.Y), new Point(endPoint.X, endPoint.Y), new Point(endPoint.X - (endPoint.X - startPoint.X) * 2, endPoint.Y), new Point(startPoint.X, startPoint.Y) };
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "Triangle");
            inkCanvas.Strokes.Add(st);
        }

        /// <summary>
        /// 绘制三角形
        /// </summary>
        public static void DrawSolidTriangle(Point startPoint, Point endPoint, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {
            StartPoint = startPoint;
            CurrentCanvas = inkCanvas;


            // The filled variant uses the same vertices as the outline triangle, plus Fill and a
            // new MatrixTransform on each polygon.
            Polygon solidTriPolygon = new Polygon()
            {
                Stroke = brush,
                StrokeThickness = weight,
                StrokeLineJoin = PenLineJoin.Round,
                Fill = brush,
                Points = new PointCollection() { new Point(StartPoint.X, StartPoint.Y), new Point(endPoint.X, endPoint.Y), new Point(endPoint.X - (endPoint.X - startPoint.X) * 2, endPoint.Y), new Point(StartPoint.X, StartPoint.Y) },
                RenderTransform = new MatrixTransform()
            };
            solidTriPolygon.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(SolidTrianglePolygon_MouseLeftButtonUp);
            solidTriPolygon.TouchUp += new EventHandler<TouchEventArgs>(SolidTrianglePolygon_TouchUp);

            RemoveElement();
            inkCanvas.Children.Add(solidTriPolygon);
        }

        private static void SolidTrianglePolygon_TouchUp(object sender, TouchEventArgs e)
        {
            FrameworkElement solidTriEle = sender as FrameworkElement;
            // The handler unsubscribes itself before converting. Removing a newly created delegate
            // works because delegates compare by target and method, so a later touch-up on this
            // same preview does not create a second stroke.
            solidTriEle.TouchUp -= new EventHandler<TouchEventArgs>(SolidTrianglePolygon_TouchUp);

            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            RenderSolidTriangleStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        private static void SolidTrianglePolygon_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point EndPoint = e.GetPosition(CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                FrameworkElement solidTriEle = sender as FrameworkElement;
                // The handler unsubscribes only on a real release, so a left-button-up that
                // reports pressed leaves it attached for the next event.
                solidTriEle.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(SolidTrianglePolygon_MouseLeftButtonUp);
                RenderSolidTriangleStroke(EndPoint, StartPoint, CurrentCanvas);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// 填充形变为实线渲染
        /// 优化实心三角形形变过程，添加该方法
        /// </summary>
        public static void RenderSolidTriangleStroke(Point endPoint, Point startPoint, InkCanvas inkCanvas)
        {
            // With no children there is no preview to link, so nothing is added.
            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;

            // The last child is taken as the preview to link, which matches only while nothing
            // else was added after it.
            FrameworkElement currentEle = inkCanvas.Children[inkCanvas.Children.Count - 1] as FrameworkElement;

            List<Point> points = new List<Point>() { new Point(startPoint.X, startPoint.Y), new Point(endPoint.X, endPoint.Y), new Point(endPoint.X - (endPoint.X - startPoint.X) * 2, endPoint.Y), new Point(startPoint.X, startPoint.Y) };
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            // Only the colour is cleared. Width and other defaults stay, so the stroke keeps its
            // geometry while the preview supplies what is seen.
            st.DrawingAttributes.Color = Brushes.Transparent.Color;
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "SolidTriangle");
            inkCanvas.Strokes.Add(st);
            currentEle.Tag = st;
        }

        /// <summary>
        /// 绘制矩形
        /// </summary>
        public static void DrawRectRectangle(Point startPoint, Point endPoint, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {

            // Previews an axis-aligned outline rectangle traced start → (end.X, start.Y) → end →
            // (start.X, end.Y) → start. The two corners are used as given, so any drag direction
            // gives the same box.
            StartPoint = startPoint;
            CurrentCanvas = inkCanvas;

            Polygon rectPolygon = new Polygon()
            {
                Stroke = brush,
                StrokeThickness = weight,
                StrokeLineJoin = PenLineJoin.Round,
                Points = new PointCollection() { new Point(StartPoint.X, StartPoint.Y), new Point(endPoint.X, StartPoint.Y), new Point(endPoint.X, endPoint.Y), new Point(StartPoint.X, endPoint.Y), new Point(StartPoint.X, StartPoint.Y) },
            };
            rectPolygon.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(PathRect_MouseLeftButtonUp);
            rectPolygon.TouchUp += new EventHandler<TouchEventArgs>(Rect_TouchUp);

            RemoveElement();
            inkCanvas.Children.Add(rectPolygon);
        }

        private static void Rect_TouchUp(object sender, TouchEventArgs e)
        {
            Polygon p = sender as Polygon;
            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            // The stroke is built from the release position, not the last drawn preview corner.
            RectToStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// Removes the last child as the preview and records the same five corner points, closed
        /// back at the start, as an ink stroke.
        /// </summary>
        public static void RectToStroke(Point EndPoint, Point startPoint, InkCanvas inkCanvas)
        {
            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;
            inkCanvas.Children.RemoveAt(inkCanvas.Children.Count - 1);


            List<Point> points = new List<Point>() { new Point(startPoint.X, startPoint.Y), new Point(EndPoint.X, startPoint.Y), new Point(EndPoint.X, EndPoint.Y), new Point(startPoint.X, EndPoint.Y), new Point(startPoint.X, startPoint.Y) };
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "Rect");
            inkCanvas.Strokes.Add(st);
        }

        private static void PathRect_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point EndPoint = e.GetPosition(CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                // Conversion happens only on a reported release, and mouse capture is released
                // either way.
                RectToStroke(EndPoint, StartPoint, CurrentCanvas);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// 绘制矩形
        /// </summary>
        public static void DrawSolidRectangle(Point startPoint, Point endPoint, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {

            StartPoint = startPoint;
            CurrentCanvas = inkCanvas;

            // The filled rectangle uses the same corners as the outline one, plus Fill and its own
            // MatrixTransform, and it is kept after release.
            Polygon solidRectPolygon = new Polygon()
            {
                Stroke = brush,
                StrokeThickness = weight,
                StrokeLineJoin = PenLineJoin.Round,
                Fill = brush,
                Points = new PointCollection() { new Point(StartPoint.X, StartPoint.Y), new Point(endPoint.X, StartPoint.Y), new Point(endPoint.X, endPoint.Y), new Point(StartPoint.X, endPoint.Y), new Point(StartPoint.X, StartPoint.Y) },
                RenderTransform = new MatrixTransform()
            };
            solidRectPolygon.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(SolidRect_MouseLeftButtonUp);
            solidRectPolygon.TouchUp += new EventHandler<TouchEventArgs>(SolidRect_TouchUp);

            RemoveElement();
            inkCanvas.Children.Add(solidRectPolygon);
        }

        private static void SolidRect_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point EndPoint = e.GetPosition(CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                Polygon solidRect = sender as Polygon;
                // The handler detaches itself on a real release, so this preview links to one
                // stroke only.
                solidRect.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(SolidRect_MouseLeftButtonUp);
                RenderSolidRectStroke(EndPoint, StartPoint, CurrentCanvas);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }

        private static void SolidRect_TouchUp(object sender, TouchEventArgs e)
        {
            Polygon solidRect = sender as Polygon;
            // The touch handler always detaches itself before converting, because touch-up has no
            // button state to check.
            solidRect.TouchUp -= new EventHandler<TouchEventArgs>(SolidRect_TouchUp);
            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            RenderSolidRectStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// 渲染实心矩形
        /// 优化实心矩形绘制过程，添加该方法
        /// </summary>
        public static void RenderSolidRectStroke(Point EndPoint, Point startPoint, InkCanvas inkCanvas)
        {
            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;

            FrameworkElement currentEle = inkCanvas.Children[inkCanvas.Children.Count - 1] as FrameworkElement;

            List<Point> points = new List<Point>() { new Point(startPoint.X, startPoint.Y), new Point(EndPoint.X, startPoint.Y), new Point(EndPoint.X, EndPoint.Y), new Point(startPoint.X, EndPoint.Y), new Point(startPoint.X, startPoint.Y) };
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            st.DrawingAttributes.Color = Brushes.Transparent.Color;
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "SolidRect");
            inkCanvas.Strokes.Add(st);
            currentEle.Tag = st;
        }

        /// <summary>
        /// 绘制直线
        /// </summary>
        public static void DrawLine(Point startPoint, Point endPoint, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {

            // Previews a straight segment as an unfilled Path whose Data is a LineGeometry between
            // the two points.
            StartPoint = startPoint;
            CurrentCanvas = inkCanvas;

            LineGeometry line = new LineGeometry();
            line.StartPoint = startPoint;
            line.EndPoint = endPoint;

            Path trianglePath = new Path();
            trianglePath.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(LinePath_MouseLeftButtonUp);
            trianglePath.TouchUp += new EventHandler<TouchEventArgs>(path_TouchUp);
            trianglePath.Stroke = brush;
            trianglePath.StrokeThickness = weight;
            trianglePath.Data = line;

            RemoveElement();
            inkCanvas.Children.Add(trianglePath);
        }

        private static void path_TouchUp(object sender, TouchEventArgs e)
        {
            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            LineToStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// The stroke has only two stylus points: the anchor and the release position.
        /// </summary>
        public static void LineToStroke(Point EndPoint, Point startPoint, InkCanvas inkCanvas)
        {
            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;
            inkCanvas.Children.RemoveAt(inkCanvas.Children.Count - 1);


            List<Point> points = new List<Point>() { new Point(startPoint.X, startPoint.Y), new Point(EndPoint.X, EndPoint.Y) };
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "Line");
            inkCanvas.Strokes.Add(st);
        }

        private static void LinePath_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Point EndPoint = e.GetPosition(CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                // Conversion runs only when the button reports released.
                LineToStroke(EndPoint, StartPoint, CurrentCanvas);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }


        /// <summary>
        /// 绘制椭圆圈
        /// </summary>
        public static void DrawEllipse(Point p1, Point p0, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {
            StartPoint = p0;
            CurrentCanvas = inkCanvas;

            EllipseGeometry ellipseGeometry = new EllipseGeometry();
            ellipseGeometry.Center = new Point() { X = (p1.X - p0.X) / 2 + p0.X, Y = (p1.Y - p0.Y) / 2 + p0.Y };
            ellipseGeometry.RadiusX = Math.Abs((p1.X - p0.X) / 2);
            ellipseGeometry.RadiusY = Math.Abs((p1.Y - p0.Y) / 2);

            Path ellipsePath = new Path();
            ellipsePath.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(EllipsePath_MouseLeftButtonUp);
            ellipsePath.TouchUp += new EventHandler<TouchEventArgs>(EllipsePath_TouchUp);
            ellipsePath.Stroke = brush;
            ellipsePath.StrokeThickness = weight;
            ellipsePath.Data = ellipseGeometry;

            RemoveElement();
            inkCanvas.Children.Add(ellipsePath);
        }

        private static void EllipsePath_TouchUp(object sender, TouchEventArgs e)
        {
            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            EllipseToStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        private static void EllipsePath_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point EndPoint = e.GetPosition(CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                EllipseToStroke(EndPoint, StartPoint, CurrentCanvas);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// Ink strokes hold points, not geometry, so the ellipse is sampled around the same centre
        /// as the preview. Angles start at 0 and rise by 0.01 while not above 2π, giving about 629
        /// points.
        /// </summary>
        public static void EllipseToStroke(Point EndPoint, Point startPoint, InkCanvas inkCanvas)
        {
            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;
            inkCanvas.Children.RemoveAt(inkCanvas.Children.Count - 1);

            // These are signed half extents. A negative value only reverses the direction the
            // curve is traced, so the shape matches the preview, which uses Math.Abs.
            double c1 = 0.5 * (EndPoint.X - startPoint.X);
            double c2 = 0.5 * (EndPoint.Y - startPoint.Y);
            List<Point> points = new List<Point>();

            double r = 0; //初始弧度

            // With start (0,0) and end (200,100), r = 0 gives (200,50). The last sample near 6.28
            // falls about 0.003 radians before the starting angle.
            for (; r <= 2 * Math.PI; r += 0.01)
            {
                points.Add(new Point(0.5 * (startPoint.X + EndPoint.X) + c1 * Math.Cos(r),
                        0.5 * (startPoint.Y + EndPoint.Y) + c2 * Math.Sin(r)));
            }
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "Ellipse");
            inkCanvas.Strokes.Add(st);
        }

        /// <summary>
        /// 绘制椭圆圈
        /// </summary>
        public static void DrawSolidEllipse(Point p1, Point p0, SolidColorBrush brush, double weight, InkCanvas inkCanvas)
        {
            // The filled ellipse uses the same box-to-ellipse mapping as DrawEllipse, with p0 as
            // the anchor, plus Fill and its own MatrixTransform.
            StartPoint = p0;
            CurrentCanvas = inkCanvas;

            EllipseGeometry ellipseGeometry = new EllipseGeometry();
            ellipseGeometry.Center = new Point() { X = (p1.X - p0.X) / 2 + p0.X, Y = (p1.Y - p0.Y) / 2 + p0.Y };
            ellipseGeometry.RadiusX = Math.Abs((p1.X - p0.X) / 2);
            ellipseGeometry.RadiusY = Math.Abs((p1.Y - p0.Y) / 2);

            Path solidEllipsePath = new Path();
            solidEllipsePath.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(SolidEllipsePath_MouseLeftButtonUp);
            solidEllipsePath.TouchUp += new EventHandler<TouchEventArgs>(SolidEllipsePath_TouchUp);
            solidEllipsePath.Stroke = brush;
            solidEllipsePath.StrokeThickness = weight;
            solidEllipsePath.Data = ellipseGeometry;
            solidEllipsePath.Fill = brush;
            solidEllipsePath.RenderTransform = new MatrixTransform();

            RemoveElement();
            inkCanvas.Children.Add(solidEllipsePath);
        }
        private static void SolidEllipsePath_TouchUp(object sender, TouchEventArgs e)
        {
            FrameworkElement solidEllipseEle = sender as FrameworkElement;
            // The handler detaches itself before converting, so one preview links to one stroke.
            solidEllipseEle.TouchUp -= new EventHandler<TouchEventArgs>(SolidEllipsePath_TouchUp);
            Point EndPoint = e.GetTouchPoint(CurrentCanvas).Position;
            RenderSolidEllipseStroke(EndPoint, StartPoint, CurrentCanvas);
            CurrentCanvas.ReleaseTouchCapture(e.TouchDevice);
        }
        private static void SolidEllipsePath_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Point EndPoint = e.GetPosition(CurrentCanvas);
            if (e.LeftButton == MouseButtonState.Released)
            {
                FrameworkElement solidEllipseEle = sender as FrameworkElement;
                // The handler detaches itself only on a real release, and mouse capture is
                // released in every case.
                solidEllipseEle.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(SolidEllipsePath_MouseLeftButtonUp);
                RenderSolidEllipseStroke(EndPoint, StartPoint, CurrentCanvas);
            }
            CurrentCanvas.ReleaseMouseCapture();
        }

        /// <summary>
        /// 渲染形变结束的实心椭圆
        /// 优化实线椭圆圈变形形为描边线转化方法，添加该方法
        /// </summary>
        public static void RenderSolidEllipseStroke(Point EndPoint, Point startPoint, InkCanvas inkCanvas)
        {
            if (inkCanvas.Children == null || inkCanvas.Children.Count == 0) return;

            FrameworkElement currentEle = inkCanvas.Children[inkCanvas.Children.Count - 1] as FrameworkElement;

            double c1 = 0.5 * (EndPoint.X - startPoint.X);
            double c2 = 0.5 * (EndPoint.Y - startPoint.Y);
            List<Point> points = new List<Point>();

            double r = 0; //初始弧度

            for (; r <= 2 * Math.PI; r += 0.01)
            {
                points.Add(new Point(0.5 * (startPoint.X + EndPoint.X) + c1 * Math.Cos(r),
                        0.5 * (startPoint.Y + EndPoint.Y) + c2 * Math.Sin(r)));
            }
            StylusPointCollection res = new StylusPointCollection(points);
            Stroke st = new Stroke(res) { DrawingAttributes = inkCanvas.DefaultDrawingAttributes.Clone() };
            st.DrawingAttributes.Color = Brushes.Transparent.Color;
            Guid guidString = Guid.NewGuid();
            st.AddPropertyData(guidString, "SolidEllipse");

            inkCanvas.Strokes.Add(st);
            currentEle.Tag = st;
        }

        /// <summary>
        /// 删除上一个元素
        /// </summary>
        private static void RemoveElement()
        {
            if (CurrentCanvas.Children.Count > 0)
            {
                var lastChild = CurrentCanvas.Children[CurrentCanvas.Children.Count - 1] as FrameworkElement;
                // GetType equality matches exact types only, so a subclass of these controls is
                // not exempt.
                if (lastChild.GetType() != typeof(TextBox) && lastChild.GetType() != typeof(Controls.ImageGrid) && lastChild.GetType() != typeof(SoltaRix.Controls.CustomControls.PIPContorl))
                {
                    if (lastChild.Tag == null)//这样操作可以避免删除掉橡皮擦绘制路径元素
                    {
                        CurrentCanvas.Children.Remove(lastChild); //清除上一个线段
                    }
                }
            }
        }


    }
}
