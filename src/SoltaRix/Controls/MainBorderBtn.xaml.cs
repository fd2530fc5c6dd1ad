/*
 * Image-based button that holds four images as dependency properties: a normal image and ones for
 * hover, press and the disabled state. All default to null and have no change callbacks, so
 * nothing in this code picks between them. Whatever swaps images by state must read these
 * properties, for example through bindings in a template.
 */
using System.Windows;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// MainBorderBtn.xaml 的交互逻辑
    /// </summary>
    public partial class MainBorderBtn
    {
        #region 变量定义
        //DependencyProperty 依赖属性 
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(MainBorderBtn), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Each image property follows the same pattern: it is registered with MainBorderBtn as
        /// owner and a null default, then wrapped by a CLR property below.
        /// </summary>
        public static readonly DependencyProperty HoverSourceProperty = DependencyProperty.Register("HoverSource", typeof(ImageSource), typeof(MainBorderBtn), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty PressSourceProperty = DependencyProperty.Register("PressSource", typeof(ImageSource), typeof(MainBorderBtn), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// 不可用时显示的图片
        /// </summary>
        public static readonly DependencyProperty DisabledSourceProperty = DependencyProperty.Register("DisabledSource", typeof(ImageSource), typeof(MainBorderBtn), new FrameworkPropertyMetadata(null));
        #endregion

        #region 构造方法 
        public MainBorderBtn()
        {
            InitializeComponent();
        }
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
        /// <summary>
        /// A null here means no separate disabled image has been supplied.
        /// </summary>
        public ImageSource DisabledSource
        {
            get { return (ImageSource)GetValue(DisabledSourceProperty); }
            set { SetValue(DisabledSourceProperty, value); }
        }
        #endregion
    }
}
