/*
 * Converts crop rectangles into image coordinates and handles related point geometry.
 * CalSubPointPostion and CalPointPostion change each MRectR in place. A rectangle whose corners
 * barely differ, or whose corner lies past the bounds, is reset to the full image frame by
 * UpdateRectPoints; other corners are scaled, and an empty list gets one full-frame rectangle.
 * CalPoint scales one preview coordinate, RotatePoint and RotateListPoint move points into a
 * rotated image's frame, and CopyPointFromImageInfoModel transfers saved corners to a page. Both
 * rectangle methods log any exception and return the list in whatever state it reached.
 */
using SoltaRix.ViewModels.VideoManager;
using System;
using System.Collections.Generic;
using System.Linq;
using SoltaRix.Helpers.CmImage;
using SoltaRix.ViewModels;
using System.Windows;
using System.Runtime.InteropServices;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models.Services;
using SoltaRix.Models.TempFile;
namespace SoltaRix.Helpers
{
    public class PointHelper
    {

        public static List<MRectR> CalSubPointPostion(List<MRectR> rectRs, ServiceModel serviceModel, IntPtr src)
        {
            try
            {
                // Scale factors are image size over preview size. For example, a 1280x720 preview
                // of a 2560x1440 image gives factor 2, so corner (100, 50) becomes (200, 100).
                var image = (MImage)Marshal.PtrToStructure(src, typeof(MImage));
                double previewWidth = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.CurrentPreviewResolution.Width;
                double previewHeight = ViewModelLocator.GetInstance().VideoManagerViewModel.MainDeviceScene.CurrentPreviewResolution.Height;

                double realWidth = image.Width;
                double realHeight = image.Height;
                var newXfactory = realWidth / previewWidth;
                var newYfactory = realHeight / previewHeight;

                if (rectRs != null)
                {
                    foreach (MRectR rect in rectRs)
                    {

                        //小于10px全屏
                        if (IsMoreMin(rect))
                        {
                            UpdateRectPoints(rect, realWidth, realHeight);
                        }

                        // Each rectangle needs at least four points, since IsMoreMin and
                        // UpdateRectPoints index points 0 to 3. Corners are bound-checked against
                        // the preview size because they still hold preview coordinates.
                        for (int i = 0; i < rect.Points.Length;i++)
                        {
                            //超出边界则全屏
                            if (IsMoreMax(rect, i, previewWidth, previewHeight))
                            {
                                UpdateRectPoints(rect, realWidth, realHeight);
                            }
                            else
                            {
                                //状态2 计算坐标需要乘上缩放因子转成实际坐标
                                rect.Points[i].X = (int)(rect.Points[i].X * newXfactory);
                                rect.Points[i].Y = (int)(rect.Points[i].Y * newYfactory);
                            }
                        }

                    }

                    // With no rectangles, one full-frame rectangle with four corners is added, so
                    // a non-null list always comes back with at least one entry.
                    if (rectRs.Count == 0)
                    {

                        MRectR rect = new MRectR();
                        rect.Points = new MPoint[4];
                        UpdateRectPoints(rect, realWidth, realHeight);
                        rectRs.Add(rect);

                    }
                }

            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError("CalSubPointPostion error:" + ex.StackTrace + "\r\nMessage:" + ex.Message);

            }

            return rectRs;
        }

        public static List<MRectR> CalPointPostion(List<MRectR> rectRs, ServiceModel serviceModel)
        {
            try
            {
                // This applies the same rules as CalSubPointPostion to corners already in image
                // space. Both factors are fixed at 1, and bounds come from the image at
                // serviceModel.Src.
                var image = (MImage)Marshal.PtrToStructure(serviceModel.Src, typeof(MImage));
                double realWidth = image.Width;
                double realHeight = image.Height;

                //region用1比1比例
                double previewFactory = 1;
                double previewFactoryV = 1;
                if (previewFactory == 0 || previewFactoryV == 0) return rectRs;
                if (rectRs != null)
                {

                    foreach (MRectR rect in rectRs)
                    {
                        if (IsMoreMin(rect))
                        {

                            UpdateRectPoints(rect, realWidth, realHeight);
                        }
                        for (int i = 0; i < rect.Points.Length; i++)
                        {
                            //超出边界则全屏
                            if (IsMoreMax(rect, i, realWidth, realHeight))
                            {
                                UpdateRectPoints(rect, realWidth, realHeight);
                            }
                            else
                            {
                                //状态2 计算坐标需要乘上缩放因子转成实际坐标
                                rect.Points[i].X = (int)(rect.Points[i].X * previewFactory);
                                rect.Points[i].Y = (int)(rect.Points[i].Y * previewFactoryV);
                            }
                        }

                    }

                    if (rectRs.Count == 0)
                    {

                        MRectR rect = new MRectR();
                        rect.Points = new MPoint[4];
                        UpdateRectPoints(rect, realWidth, realHeight);
                        rectRs.Add(rect);

                    }
                }

            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
            }

            return rectRs;
        }

        /// <summary>
        /// 判断矩形边角是否超出边界，超出则全屏
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static bool IsMoreMax(MRectR rect, int i, double previewWidth, double previewHeight)
        {
            // A corner counts as out of bounds only when it lies past the width or height;
            // negative coordinates pass.
            return rect.Points[i].X > previewWidth || rect.Points[i].Y > previewHeight;
        }

