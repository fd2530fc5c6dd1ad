/*
 * Holds one shared polygon and answers geometry questions about it. InitRegion stores the corner
 * points and a width and height in static fields, and IsInRegion then tests points against that
 * polygon. GetIntersection finds where two infinite lines cross. SetMaskWithWindow lays one WPF
 * window over another. All state is static, so every caller shares one polygon, and InitRegion
 * must run before IsInRegion.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using SoltaRix.ViewModels;

namespace SoltaRix.Helpers
{
    internal class RegionHelper
    {
        public static PointF[] RectPoints;
        public static PointF SelectedPoint;
        private static float _width;
        private static float _height;
        private static PointF[] MovePoints;
        public static float ScaleRate = Convert.ToSingle(0.4);

        public static void InitRegion(PointF[] points, float width, float height)
        {
            RectPoints = points;
            _width = width;
            _height = height;
        }

        public static PointF GetIntersection(PointF lineFirstStar, PointF lineFirstEnd, PointF lineSecondStar, PointF lineSecondEnd)
        {
            float kOne = 0; //first one line slope
            float kTwo = 0; //secone one line slode
            // Bit 0x01 is set when the first line has a finite slope and 0x02 when the second
            // does, so the switch gets 0 when both are vertical and 3 when neither is.
            int mark = 0;//the type of line slope
            if (lineFirstStar.X != lineFirstEnd.X)
            {
                kOne = (lineFirstEnd.Y - lineFirstStar.Y) / (lineFirstEnd.X - lineFirstStar.X);
                mark = mark | 0x01;
            }
            if (lineSecondStar.X != lineSecondEnd.X)
            {
                kTwo = (lineSecondEnd.Y - lineSecondStar.Y) / (lineSecondEnd.X - lineSecondStar.X);
                mark = mark | 0x02;
            }
            switch (mark)
            {
                // Both lines are vertical, so they are parallel or the same; (0,0) stands for no
                // single crossing here, as it does in the equal-slope case below.
                case 0:
                    if (lineFirstStar.X == lineSecondStar.X)
                    {
                        return new PointF(0, 0);
                    }
                    return new PointF(0, 0);
                // Only the first line has a slope, so the second is vertical; its x is used, and y
                // follows from the first line as y = k1(x - x1) + y1.
                case 1://the first one is vertical
                    float xOne = lineSecondStar.X;
                    float yOne = (lineFirstStar.X - xOne) * (-kOne) + lineFirstStar.Y; //x is known ,compute y
                    return new PointF(xOne, yOne);
                case 2://the second one is vertical
                    float xTwo = lineFirstStar.X;
                    float yTwo = (lineSecondStar.X - xTwo) * (-kTwo) + lineSecondStar.Y;//x is known,compute y        
                    return new PointF(xTwo, yTwo);
                case 3:
                    if (kOne == kTwo)
                    {
                        return new PointF(0, 0);
                    }
                    // Solves k1(x - x1) + y1 = k2(x - x2) + y2 for x. For example, (0,0)-(2,2) and
                    // (0,2)-(2,0) give k1 = 1, k2 = -1, x = 2/2 = 1 and y = 1.
                    float xthree = (kOne * lineFirstStar.X - kTwo * lineSecondStar.X - lineFirstStar.Y + lineSecondStar.Y) /
                                   (kOne - kTwo);
                    float yThree = kOne * xthree - kOne * lineFirstStar.X + lineFirstStar.Y;
                    return new PointF(xthree, yThree);
                default:
                    return new PointF(0, 0);
            }
        }

        public static bool IsInRegion(PointF point)
        {
            var path = new GraphicsPath();
            var region = new Region();
            path.Reset();
            // Uses the points given to InitRegion; _width and _height play no part in the test.
            path.AddPolygon(RectPoints);
            region.MakeEmpty();
            region.Union(path);
            if (region.IsVisible(point))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void SetMaskWithWindow(Window baseWindow, Window showWindow)
        {
            if (baseWindow == null) baseWindow = ViewModelLocator.MainViewInstance;
            showWindow.Left = baseWindow.Left;
            showWindow.Top = baseWindow.Top;
            // The maximum size allows 7 units beyond the base window, while the actual size
            // matches it exactly.
            showWindow.MaxHeight = baseWindow.Height + 7;
            showWindow.MaxWidth = baseWindow.Width + 7;
            showWindow.Height = baseWindow.Height;
            showWindow.Width = baseWindow.Width;
        }
    }
}
