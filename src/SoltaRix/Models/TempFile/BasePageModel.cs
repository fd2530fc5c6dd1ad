/*
 * Observable state for one page of a temporary file: the file shown, the source image path, page
 * number and side, selection, enabled and busy flags, the producing service, and a four-corner
 * crop outline. Every setter stores the value and then raises PropertyChanged with the property's
 * name, so bound views refresh after each single assignment. MergePageModel and MultiPageModel
 * extend this class with one extra property each.
 */
using MToolKit.MVVM.Framework;
using SoltaRix.Enums.TempFileView;
using SoltaRix.Models.Services;

namespace SoltaRix.Models.TempFile
{
    /// <summary>
    /// 临时文件中的一页
    /// </summary>
    public class BasePageModel : ObservableObject
    {
        /// <summary>
        /// FileInfo and SrcPath are independent, so replacing FileInfo does not update SrcPath.
        /// Changes inside the FileModel raise that object's own notifications, not this page's.
        /// </summary>
        private FileModel fileInfo;

        /// <summary>
        /// 页的显示文件
        /// </summary>
        public FileModel FileInfo
        {
            get { return fileInfo; }
            set
            {
                fileInfo = value;
                // No equality check is made, so assigning the same value still raises a
                // notification.
                RaisePropertyChanged("FileInfo");
            }
        }

        private string srcPath;

        /// <summary>
        /// 页的原图路径
        /// </summary>
        public string SrcPath
        {
            get { return srcPath; }
            set
            {
                srcPath = value;
                RaisePropertyChanged("SrcPath");
            }
        }

        /// <summary>
        /// Starts at 0. Nothing here keeps page numbers unique or contiguous across pages.
        /// </summary>
        private int pageIndex;

        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                pageIndex = value;
                RaisePropertyChanged("PageIndex");
            }
        }

        /// <summary>
        /// Holds the zero value of BookPageType until it is set.
        /// </summary>
        private BookPageType pageType;

        /// <summary>
        /// 页的类型(左页/右页)
        /// </summary>
        public BookPageType PageType
        {
            get { return pageType; }
            set
            {
                pageType = value;
                RaisePropertyChanged("PageType");
            }
        }

        /// <summary>
        /// Selection and enabled state are separate flags, so setting IsEnabled to false does not
        /// clear BeamChecked.
        /// </summary>
        private bool beamChecked;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool BeamChecked
        {
            get { return beamChecked; }
            set
            {
                beamChecked = value;
                RaisePropertyChanged("BeamChecked");
            }
        }

        private bool isEnabled;

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// This is only a flag; setting it does not start or stop any work by itself.
        /// </summary>
        private bool isProcessing;

        /// <summary>
        /// 是否正在处理
        /// </summary>
        public bool IsProcessing
        {
            get { return isProcessing; }
            set
            {
                isProcessing = value;
                RaisePropertyChanged("IsProcessing");
            }
        }

        private ServiceModel serviceDataContext;

        /// <summary>
        /// 生成此页的服务模型
        /// </summary>
        public ServiceModel ServiceDataContext
        {
            get { return serviceDataContext; }
            set
            {
                serviceDataContext = value;
                RaisePropertyChanged("ServiceDataContext");
            }
        }

        /// <summary>
        /// The crop outline is four independent corners, each with separate X and Y doubles, so it
        /// can describe any quadrilateral, not only an axis-aligned rectangle. All eight values
        /// start at 0, so an unset outline collapses to a single point at the origin.
        /// </summary>
        private double leftTopPointX;

        /// <summary>
        /// 裁切左上点 X
        /// </summary>
        public double LeftTopPointX
        {
            get { return leftTopPointX; }
            set
            {
                // Moving a whole outline takes eight assignments and raises eight notifications. A
                // listener that reacts to each one sees a half-updated shape until the last value
                // is set.
                leftTopPointX = value;
                RaisePropertyChanged("LeftTopPointX");
            }
        }

        private double leftTopPointY;

        /// <summary>
        /// 裁切左上点 Y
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

        private double rightTopPointX;

        /// <summary>
        /// 裁切右上点 X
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
        /// 裁切右上点 Y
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
        /// 裁切右下点 X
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
        /// 裁切右下点 Y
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
        /// 裁切左下点 X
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
        /// 裁切左下点 Y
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
    }
}
