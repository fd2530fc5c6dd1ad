/*
 * A Button whose Content is an Image that switches among Source, HoverSource and PressSource. The
 * image refreshes on mouse enter and leave, on a change of the pressed state, and when any of the
 * five dependency properties changes. Pressed takes precedence over hover, hover over normal, and
 * a state with no image falls through to the next one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 图片按钮：普通、悬停、按下三种图片
    /// </summary>
    public class ImageBtn : Button
    {
        #region 依赖属性

        /// <summary>
        /// All five properties share OnStateChanged, so changing any image or size refreshes the
        /// displayed image at once.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageBtn), new FrameworkPropertyMetadata(null, OnStateChanged));

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(ImageBtn), new FrameworkPropertyMetadata(null, OnStateChanged));

        public static readonly DependencyProperty PressSourceProperty =
            DependencyProperty.Register("PressSource", typeof(ImageSource), typeof(ImageBtn), new FrameworkPropertyMetadata(null, OnStateChanged));

        /// <summary>
        /// The NaN default leaves the Image to size itself from its source.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth", typeof(double), typeof(ImageBtn), new FrameworkPropertyMetadata(double.NaN, OnStateChanged));

        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register("ImageHeight", typeof(double), typeof(ImageBtn), new FrameworkPropertyMetadata(double.NaN, OnStateChanged));

        #endregion

        #region 属性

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

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        #endregion

        private readonly Image image = new Image();

        public ImageBtn()
        {
            // The image is set as Content, so it appears wherever the button's template presents
            // its content.
            Content = image;
            MouseEnter += (s, e) => UpdateImage();
            MouseLeave += (s, e) => UpdateImage();
        }

        /// <summary>
        /// IsPressed changes as the button is pressed and released, so the press image shows only
        /// while the button is held.
        /// </summary>
        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);
            UpdateImage();
        }

        /// <summary>
        /// The image field is initialized before any property can be set, so this callback always
        /// has an image to update.
        /// </summary>
        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ImageBtn).UpdateImage();
        }

        /// <summary>
        /// 按状态切换图片
        /// </summary>
        private void UpdateImage()
        {
            image.Width = ImageWidth;
            image.Height = ImageHeight;
            // For example, while pressed with no PressSource but with a HoverSource, the hover
            // image shows. With no images set at all, Source is null.
            if (IsPressed && PressSource != null) image.Source = PressSource;
            else if (IsMouseOver && HoverSource != null) image.Source = HoverSource;
            else image.Source = Source;
        }
    }
}
