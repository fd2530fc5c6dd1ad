/*
 * Holds the bindable state of the captured-image strip: a visibility that starts collapsed and a
 * list of image paths. StopMotionViewModel adds to it and shows it after each shot, and clears and
 * hides it on reset.
 */
using System.Collections.ObjectModel;
using System.Windows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.Visualizer
{
    /// <summary>
    /// 定格动画已拍摄图片的横向文件列表
    /// </summary>
    public class FileListViewModel : ObservableObject
    {
        #region 属性

        private Visibility visible = Visibility.Collapsed;
        public Visibility Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                RaisePropertyChanged("Visible");
            }
        }

        private ObservableCollection<string> fileCollection = new ObservableCollection<string>();
        public ObservableCollection<string> FileCollection
        {
            get { return fileCollection; }
            // Replacing the whole collection raises FileCollection. Adds and removes rely on
            // ObservableCollection's own notifications.
            set
            {
                fileCollection = value;
                RaisePropertyChanged("FileCollection");
            }
        }

        #endregion
    }
}
