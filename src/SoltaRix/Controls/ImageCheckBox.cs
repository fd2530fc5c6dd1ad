/*
 * A CheckBox drawn only as an Image that switches among Source, HoverSource, PressSource and
 * CheckedSource. Its template is replaced by a bare ContentPresenter, so no check glyph is drawn.
 * The image refreshes on mouse enter and leave, Checked, Unchecked, a change of the pressed state,
 * and when any image property changes. Pressed takes precedence over checked, checked over hover,
 * and hover over normal.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 图片复选按钮：普通、悬停、按下、选中四种图片
    /// </summary>
    public class ImageCheckBox : CheckBox
    {
        #region 依赖属性

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageCheckBox), new FrameworkPropertyMetadata(null, OnStateChanged));

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(ImageCheckBox), new FrameworkPropertyMetadata(null, OnStateChanged));

        public static readonly DependencyProperty PressSourceProperty =
            DependencyProperty.Register("PressSource", typeof(ImageSource), typeof(ImageCheckBox), new FrameworkPropertyMetadata(null, OnStateChanged));

        public static readonly DependencyProperty CheckedSourceProperty =
            DependencyProperty.Register("CheckedSource", typeof(ImageSource), typeof(ImageCheckBox), new FrameworkPropertyMetadata(null, OnStateChanged));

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

        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        #endregion

        private readonly Image image = new Image();

        public ImageCheckBox()
        {
            // The template is set as a local value, which outranks a Template setter in a Style,
            // so styles cannot restore the default look.
            Template = new ControlTemplate(typeof(CheckBox)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) };
            Content = image;
            MouseEnter += (s, e) => UpdateImage();
            MouseLeave += (s, e) => UpdateImage();
            // Only Checked and Unchecked are subscribed. Moving to the indeterminate (null) state
            // updates the image only at the next mouse, press or property event.
            Checked += (s, e) => UpdateImage();
            Unchecked += (s, e) => UpdateImage();
        }

        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);
            UpdateImage();
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ImageCheckBox).UpdateImage();
        }

        /// <summary>
        /// 按状态切换图片
        /// </summary>
        private void UpdateImage()
        {
            // IsChecked == true excludes null. For example, a checked and hovered box with both
            // images set shows CheckedSource.
            if (IsPressed && PressSource != null) image.Source = PressSource;
            else if (IsChecked == true && CheckedSource != null) image.Source = CheckedSource;
            else if (IsMouseOver && HoverSource != null) image.Source = HoverSource;
            else image.Source = Source;
        }
    }
}
