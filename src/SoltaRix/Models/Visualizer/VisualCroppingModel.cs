/*
 * Holds the manual crop frame drawn over a cell: a visibility flag plus the X and Y of its four
 * corners, each a bindable property that notifies on change. The corners are stored independently,
 * so the shape can be any quadrilateral; nothing here keeps it rectangular or keeps the corners in
 * order.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 画视格上的手动裁切框
    /// </summary>
    public class VisualCroppingModel : ObservableObject
    {
        #region 属性

        /// <summary>
        /// Hiding the frame leaves the corner values untouched, so showing it again brings back the
        /// last frame.
        /// </summary>
        private bool isShow;
        /// <summary>
        /// 是否显示裁切框
        /// </summary>
        public bool IsShow
        {
            get { return isShow; }
            set
            {
                isShow = value;
                RaisePropertyChanged("IsShow");
            }
        }

        /// <summary>
        /// All eight coordinates start at 0, so a frame that was never set collapses to a single
        /// point at the origin.
        /// </summary>
        private double leftTopPointX;
        /// <summary>
        /// 裁切框左上角 X(预览画面的像素坐标)
        /// </summary>
        public double LeftTopPointX
        {
            get { return leftTopPointX; }
            set
            {
                leftTopPointX = value;
                RaisePropertyChanged("LeftTopPointX");
            }
        }

        private double leftTopPointY;
        /// <summary>
        /// 裁切框左上角 Y(预览画面的像素坐标)
        /// </summary>
        public double LeftTopPointY
        {
            get { return leftTopPointY; }
            set
            {
                leftTopPointY = value;
                RaisePropertyChanged("LeftTopPointY");
            }
        }

        /// <summary>
        /// Each corner coordinate has its own setter and notification, so moving one corner raises
        /// two changes, X then Y, and a listener on X sees the shape before Y is updated.
        /// </summary>
        private double rightTopPointX;
        /// <summary>
        /// 裁切框右上角 X(预览画面的像素坐标)
        /// </summary>
        public double RightTopPointX
        {
            get { return rightTopPointX; }
            set
            {
                rightTopPointX = value;
                RaisePropertyChanged("RightTopPointX");
            }
        }

        private double rightTopPointY;
        /// <summary>
        /// 裁切框右上角 Y(预览画面的像素坐标)
        /// </summary>
        public double RightTopPointY
        {
            get { return rightTopPointY; }
            set
            {
                rightTopPointY = value;
                RaisePropertyChanged("RightTopPointY");
            }
        }

        private double rightBottomPointX;
        /// <summary>
        /// 裁切框右下角 X(预览画面的像素坐标)
        /// </summary>
        public double RightBottomPointX
        {
            get { return rightBottomPointX; }
            set
            {
                rightBottomPointX = value;
                RaisePropertyChanged("RightBottomPointX");
            }
        }

        private double rightBottomPointY;
        /// <summary>
        /// 裁切框右下角 Y(预览画面的像素坐标)
        /// </summary>
        public double RightBottomPointY
        {
            get { return rightBottomPointY; }
            set
            {
                rightBottomPointY = value;
                RaisePropertyChanged("RightBottomPointY");
            }
        }

        private double leftBottomPointX;
        /// <summary>
        /// 裁切框左下角 X(预览画面的像素坐标)
        /// </summary>
        public double LeftBottomPointX
        {
            get { return leftBottomPointX; }
            set
            {
                leftBottomPointX = value;
                RaisePropertyChanged("LeftBottomPointX");
            }
        }

        private double leftBottomPointY;
        /// <summary>
        /// 裁切框左下角 Y(预览画面的像素坐标)
        /// </summary>
        public double LeftBottomPointY
        {
            get { return leftBottomPointY; }
            set
            {
                leftBottomPointY = value;
                RaisePropertyChanged("LeftBottomPointY");
            }
        }

        #endregion
    }
}
