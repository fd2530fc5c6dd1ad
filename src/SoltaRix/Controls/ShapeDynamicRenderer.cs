/*
 * Extends the stylus real-time renderer so that, once a shape type is set, the live preview during
 * drawing is an ellipse outline instead of the normal ink stroke. The ellipse spans from the point
 * where the pen went down to the current point. OnStylusDown stores the start point, and OnDraw
 * uses it on each redraw. OnStylusUp resets it to an infinite sentinel so that no later stroke
 * sees a stale start.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input.StylusPlugIns;
using System.Windows.Media;


namespace SoltaRix.Controls
{
    public class ShapeDynamicRenderer : DynamicRenderer
    {
        private double thickness;
        private Brush brush;
        private Point firstPoint;
        /// <summary>
        /// The value -1 keeps the default ink rendering; SetType(0) switches OnDraw to the ellipse
        /// preview.
        /// </summary>
        private int type = -1;

        public ShapeDynamicRenderer(Brush br, double ts)
        {
            firstPoint = new Point(Double.PositiveInfinity, Double.PositiveInfinity);
            brush = br;
            thickness = ts;
        }

        public void SetType(int tp)
        {
            type = tp;
        }

        protected override void OnStylusDown(RawStylusInput rawStylusInput)
        {

            // Only the first point of the input batch at pen-down is kept, and it serves as the
            // ellipse's fixed corner.
            this.firstPoint = new Point(
                rawStylusInput.GetStylusPoints().First().ToPoint().X,
                rawStylusInput.GetStylusPoints().First().ToPoint().Y);

            base.OnStylusDown(rawStylusInput);
        }

        protected override void OnDraw(DrawingContext drawingContext,
              System.Windows.Input.StylusPointCollection stylusPoints,
              Geometry geometry, Brush fillBrush)
        {

            if (type < 0)
            {
                base.OnDraw(drawingContext, stylusPoints, geometry, fillBrush);
            }
            else if (type == 0)
            {
                Pen pn = new Pen()
                {
                    Brush = this.brush,
                    Thickness = this.thickness,
                    DashCap = PenLineCap.Round,
                    LineJoin = PenLineJoin.Round,
                    MiterLimit = 0
                };

                var xypoint = new Point(stylusPoints.First().ToPoint().X, stylusPoints.First().ToPoint().Y);

                // The two points are opposite corners of the bounding box. From (10,20) to
                // (50,80), the center is (30,50) with radii 20 and 30, and Math.Abs keeps the
                // radii positive when dragging up or left.
                EllipseGeometry geo = new EllipseGeometry()
                {
                    Center = new Point()
                    {
                        X = (xypoint.X - firstPoint.X) / 2 + firstPoint.X,
                        Y = (xypoint.Y - firstPoint.Y) / 2 + firstPoint.Y
                    },
                    RadiusX = Math.Abs((xypoint.X - firstPoint.X) / 2),
                    RadiusY = Math.Abs((xypoint.Y - firstPoint.Y) / 2)
                };
                 
                // A null brush means the outline is drawn without any fill.
                drawingContext.DrawGeometry(null, pn, geo);
            }
         
        }

        protected override void OnStylusUp(RawStylusInput rawStylusInput)
        {
            firstPoint = new Point(Double.PositiveInfinity, Double.PositiveInfinity);
            base.OnStylusUp(rawStylusInput);
        }

    }
}
