/*
 * A TabItem with one extra ImageSource dependency property, null by default; it has no markup file
 * or constructor of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ImageTabItem
    /// </summary>
    public class ImageTabItem : TabItem
    {
        #region Property
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageTabItem), new FrameworkPropertyMetadata(null));
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }

        }
        #endregion
    }
}
