/*
 * Makes a thumbnail for an image path bound in values[0], with an optional FileModel in values[1].
 * The merged-page and book-cover markers yield a plain object instead of an image. A missing file
 * yields either a frozen copy of the default picture thumbnail or, for ModelType 1,
 * FileToIconConverter's shared SrcImageSouce. An existing file is processed, resized and encoded
 * on the calling thread; the result is cached by path and the model is given the image's size.
 * DeleteValue clears a cached path, and GetInstance returns the instance the XAML resource
 * created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows;
using Microsoft.VisualBasic;
using System.Globalization;
using System.Windows.Data;
using MToolkit.Log;
using SoltaRix.Consts;
using SoltaRix.Enums;
using System.Drawing;
using SoltaRix.Helpers;
using SoltaRix.Models.TempFile;

namespace SoltaRix.Converters
{
    [ValueConversion(typeof(string), typeof(ImageSource))]
    public class PathToIcon : IMultiValueConverter
    {
        /// <summary>
        /// Thumbnails by path. Entries are removed only by DeleteValue, so a file changed at the
        /// same path keeps its old thumbnail until then.
        /// </summary>
        public Dictionary<string, ImageSource> ThreadResourseDic = new Dictionary<string, ImageSource>();

        List<string> threadResourseFileList = new List<string>();
        BackgroundWorker loadImageThread;


        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null first value yields a plain object rather than null or an image.
                if (values[0] == null) return new object();
                //判断是否为横向拼版纸张 start
                var mergePageValue = values[0].ToString();
                var currentFile = (FileModel)null;
                if (values.Length > 1)
                {
                    currentFile = values[1] as FileModel;
                }
                // The path value doubles as a page-type marker; these three constants are matched
                // before the value is treated as a file path.
                if (mergePageValue == ShopConsts.MergePageTypeA || mergePageValue == ShopConsts.MergePageTypeB
                   || mergePageValue == ShopConsts.BookCover)
                    return new object();

                //判断是否为横向拼版纸张 end
                var path = values[0].ToString();
                //如果没图像，则加载默认图像
                if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                {
                    // Without a model there is no ModelType to choose from, so the default picture
                    // thumbnail is used.
                    if(currentFile==null)
                    {
                        var iamge = FileTypeHelper.LoadDefaultThumbnail(FileTypeEnum.Picture);
                        // WriteableBitmap copies the default image's pixels, and Freeze makes that
                        // copy usable from any thread.
                        var bit = new WriteableBitmap(iamge as BitmapSource);
                        bit.Freeze();
                        return bit;
                    }
                    switch (currentFile.ModelType)
                    {
                        case 1:
                            return FileToIconConverter.SrcImageSouce;
                        default:
                            ImageSource defaultImageSouce =
                                FileTypeHelper.LoadDefaultThumbnail(Enums.FileTypeEnum.Picture);
                            var bit = new WriteableBitmap(defaultImageSouce as BitmapSource);
                            bit.Freeze();
                            return bit;
                    }
                }
                else
                {
                    // A cache hit returns at once and does not update the model.
                    if (ThreadResourseDic.ContainsKey(path))
                    {
                        return ThreadResourseDic[path];
                    }
                    else
                    {
                        // The helper's returned path, not the bound one, is the file that gets
                        // loaded and stored on the model as ProcessThumbnailImage.
                        var imagePath = SoltaRix.Helpers.ImageManager.ImageProcessHelper.IntPtrConvertImageSource(path, 200, 200);
                        using (Image sourceImage = Image.FromFile(imagePath))
                        {
                            int width = 0;
                            int height = 0;
                            // The integer arithmetic truncates. A 400×200 image (ratio 2, above
                            // 1.2) gives width 120 and height 200*120/400 = 60. A 300×300 image
                            // gives height 100 and width 100.
                            if (((double)sourceImage.Width / (sourceImage.Height) > 1.2))
                            {
                                width = 120;
                                height = sourceImage.Height * 120 / sourceImage.Width;
                            }
                            else
                            {
                                height = 100;
                                width = sourceImage.Width * 100 / sourceImage.Height;
                            }
                            if (currentFile != null)
                            {
                                // These are the full dimensions of the image loaded from the
                                // helper's path, not of the thumbnail.
                                currentFile.Width = sourceImage.Width;
                                currentFile.Height = sourceImage.Height;
                                currentFile.ProcessThumbnailImage = imagePath;
                            }

                            Image thumbailImage = sourceImage.GetThumbnailImage(width, height,
                                () => { return false; }, IntPtr.Zero);
                            {
                                using (var ms = new MemoryStream())
                                {

                                    thumbailImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                                    var imageSource = new BitmapImage();
                                    imageSource.BeginInit();
                                    imageSource.StreamSource = ms;
                                    // The image is decoded at 100 pixels wide whatever width the
                                    // thumbnail was saved at, with its height kept in proportion.
                                    imageSource.DecodePixelWidth = 100;
                                    imageSource.CacheOption = BitmapCacheOption.OnLoad;
                                    imageSource.EndInit();
                                    imageSource.Freeze();
                                    thumbailImage.Dispose();
                                    // Add would throw on a duplicate key, but the ContainsKey
                                    // check earlier in the same call means only new paths reach
                                    // here.
                                    ThreadResourseDic.Add(path, imageSource);

                                    return imageSource;
                                }


                            }
                        }

                    }


                }
            }
            catch (Exception error)
            { 
                // Any failure while loading or resizing is logged and the binding gets null.
                LogHelper.LogError(error);
                return null;
            }

        }




        static PathToIcon pathToIconConverter;
        /// <summary>
        /// Loads the instance that the XAML resource "PathToIcon" created and keeps it, so callers
        /// clear the same cache the bindings use.
        /// </summary>
        public static PathToIcon GetInstance()
        {
            if (pathToIconConverter == null)
            {
                pathToIconConverter = (PathToIcon)Application.Current.FindResource("PathToIcon");
            }
            return pathToIconConverter;
        }

        /// <summary>
        /// Removing the entry makes the next Convert call for this path rebuild its thumbnail from
        /// the file.
        /// </summary>
        public void DeleteValue(string path)
        {
            if (string.IsNullOrEmpty(path)) return;

            if (ThreadResourseDic.ContainsKey(path))
            {
                ThreadResourseDic.Remove(path);
            }
        }







        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
