/*
 * Supplies the icon or thumbnail for a file model in a multi-binding. The first Convert call for a
 * picture path caches a placeholder under that path and queues the path. It then starts a
 * background worker that loads the image, shrinks it and, on the UI thread, puts a frozen
 * BitmapImage in place of the placeholder. The worker then raises PropertyChanged("Path") on the
 * model, so the binding runs Convert again and now gets the finished thumbnail. The converter
 * keeps two path-keyed dictionaries: iconDic holds the model waiting for its load, and
 * threadResourseDic holds the placeholder or the finished thumbnail.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using SoltaRix.Helpers;
using SoltaRix.Models.TempFile;
using MToolkit.Log;

#endregion

namespace SoltaRix.Converters
{
    public class FileToIconConverter : IMultiValueConverter
    {
        /// <summary>
        /// While this is true, the worker takes nothing from the queue and sleeps in 500 ms steps,
        /// so queued paths wait until it is cleared.
        /// </summary>
        public static bool IsDeleteing = false;

        /// <summary>
        /// A first-in, first-out queue of picture paths waiting for the worker. Convert adds to it
        /// and the worker takes from its head, and both do so while holding a lock on the list
        /// itself.
        /// </summary>
        private readonly List<string> threadResourseFileList = new List<string>();

        /// <summary>
        /// Created when the first picture is queued and reused afterwards. Its DoWork loop has no
        /// exit, so once it runs, IsBusy stays true and later calls to StartBackgroundWorker do
        /// nothing.
        /// </summary>
        BackgroundWorker loadImageThread;
        public static ImageSource SubSrcImageSource;

        /// <summary>
        ///     数据类型是图片的时候默认图片的加载方式
        /// </summary>
        public static ImageSource SrcImageSouce { get; private set; }

        /// <summary>
        /// Guards SetSrcImageSouce: while it is true, a new image is not stored and a log line is
        /// written in its place.
        /// </summary>
        private static bool isSetting { get; set; }

        public static void SetSrcImageSouce(ImageSource image)
        {
            if (!isSetting)
            {
                isSetting = true;
                SrcImageSouce = image;
                isSetting = false;
            }
            else
            {
                LogHelper.LogInfo("SetSrcImageSouce is Bus");
            }
        }

        /// <summary>
        /// values[0] is the file path and values[1] the FileModel. With no model the result is
        /// null. With an empty path, ModelType 1 gets the shared SrcImageSouce and every other type
        /// gets the default picture thumbnail, and nothing is cached.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var path = values[0] as string;
            var fileModel = values[1] as FileModel;
            if (fileModel == null) return null;

            ImageSource imageSource;
            if (string.IsNullOrEmpty(path))
            {
                switch (fileModel.ModelType)
                {
                    case 1:
                        return SrcImageSouce;
                    default:
                        ImageSource defaultImageSouce =
                            FileTypeHelper.LoadDefaultThumbnail(Enums.FileTypeEnum.Picture);
                        return defaultImageSouce;
                }
            }

            // This must run before GetThumbnail, because on a cache miss GetThumbnail reads
            // iconDic[path] and would throw if the model were not registered.
            AddValueToIconDir(path, fileModel);
            imageSource = GetThumbnail(path, fileModel);
            return imageSource;
        }

        /// <summary>
        /// Only the first model stored for a path is kept, so when the worker finishes it notifies
        /// that model alone. The lock is the same one the worker takes when it removes the entry.
        /// </summary>
        private void AddValueToIconDir(string path, FileModel fileModel)
        {
            lock (iconDic)
            {
                if (!iconDic.ContainsKey(path))
                {
                    iconDic.Add(path, fileModel);
                }
            }
        }

        /// <summary>
        /// On a cache hit this returns whatever is stored, first the placeholder and later the
        /// finished thumbnail. On a miss it classifies the file. Files that are not pictures get
        /// their type's default icon, which is not cached, so they are classified again on every
        /// call.
        /// </summary>
        private ImageSource GetThumbnail(string path, FileModel fileModel)
        {
            if (!threadResourseDic.ContainsKey(path))
            {
                var fileType = FileTypeHelper.CheckFileType(path);
                iconDic[path].IsImage = fileType == Enums.FileTypeEnum.Picture;

                var defaultImageSouce =
                    FileTypeHelper.LoadDefaultThumbnail(fileType);
                if (iconDic[path].IsImage)
                {
                    lock (threadResourseFileList)
                    {
                        // Storing the placeholder makes later calls take the cache branch, so a
                        // path is queued only once unless DeleteValue removes it.
                        threadResourseDic.Add(path, defaultImageSouce);
                        threadResourseFileList.Add(path);
                    }
                    StartBackgroundWorker();

                    // A ModelType 1 model is shown the shared SrcImageSouce while it waits, even
                    // though the cache holds the type's default thumbnail.
                    return fileModel.ModelType == 1 ? SrcImageSouce : defaultImageSouce;
                }
                return defaultImageSouce;
            }
            else
            {
                var writeableImage = threadResourseDic[path];
                return writeableImage;
            }
        }

        /// <summary>
        /// Creates and starts the worker on first use; after that it restarts the worker only if it
        /// is not running.
        /// </summary>
        private void StartBackgroundWorker()
        {
            if (loadImageThread == null)
            {
                loadImageThread = new BackgroundWorker();
                loadImageThread.DoWork += new DoWorkEventHandler(LoadImageThread_DoWork);
                loadImageThread.WorkerSupportsCancellation = true;
                loadImageThread.RunWorkerAsync();
            }
            else
            {
                if (!loadImageThread.IsBusy)
                {
                    loadImageThread.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Polls the queue forever: it takes the head path under the lock and looks up its model. A
        /// path whose model has been deleted is skipped.
        /// </summary>
        private void LoadImageThread_DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                if (threadResourseFileList.Count > 0 && !IsDeleteing)
                {
                    FileModel file;
                    var path = string.Empty;
                    lock (threadResourseFileList)
                    {
                        path = threadResourseFileList[0];
                        threadResourseFileList.Remove(path);
                    }
                    if (iconDic.TryGetValue(path, out file))
                    {
                        Image sourceImage = null;
                        Image thumbailImage = null;
                        try
                        {
                            // A missing or zero-length file is dropped here through continue,
                            // which skips the iconDic removal below, so its model entry and
                            // placeholder remain.
                            if (string.IsNullOrEmpty(path) || !File.Exists(path)) continue;

                            var localpath = path;
                            long sizeLong = 0;
                            int imageWidth;
                            int imageHeight;
                            using (FileStream fileStream = FileHelper.ReadFileOpen(localpath))
                            {
                                sizeLong = fileStream.Length;
                                if (sizeLong == 0) continue;
                                // The image is copied into a new Bitmap because a GDI+ image made
                                // from a stream needs that stream to stay open; the copy keeps
                                // working after the stream is closed.
                                using (var streamImage = Image.FromStream(fileStream))
                                {
                                    sourceImage = new Bitmap(streamImage);
                                }
                                imageWidth = sourceImage.Width;
                                imageHeight = sourceImage.Height;
                                fileStream.Dispose();
                            }

                            var newSize = FitScreenSizeHelper.FitMethod(imageWidth, imageHeight);
                            
                            // The abort callback and IntPtr.Zero are what the GDI+ thumbnail API
                            // requires as arguments.
                            thumbailImage = sourceImage.GetThumbnailImage(newSize.Width, newSize.Height,
                                () => { return false; }, IntPtr.Zero);
                            // BitmapImage is built on the UI dispatcher, and BeginInvoke lets the
                            // worker go on without waiting. The lambda has captured file, so
                            // removing the model from iconDic below, which may happen before this
                            // runs, does not affect the notification.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                using (var ms = new MemoryStream())
                                {
                                    thumbailImage.Save(ms, ImageFormat.Png);

                                    var imageSource = new BitmapImage();
                                    imageSource.BeginInit();
                                    imageSource.StreamSource = ms;
                                    // The thumbnail is decoded at 80 pixels wide, whatever size
                                    // FitMethod gave, with its height kept in proportion.
                                    imageSource.DecodePixelWidth = 80;
                                    // OnLoad reads the whole stream during EndInit, so the stream
                                    // can be disposed afterwards. Freeze makes the image usable
                                    // from any thread.
                                    imageSource.CacheOption = BitmapCacheOption.OnLoad;
                                    imageSource.EndInit();
                                    imageSource.Freeze();
                                    threadResourseDic[path] = imageSource;
                                    thumbailImage.Dispose();
                                    sourceImage.Dispose();
                                    thumbailImage = null;
                                    sourceImage = null;
                                    ms.Dispose();
                                }

                                file.RaisePropertyChanged("Path");
                            }));
                            // With its load handed off, the model is dropped. Later Convert calls
                            // find the path in threadResourseDic and do not read iconDic again.
                            lock (iconDic)
                            {
                                iconDic.Remove(path);
                            }
                        }
                        catch (Exception error)
                        {
                            LogHelper.LogError(error);
                        }
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        public static void UpdateValue(string name)
        {
        }


        public static void UpdateKey(string name, string newName)
        {
        }

        /// <summary>
        /// Loads the instance that the XAML resource "FileToIconConverter" created and keeps it, so
        /// code and bindings share one cache.
        /// </summary>
        public static FileToIconConverter GetInstance()
        {
            if (fileToIconConverter == null)
            {
                fileToIconConverter = (FileToIconConverter)Application.Current.FindResource("FileToIconConverter");
            }
            return fileToIconConverter;
        }

        private static FileToIconConverter fileToIconConverter;


        /// <summary>
        /// Removes the path from the model map, the queue and the cache. A later Convert call for
        /// it is then treated as new and queued again.
        /// </summary>
        public void DeleteValue(string name)
        {
            if (string.IsNullOrEmpty(name)) return;

            if (iconDic.ContainsKey(name))
            {
                iconDic[name] = null;
                iconDic.Remove(name);
            }

            if (threadResourseFileList.Contains(name))
            {
                threadResourseFileList.Remove(name);
            }

            if (threadResourseDic.ContainsKey(name))
            {
                threadResourseDic[name] = null;
                threadResourseDic.Remove(name);
            }
        }

        /// <summary>
        /// Errors are logged and swallowed. This includes the KeyNotFoundException that
        /// LoadingImage throws when the path has no model in iconDic.
        /// </summary>
        public void UpdateImageCache(string imagePath)
        {
            try
            {
                LoadingImage(imagePath);
            }
            catch (Exception error)
            {
                LogHelper.LogError(error);
            }
        }

        /// <summary>
        /// Rebuilds a path's thumbnail on the calling thread. Dispatcher.Invoke blocks until the UI
        /// thread has stored the new image and given the model the original image's height, width,
        /// file size and description.
        /// </summary>
        private void LoadingImage(string imagePath)
        {
            var file = iconDic[imagePath];
            Image sourceImage = new Bitmap(imagePath);
            long sizeLong = 0;
            int imageWidth;
            int imageHeight;
            using (FileStream fileStream = FileHelper.ReadFileOpen(imagePath))
            {
                sizeLong = fileStream.Length;
                // Returning here on an empty file leaves the cache and the model unchanged.
                if (sizeLong == 0) return;
                var image = System.Drawing.Image.FromStream(fileStream);
                imageWidth = image.Width;
                imageHeight = image.Height;
            }
            var newSize = FitScreenSizeHelper.FitMethod(imageWidth, imageHeight);
            Image thumbailImage = sourceImage.GetThumbnailImage(newSize.Width, newSize.Height,
                () => { return false; }, IntPtr.Zero);
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                using (var ms = new MemoryStream())
                {
                    thumbailImage.Save(ms, ImageFormat.Png);

                    var imageSource = new BitmapImage();
                    imageSource.BeginInit();
                    imageSource.StreamSource = ms;
                    imageSource.DecodePixelWidth = 80;
                    imageSource.CacheOption = BitmapCacheOption.OnLoad;
                    imageSource.EndInit();
                    imageSource.Freeze();
                    threadResourseDic[imagePath] = imageSource;
                    thumbailImage.Dispose();
                    sourceImage.Dispose();
                }

                file.RaisePropertyChanged("Path");
                file.Height = imageHeight;
                file.Width = imageWidth;
                file.Size = sizeLong;
                file.SetFileDescription();
            }));
        }

        /// <summary>
        /// Path to placeholder or finished thumbnail. Convert reads it on the UI thread, and the
        /// dispatcher callbacks write finished thumbnails into it.
        /// </summary>
        private readonly Dictionary<string, ImageSource> threadResourseDic = new Dictionary<string, ImageSource>();
        /// <summary>
        /// Path to the model waiting for its thumbnail. Entries are added by Convert and removed by
        /// the worker after a load.
        /// </summary>
        private readonly Dictionary<string, FileModel> iconDic = new Dictionary<string, FileModel>();

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
