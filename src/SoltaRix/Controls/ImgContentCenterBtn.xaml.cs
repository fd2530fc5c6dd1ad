/*
 * A Button with three ImageSource dependency properties, each null until set, plus a constructor
 * that loads its companion XAML. Unlike the radio-button controls it has no disabled-state image
 * slot, and nothing in this class chooses between the images.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ImgContentCenterBtn.xaml 的交互逻辑
    /// </summary>
    public partial class ImgContentCenterBtn : Button
    {
        #region Property
        /// <summary>
        /// XAML and bindings resolve against the registered name "Source" and the owner type
        /// ImgContentCenterBtn, so renaming the wrapper alone would break them.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImgContentCenterBtn), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(ImgContentCenterBtn), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty PressSourceProperty =
            DependencyProperty.Register("PressSource", typeof(ImageSource), typeof(ImgContentCenterBtn), new FrameworkPropertyMetadata(null));
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }
        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }
        #endregion



        #region Init
        public ImgContentCenterBtn()
        {
            // Must run first so the markup's elements exist.
            InitializeComponent();
        }
        #endregion
    }
}
