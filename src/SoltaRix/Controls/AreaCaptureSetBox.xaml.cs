/*
 * A CheckBox that exposes five image properties, one each for the normal, hover, pressed, checked
 * and disabled appearance, for its XAML template to choose from. It also unchecks itself when its
 * popup closes, so the checked state is cleared however the popup is dismissed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// AreaCaptureSetBox.xaml 的交互逻辑
    /// </summary>
    public partial class AreaCaptureSetBox : CheckBox
    {
        /// <summary>
        /// The metadata sets no default, so each image property is null until it is assigned.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
         DependencyProperty.Register("Source", typeof(ImageSource), typeof(AreaCaptureSetBox),
         new FrameworkPropertyMetadata());

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(AreaCaptureSetBox),
        new FrameworkPropertyMetadata());

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty PressSourceProperty =
        DependencyProperty.Register("PressSource", typeof(ImageSource), typeof(AreaCaptureSetBox), new FrameworkPropertyMetadata());

        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }

        public static readonly DependencyProperty CheckedSourceProperty =
        DependencyProperty.Register("CheckedSource", typeof(ImageSource), typeof(AreaCaptureSetBox), new FrameworkPropertyMetadata());

        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty DisabledSourceProperty =
        DependencyProperty.Register("DisabledSource", typeof(ImageSource), typeof(AreaCaptureSetBox), new FrameworkPropertyMetadata());

        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        public AreaCaptureSetBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting IsChecked here uses a local value, which clears the checked appearance along
        /// with the popup.
        /// </summary>
        private void Pop_Closed(object sender, System.EventArgs e)
        {
            IsChecked = false;
        }
    }


}
