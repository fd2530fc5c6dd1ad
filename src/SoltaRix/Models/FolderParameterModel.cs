/*
 * Observable holder for the current folder path. It starts as an empty string and raises a change
 * notification on every assignment, even when the value is unchanged.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models
{
    /// <summary>
    /// 文件夹参数:当前文件夹
    /// </summary>
    public class FolderParameterModel : ObservableObject
    {
        private string currentFolderPath = string.Empty;

        /// <summary>
        /// 当前文件夹路径
        /// </summary>
        public string CurrentFolderPath
        {
            get { return currentFolderPath; }
            set
            {
                currentFolderPath = value;
                RaisePropertyChanged("CurrentFolderPath");
            }
        }
    }
}
