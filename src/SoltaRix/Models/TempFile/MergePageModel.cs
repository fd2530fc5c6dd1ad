/*
 * A base page that also records which merge side it belongs to, with the same notify-on-set
 * behaviour as its base class.
 */
using SoltaRix.Enums;

namespace SoltaRix.Models.TempFile
{
    /// <summary>
    /// 合并(正反面)模式下的一页
    /// </summary>
    public class MergePageModel : BasePageModel
    {
        /// <summary>
        /// Holds the zero value of MergePageTypeEnum until it is set.
        /// </summary>
        private MergePageTypeEnum mergePageType;

        /// <summary>
        /// 合并页的类型(A/B 面)
        /// </summary>
        public MergePageTypeEnum MergePageType
        {
            get { return mergePageType; }
            set
            {
                mergePageType = value;
                RaisePropertyChanged("MergePageType");
            }
        }
    }
}
