/*
 * Partial WPF control that adds a single image dependency property, Source, with a null default.
 * The CLR property only wraps GetValue and SetValue, so styles and bindings can set and read it.
 */
using System.Windows;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// LeftImageRadioBtn.xaml 的交互逻辑
    /// </summary>
    public partial class LeftImageRadioBtn
    {
        //DependencyProperty 依赖属性 
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(LeftImageRadioBtn), new FrameworkPropertyMetadata(null));

        public LeftImageRadioBtn()
        {
            InitializeComponent();
        }

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}
