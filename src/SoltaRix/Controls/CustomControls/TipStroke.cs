/*
 * Represents an ink stroke whose tail tapers. Points appended through AddPoints get their
 * pressures rewritten so that the last nine points fall from 0.5 down to 0.05. The class also
 * offers a static Douglas-Peucker simplification built on FindMostDistance and the point-to-line
 * distance helpers. It keeps only the points of a polyline that lie more than ten units from the
 * chords between kept points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows;

namespace SoltaRix.Controls.CustomControls
{
    public class TipStroke : Stroke
    {
        public TipStroke(StylusPointCollection stylusPoints)
            : base(stylusPoints)
        {

        }

        public TipStroke(StylusPointCollection stylusPoints, DrawingAttributes drawingAttributes)
            : base(stylusPoints, drawingAttributes)
        {
        }

        /// <summary>
        /// New points get pressure 0.5 and are appended. Then every point from the end back to
        /// index 1 is re-priced by its distance k from the end: below 9 it takes pressureValues[k],
        /// otherwise 0.5. With 12 points, index 11 gets 0.05, index 3 gets 0.5, indices 1 and 2 get
        /// 0.5, and index 0 keeps its own pressure. Because the whole tail is recomputed on each
        /// call, the taper always sits at the current end.
        /// </summary>
        public void AddPoints(Point[] points)
        {
            List<Point> list = new List<Point>();
            foreach (Point item in points)
            {
                list.Add(item);
            }

            StylusPointCollection newStylusPoints = new StylusPointCollection();
            foreach (Point p in list)
            {
                newStylusPoints.Add(new StylusPoint(p.X, p.Y, 0.5f));
            }
            this.StylusPoints.Add(newStylusPoints);

            StylusPointCollection newStrokeList = this.StylusPoints;
            for (int i = newStrokeList.Count - 1; i >= 1; i--)
            {
                int timerAmount = newStrokeList.Count - 1 - i;
                if (timerAmount >= pressureValues.Length)
                {
                    // StylusPoint is a struct, so the indexer returns a copy. The modified copy
                    // must be written back, or the change is lost.
                    StylusPoint sp1 = newStrokeList[i];
                    sp1.PressureFactor = 0.5f;
                    newStrokeList[i] = sp1;
                }
                else
                {
                    StylusPoint sp1 = newStrokeList[i];
                    sp1.PressureFactor = pressureValues[timerAmount];
                    newStrokeList[i] = sp1;
                }
            }
        }

        /// <summary>
        /// 压力值系数
        /// </summary>
        public static readonly float[] pressureValues = new float[] { 0.05f, 0.08333334f, 0.1f, 0.1724138f, 0.2173913f, 0.2777778f, 0.3333334f, 0.4f, 0.5f };

        /// <summary>
        /// 根据点顺序的序列，找到满足算法的所有满足条件的点
        /// </summary>
        /// <param name="seriesPoints">序列点</param>
        /// <returns>满足条件的点</returns>
        public static List<Point> DouglasPeuckerAlgorithm(List<Point> seriesPoints)
        {
            if (seriesPoints == null) return null;

            List<Point> points = seriesPoints;
            int pointLength = points.Count;
            double minZoning = 10;
            int minZoningLocation = 0;
            // stackEnd holds the ends of segments still to test, and stackStart holds the indices
            // already kept, starting with 0. Each pass tests the segment running from the top of
            // stackStart to the top of stackEnd.
            Stack<int> stackStart = new Stack<int>();
            Stack<int> stackEnd = new Stack<int>();
            stackStart.Push(0);
            stackEnd.Push(pointLength - 1);
            do
            {
                double x = FindMostDistance(points, stackStart.Peek(), stackEnd.Peek(), ref minZoningLocation);
                // Take points (0,0), (5,20), (10,0). The middle point lies 20 from the chord,
                // which is above 10, so index 1 becomes a new end and the left half is tested
                // first. Neither half has interior points, so indices 1 and 2 are kept and all
                // three points remain. With (5,5) as the middle point, 5 is not above 10, so only
                // indices 0 and 2 remain.
                if (x > minZoning)
                {
                    stackEnd.Push(minZoningLocation);
                }
                else
                {
                    // The segment is close enough to its chord, so its end is kept. That end
                    // becomes the start of the next segment, which runs to the next pending end
                    // below it.
                    stackStart.Push(stackEnd.Peek());
                    stackEnd.Pop();
                }
            }
            while (stackEnd.Count > 0);

            // Kept indices come off the stack newest first, so they are sorted to restore input
            // order.
            List<int> resultLocation = stackStart.ToList<int>();
            resultLocation.Sort();
            List<Point> resultPoints = new List<Point>();
            foreach (int lp in resultLocation)
            {
                resultPoints.Add(points[lp]);
            }

            return resultPoints;
        }

        /// <summary>
        /// 找到某序列点的所有点中，离该段中首尾点直线最远的点
        /// </summary>
        /// <param name="seriesPoints">序列点</param>
        /// <param name="start">起始位置</param>
        /// <param name="end">结束位置</param>
        /// <param name="location">最远点的位置</param>
        /// <returns>返回满足该序列点所有点中，离首尾点直线最远的点</returns>
        private static double FindMostDistance(List<Point> seriesPoints, int start, int end, ref int location)
        {
            // A segment with no interior points returns distance 0 with location set to end.
            // Otherwise location changes only when a point lies farther than the current maximum,
            // and the caller uses it only when the distance exceeds the threshold.
            if (end - start <= 1)
            {
                location = end;
                return 0;
            }

            double maxDistance = 0;

            Point sP = seriesPoints[start];
            Point eP = seriesPoints[end];

            for (int i = start + 1; i < end; i++)
            {
                double iDistance = GetDistanceToLine(sP, eP, seriesPoints[i]);
                if (iDistance > maxDistance)
                {
                    maxDistance = iDistance;
                    location = i;
                }
            }
            return maxDistance;
        }

        /// <summary>
        /// 计算某点到某直线上的距离，方法为公式点到直线距离
        /// </summary>
        /// <param name="p1x">第一点的x坐标</param>
        /// <param name="p1y">第一点的y坐标</param>
        /// <param name="p2x">第二点的x坐标</param>
        /// <param name="p2y">第二点的y坐标</param>
        /// <param name="refpx">参考计算点的x坐标</param>
        /// <param name="refpy">参考计算点的y坐标</param>
        /// <returns></returns>
        public static double GetDistanceToLine(double p1x, double p1y, double p2x, double p2y, double refpx, double refpy)
        {
            // The numerator is the magnitude of the cross product of the line direction and the
            // vector to the reference point; the denominator is the line's length. For p1 (0,0),
            // p2 (10,0) and ref (5,20): |0·5 − 20·10| / 10 = 20. When both line points coincide
            // the denominator is 0, giving NaN or positive infinity.
            return Math.Abs((p2y - p1y) * (refpx - p1x) - (refpy - p1y) * (p2x - p1x)) / Math.Pow((p2y - p1y) * (p2y - p1y) + (p2x - p1x) * (p2x - p1x), 0.5);
        }

        /// <summary>
        /// 计算某点到某直线上的距离
        /// </summary>
        /// <param name="point1">直线第一点</param>
        /// <param name="point2">直线第二点</param>
        /// <param name="refPoint">参考计算点</param>
        /// <returns></returns>
        public static double GetDistanceToLine(Point point1, Point point2, Point refPoint)
        {
            return GetDistanceToLine(point1.X, point1.Y, point2.X, point2.Y, refPoint.X, refPoint.Y);
        }
    }
}
