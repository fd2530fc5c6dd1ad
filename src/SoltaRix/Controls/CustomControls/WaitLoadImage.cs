/*
 * An Image that takes its picture from the shared ThreadResourseDic cache of
 * Converters.PathToIcon, keyed by ImagePath. Setting ImagePath runs ImagePathChanged. For empty
 * paths and the merge-page markers it clears the image. Otherwise it shows a cached entry at once,
 * or starts a background task that checks the cache once a second.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace SoltaRix.Controls.CustomControls
{
    public class WaitLoadImage : Image
    {
        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath",
                                       typeof(string),
                                       typeof(WaitLoadImage),
                                       new PropertyMetadata(string.Empty, ImagePathChanged));

        public string ImagePath
        {
            get
            {
                return (string)GetValue(ImagePathProperty);
            }
            set
            {
                SetValue(ImagePathProperty, value);
            }
        }

        /// <summary>
        /// WPF calls this only when the effective value changes, so the initial empty default never
        /// reaches it. The outer catch logs failures instead of letting them escape into the
        /// property system.
        /// </summary>
        private static void ImagePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                WaitLoadImage imageControl = d as WaitLoadImage;
                if (imageControl == null) return;
                MToolkit.Log.LogHelper.LogInfo("waitLoadImage:" + imageControl.ImagePath);
                // The merge-page markers "A" and "B" are labels rather than paths, so, like an
                // empty value, they leave the control with no image.
                if (string.IsNullOrEmpty(imageControl.ImagePath) ||
                    imageControl.ImagePath == Consts.ShopConsts.MergePageTypeA ||
                    imageControl.ImagePath == Consts.ShopConsts.MergePageTypeB)
                {
                    imageControl.Source = null;
                    return;
                }

                var dic = Converters.PathToIcon.GetInstance().ThreadResourseDic;
                if (dic.ContainsKey(imageControl.ImagePath))
                {
                    imageControl.Source = dic[imageControl.ImagePath];
                }
                else
                {
                    // The task runs at most three rounds. Each round sleeps one second off the
                    // calling thread, then queues a lookup through ApplicationHelper.BeginInvoke.
                    // That lookup re-reads ImagePath when it runs, so if the path changed
                    // meanwhile, the new path is looked up instead of the one that started the
                    // wait.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                bool isFind = false;
                                System.Threading.Thread.Sleep(1000);
                                Helpers.ApplicationHelper.BeginInvoke((Action)(() =>
                                {
                                    if (!string.IsNullOrEmpty(imageControl.ImagePath))
                                    {
                                        if (dic.ContainsKey(imageControl.ImagePath))
                                        {
                                            imageControl.Source = dic[imageControl.ImagePath];
                                            isFind = true;
                                        }
                                    }
                                }));
                                if (isFind)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the stack trace is logged here, not the exception message.
                            MToolkit.Log.LogHelper.LogError(ex.StackTrace);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                MToolkit.Log.LogHelper.LogError(ex);
            }
        }
    }
}
