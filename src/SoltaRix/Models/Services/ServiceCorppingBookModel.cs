/*
 * Data holder for book-capture cropping: the chosen cropping mode plus three quadrilaterals. The
 * first is the whole book, and the other two are the left and right magazine pages. Each
 * quadrilateral is stored as four corners with separate X and Y doubles, in the order left-top,
 * right-top, right-bottom, left-bottom.
 */
using SoltaRix.Enums;

namespace SoltaRix.Models.Services
{
    /// <summary>
    /// 书本拍照的裁切信息:书本和左右两页(杂志)的四个点
    /// </summary>
    public class ServiceCorppingBookModel
    {
        /// <summary>
        /// 裁切方式
        /// </summary>
        public CroppingEnum Cropping { get; set; }

        /// <summary>
        /// Whole-book quadrilateral, corners clockwise from the left-top. All coordinates default
        /// to 0 until set, so an unset quadrilateral collapses onto the origin.
        /// </summary>
        public double BookCroppingLeftTopPointX { get; set; }

        public double BookCroppingLeftTopPointY { get; set; }

        public double BookCroppingRightTopPointX { get; set; }

        public double BookCroppingRightTopPointY { get; set; }

        public double BookCroppingRightBottomPointX { get; set; }

        public double BookCroppingRightBottomPointY { get; set; }

        public double BookCroppingLeftBottomPointX { get; set; }

        public double BookCroppingLeftBottomPointY { get; set; }

        /// <summary>
        /// Left page's quadrilateral, in the same corner order as the book.
        /// </summary>
        public double MagazineLeftCroppingLeftTopPointX { get; set; }

        public double MagazineLeftCroppingLeftTopPointY { get; set; }

        public double MagazineLeftCroppingRightTopPointX { get; set; }

        public double MagazineLeftCroppingRightTopPointY { get; set; }

        public double MagazineLeftCroppingRightBottomPointX { get; set; }

        public double MagazineLeftCroppingRightBottomPointY { get; set; }

        public double MagazineLeftCroppingLeftBottomPointX { get; set; }

        public double MagazineLeftCroppingLeftBottomPointY { get; set; }

        /// <summary>
        /// Right page's quadrilateral, in the same corner order.
        /// </summary>
        public double MagazineRightCroppingLeftTopPointX { get; set; }

        public double MagazineRightCroppingLeftTopPointY { get; set; }

        public double MagazineRightCroppingRightTopPointX { get; set; }

        public double MagazineRightCroppingRightTopPointY { get; set; }

        public double MagazineRightCroppingRightBottomPointX { get; set; }

        public double MagazineRightCroppingRightBottomPointY { get; set; }

        public double MagazineRightCroppingLeftBottomPointX { get; set; }

        public double MagazineRightCroppingLeftBottomPointY { get; set; }
    }
}
