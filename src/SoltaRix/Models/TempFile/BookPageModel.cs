/*
 * Groups a left and a right book-mode page under one page number and one selection flag. Bindings
 * are notified whenever any of the four values is replaced.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.TempFile
{
    /// <summary>
    /// 书本模式下的一对页(左页和右页)
    /// </summary>
    public class BookPageModel : ObservableObject
    {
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
        /// The pair's selection is its own flag; setting it does nothing to LeftPage or RightPage.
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

        /// <summary>
        /// Either side may stay null, which is its default, so readers of LeftPage and RightPage
        /// must handle a missing page. Replacing a side only signals that the reference changed.
        /// </summary>
        private BookSinglePageModel leftPage;

        /// <summary>
        /// 左页
        /// </summary>
        public BookSinglePageModel LeftPage
        {
            get { return leftPage; }
            set
            {
                leftPage = value;
                RaisePropertyChanged("LeftPage");
            }
        }

        private BookSinglePageModel rightPage;

        /// <summary>
        /// 右页
        /// </summary>
        public BookSinglePageModel RightPage
        {
            get { return rightPage; }
            set
            {
                rightPage = value;
                RaisePropertyChanged("RightPage");
            }
        }
    }
}
