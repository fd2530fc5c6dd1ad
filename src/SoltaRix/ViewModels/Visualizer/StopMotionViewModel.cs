/*
 * Tracks stop-motion capture. InitializedAttribute subscribes to shot events, and each completed
 * shot's path is appended to the file list. ShotCount is then set to the list size and the list is
 * shown. ClearStopMotionTempFiles resets the list, count and visibility, then deletes the images
 * in the temporary folder and logs any failure.
 */
using System;
using System.IO;
using System.Windows;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using SoltaRix.EventHandlers.VisualizerPanel;

namespace SoltaRix.ViewModels.Visualizer
{
    /// <summary>
    /// 定格动画：拍摄的图片保存在临时目录，按拍摄顺序列出
    /// </summary>
    public class StopMotionViewModel : BaseViewModel
    {
        #region 静态

        /// <summary>
        /// 定格动画图片的临时目录
        /// </summary>
        public static string FileDirectory
        {
            // Rebuilt on every read from the user's temp path, giving <temp>\SoltaRix\StopMotion.
            get { return Path.Combine(Path.GetTempPath(), "SoltaRix", "StopMotion"); }
        }

        #endregion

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

        private int shotCount;
        /// <summary>
        /// 已拍摄张数
        /// </summary>
        public int ShotCount
        {
            get { return shotCount; }
            set
            {
                shotCount = value;
                RaisePropertyChanged("ShotCount");
            }
        }

        private int imageWidth;
        public int ImageWidth
        {
            get { return imageWidth; }
            set
            {
                imageWidth = value;
                RaisePropertyChanged("ImageWidth");
            }
        }

        private int imageHeight;
        public int ImageHeight
        {
            get { return imageHeight; }
            set
            {
                imageHeight = value;
                RaisePropertyChanged("ImageHeight");
            }
        }

        private FileListViewModel fileListViewModel = new FileListViewModel();
        public FileListViewModel FileListViewModel
        {
            get { return fileListViewModel; }
            set
            {
                fileListViewModel = value;
                RaisePropertyChanged("FileListViewModel");
            }
        }

        #endregion

        #region 初始化

        protected override void InitializedAttribute()
        {
            // This subscription is the only thing in this class that fills the list.
            EventAggregator<SMShotCountChangedEventArg>.Instance.Event += SMShotCountChangedEvent;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 拍完一张(Type 0)：加入列表并显示列表
        /// </summary>
        private void SMShotCountChangedEvent(object sender, SMShotCountChangedEventArg e)
        {
            // Null events, any Type other than 0, and empty paths are ignored.
            if (e == null || e.Type != 0 || string.IsNullOrEmpty(e.ImgPath)) return;
            FileListViewModel.FileCollection.Add(e.ImgPath);
            // The count follows the list size rather than incrementing, so the third shot gives 3.
            // A repeated path is added and counted again.
            ShotCount = FileListViewModel.FileCollection.Count;
            FileListViewModel.Visible = Visibility.Visible;
        }

        /// <summary>
        /// 清空定格动画的临时图片
        /// </summary>
        public void ClearStopMotionTempFiles()
        {
            // The UI state is reset before touching the disk, so the list is empty even if a
            // deletion then fails.
            FileListViewModel.FileCollection.Clear();
            FileListViewModel.Visible = Visibility.Collapsed;
            ShotCount = 0;
            try
            {
                // Only files directly in the folder are removed; the folder itself and any
                // subfolders stay.
                if (Directory.Exists(FileDirectory))
                {
                    foreach (var file in Directory.GetFiles(FileDirectory))
                    {
                        File.Delete(file);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on one file ends the loop, so later files remain. The exception is
                // logged and not rethrown.
                LogHelper.LogError(ex);
            }
        }

        #endregion
    }
}
