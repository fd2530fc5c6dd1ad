/*
 * A base page that adds the visibility of its export check box, for multi-page mode.
 */
using System.Windows;

namespace SoltaRix.Models.TempFile
{
    /// <summary>
    /// 多页模式下的一页
    /// </summary>
    public class MultiPageModel : BasePageModel
    {
        /// <summary>
        /// Starts as Visibility.Visible, the enum's zero value, until it is set explicitly.
        /// </summary>
        private Visibility exportCheckedVisibility;

        /// <summary>
        /// 导出勾选框可见性
        /// </summary>
        public Visibility ExportCheckedVisibility
        {
            get { return exportCheckedVisibility; }
            set
            {
                exportCheckedVisibility = value;
                RaisePropertyChanged("ExportCheckedVisibility");
            }
        }
    }
}
