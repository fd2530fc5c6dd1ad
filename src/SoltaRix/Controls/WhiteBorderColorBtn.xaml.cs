/*
 * A Button subclass that exposes four image dependency properties and an integer Index, so that
 * templates and bindings can set and read them. The four images are a normal, hover, pressed and
 * disabled picture. The code-behind itself only calls InitializeComponent and never reads any of
 * these values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// WhiteBorderColorBtn.xaml 的交互逻辑
    /// </summary>
    public partial class WhiteBorderColorBtn : Button
    {
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Registered with a null default, so an unset image reads as null until markup or code
        /// assigns one.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(WhiteBorderColorBtn),
                                        new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Uses the same null-default registration as Source, and the getter casts the stored
        /// object back to ImageSource.
        /// </summary>
        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
            DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(WhiteBorderColorBtn),
                                        new FrameworkPropertyMetadata(null));


        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }

        public static readonly DependencyProperty PressSourceProperty =
            DependencyProperty.Register("PressSource", typeof(ImageSource), typeof(WhiteBorderColorBtn),
                                        new FrameworkPropertyMetadata(null));


        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty DisabledSourceProperty =
            DependencyProperty.Register("DisabledSource", typeof(ImageSource), typeof(WhiteBorderColorBtn),
                                        new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The getter unboxes the stored value, which is safe because the property is registered as
        /// int.
        /// </summary>
        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so Index holds the int default of 0 until it is set.
        /// </summary>
        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(WhiteBorderColorBtn));

        public WhiteBorderColorBtn()
        {
            InitializeComponent();
        }
    }
}