        /// <summary>
        /// 判断矩形是否小于最小距离，普通计算方式
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static bool IsMoreMin(MRectR rect)
        {
            // Compares each corner's distance from the origin, not the side lengths. If the
            // farthest and nearest differ by less than 10 the rectangle counts as too small: all
            // corners at (0, 0) give 0 and true, while corners at (0, 0) and (100, 0) give 100 and
            // false.
            List<double> cals = new List<double>();
            cals.Add(Calculate(0, 0, rect.Points[0].X, rect.Points[0].Y));
            cals.Add(Calculate(0, 0, rect.Points[1].X, rect.Points[1].Y));
            cals.Add(Calculate(0, 0, rect.Points[2].X, rect.Points[2].Y));
            cals.Add(Calculate(0, 0, rect.Points[3].X, rect.Points[3].Y));

            double cal1 = cals.Max();
            double cal2 = cals.Min();
            return cal1 - cal2 < 10;
        }

        /// <summary>
        /// 设置矩形为全屏
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="realWidth"></param>
        /// <param name="realHeight"></param>
        private static void UpdateRectPoints(MRectR rect, double realWidth, double realHeight)
        {

            // Corners are set clockwise from top-left: (0,0), (w,0), (w,h), (0,h), with sizes
            // truncated to int.
            rect.Points[0].X = 0;
            rect.Points[0].Y = 0;

            rect.Points[1].X = (int)realWidth;
            rect.Points[1].Y = 0;

            rect.Points[2].X = (int)realWidth;
            rect.Points[2].Y = (int)realHeight;

            rect.Points[3].X = 0;
            rect.Points[3].Y = (int)realHeight;
        }

        public static int CalPoint(double value, bool isX, VideoManagerViewModel video)
        {
            // Uses the capture resolution over the preview resolution and truncates. For example,
            // preview width 1920, capture width 3840 and value 10.6 give 21.
            int cal = 0;
            double previewWidth = video.MainDeviceScene.CurrentPreviewResolution.Width;
            double previewHeight = video.MainDeviceScene.CurrentPreviewResolution.Height;

            double realWidth = video.MainDeviceScene.CurrentResolution.Width;
            double realHeight = video.MainDeviceScene.CurrentResolution.Height;
            var newXfactory = realWidth / previewWidth;
            var newYfactory = realHeight / previewHeight;
            if (isX)
            {
                cal = (int)(value * newXfactory);
            }
            else
            {
                cal = (int)(value * newYfactory);
            }
            return cal;
        }

        public static double NotBelowZero(double value)
        {
            // Zero and negatives become 0; NaN also gives 0 because the comparison is false.
            if (value > 0) return value;
            return 0;
        }

        private static double Calculate(double x0, double y0, double x1, double y1)
        {
            double cal = 0;
            // Straight-line distance between the two points.
            cal = Math.Pow(x0 - x1, 2) + Math.Pow(y0 - y1, 2);

            return Math.Sqrt(cal);

        }

        /// <summary>
        /// x
        /// y角度旋转后的新的坐标
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void RotatePoint(double angle, ref double x, ref double y, double w, double h)
        {
            // The angle is in degrees and is negated before use. Each point is taken relative to
            // the image centre, rotated, offset by half the new width and height, and rounded to
            // whole numbers. Example: w 200, h 100 and angle 90 give cos 0 and sin -1, a 100x200
            // frame, and corner (200, 0) maps to (100, 200).
            var ang = -angle * Math.PI / 180.0;//旋转角度

            var cosA = Math.Cos(ang);
            var sinA = Math.Sin(ang);

            var ox = w * 0.5;
            var oy = h * 0.5;
            // For multiples of 90 degrees these equal the rotated image's width and height.
            var width = Math.Abs(w * cosA + h * sinA);
            var height = Math.Abs(h * cosA - w * sinA);

            var newX = (x - ox) * cosA + (y - oy) * sinA;
            var newY = (y - oy) * cosA - (x - ox) * sinA;

            var newOx = width * 0.5;
            var newOy = height * 0.5;

            x = (int)Math.Round(newX + newOx);
            y = (int)Math.Round(newY + newOy);
        }

        public static List<Point> RotateListPoint(List<Point> croppingRectPoints, double w, double h, double angle)
        {
            // Returns a new list and leaves the input points untouched.
            var newPoints = new List<Point>();
            foreach (var point in croppingRectPoints)
            {
                var x = point.X;
                var y = point.Y;
                RotatePoint(angle, ref x, ref y, w, h);
                newPoints.Add(new Point(x, y));
            }
            return newPoints;
        }


        public static void CopyPointFromImageInfoModel(BasePageModel page, ImageInfoModel imageInfo)
        {
            // Copies the eight corner coordinates field by field from the image info to the page.
            page.LeftTopPointX = imageInfo.LeftTopPointX;
            page.LeftTopPointY = imageInfo.LeftTopPointY;
            page.RightTopPointX = imageInfo.RightTopPointX;
            page.RightTopPointY = imageInfo.RightTopPointY;
            page.RightBottomPointX = imageInfo.RightBottomPointX;
            page.RightBottomPointY = imageInfo.RightBottomPointY;
            page.LeftBottomPointX = imageInfo.LeftBottomPointX;
            page.LeftBottomPointY = imageInfo.LeftBottomPointY;
        }
    }
}
