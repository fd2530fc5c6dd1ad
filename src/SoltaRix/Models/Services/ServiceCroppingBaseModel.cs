/*
 * Carries a capture's cropping mode, the rotated rectangles detected by CmImage, a self-defined
 * quadrilateral and a manual quadrilateral. Rotate transforms only the manual quadrilateral. It
 * passes each corner through PointHelper.RotatePoint with the angle and the unrotated image size,
 * then writes the result back. Detected rectangles and self-defined corners are left as they were.
 */
using System;
using System.Collections.Generic;
using SoltaRix.Enums;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;

namespace SoltaRix.Models.Services
{
    /// <summary>
    /// 拍照服务的裁切信息:裁切方式、检测到的矩形和手动裁切的四个点
    /// </summary>
    public class ServiceCroppingBaseModel
    {
        #region Properties

        /// <summary>
        /// 裁切方式
        /// </summary>
        public CroppingEnum Cropping { get; set; }

        /// <summary>
        /// 检测到的裁切矩形
        /// </summary>
        public List<MRectR> ListRect { get; set; }

        /// <summary>
        /// 自定义(SelfDefined)裁切的四个点
        /// </summary>
        public double CroppingLeftTopPointX { get; set; }

        /// <summary>
        /// Self-defined corners follow clockwise from the left-top, each as an X and Y pair.
        /// </summary>
        public double CroppingLeftTopPointY { get; set; }

        public double CroppingRightTopPointX { get; set; }

        public double CroppingRightTopPointY { get; set; }

        public double CroppingRightBottomPointX { get; set; }

        public double CroppingRightBottomPointY { get; set; }

        public double CroppingLeftBottomPointX { get; set; }

        public double CroppingLeftBottomPointY { get; set; }

        /// <summary>
        /// 手动裁切的四个点
        /// </summary>
        public double LeftTopPointX { get; set; }

        /// <summary>
        /// Manual corners use the same clockwise pairing.
        /// </summary>
        public double LeftTopPointY { get; set; }

        public double RightTopPointX { get; set; }

        public double RightTopPointY { get; set; }

        public double RightBottomPointX { get; set; }

        public double RightBottomPointY { get; set; }

        public double LeftBottomPointX { get; set; }

        public double LeftBottomPointY { get; set; }

        #endregion

        #region Method

        /// <summary>
        /// 图片旋转后,把手动裁切的四个点换算到旋转后的图片上
        /// </summary>
        /// <param name="angle">旋转角度</param>
        /// <param name="width">旋转前图片宽</param>
        /// <param name="height">旋转前图片高</param>
        public void Rotate(double angle, double width, double height)
        {
            // Each corner is copied into locals because properties cannot be passed by ref.
            double x = LeftTopPointX, y = LeftTopPointY;
            // All four calls use the same pre-rotation width and height, so every corner is mapped
            // within one frame. Calling Rotate twice rotates the points twice.
            PointHelper.RotatePoint(angle, ref x, ref y, width, height);
            LeftTopPointX = x;
            LeftTopPointY = y;

            // Corner names are not reassigned after rotation, so after a quarter turn the stored
            // left-top point need not be the visual top-left.
            x = RightTopPointX;
            y = RightTopPointY;
            PointHelper.RotatePoint(angle, ref x, ref y, width, height);
            RightTopPointX = x;
            RightTopPointY = y;

            x = RightBottomPointX;
            y = RightBottomPointY;
            PointHelper.RotatePoint(angle, ref x, ref y, width, height);
            RightBottomPointX = x;
            RightBottomPointY = y;

            x = LeftBottomPointX;
            y = LeftBottomPointY;
            PointHelper.RotatePoint(angle, ref x, ref y, width, height);
            LeftBottomPointX = x;
            LeftBottomPointY = y;
        }

        #endregion
    }
}
