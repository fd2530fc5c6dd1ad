/*
 * Holds image data for preview and processing: a file path with four corner coordinates, a native
 * image pointer with a point array, and a book page path with top and bottom edge points.
 */
using SoltaRix.Helpers.CmImage;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SoltaRix.Helpers.ImageManager
{
    /// <summary>
    /// 用于预览
    /// </summary>
    public class ImageInfoModel
    {
        public string Path { get; set; }

        /// <summary>
        /// Each corner is stored as separate X and Y doubles, listed clockwise from the left top.
        /// </summary>
        public double LeftTopPointX { get; set; }
        public double LeftTopPointY { get; set; }

        public double RightTopPointX { get; set; }
        public double RightTopPointY { get; set; }

        public double RightBottomPointX { get; set; }
        public double RightBottomPointY { get; set; }

        public double LeftBottomPointX { get; set; }
        public double LeftBottomPointY { get; set; }
    }

    public class ImageIntPtrInfoModel
    {
        /// <summary>
        /// A native pointer; nothing in this class allocates or frees it.
        /// </summary>
        public IntPtr Image;
        public MPointArray Points;
        public ImageIntPtrInfoModel()
        {
            Points = new MPointArray();
        }
    }

    public class BookImageInfoModel
    {


        public string Path { get; set; }

        public List<Point> TopPointList { get; set; }

        public List<Point> BottomPointList { get; set; }

        /// <summary>
        /// Both lists are created here, so callers can add points without checking for null.
        /// </summary>
        public BookImageInfoModel()
        {
            TopPointList = new List<Point>();
            BottomPointList = new List<Point>();
        }
    }

    public class BookImageIntPtrInfoModel
    {
        public IntPtr Image;
        public MBookInfo BookInfo;
    }
}
