/*
 * Partial control that exposes one brush dependency property, SBrush, with a null default and no
 * change callback. The code-behind only loads its markup and wraps the property, so whatever the
 * brush colours is decided wherever SBrush is bound or read.
 */
using System.Windows;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// LoadingWait.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingWait
    {
        //DependencyProperty 依赖属性 
        public static readonly DependencyProperty SBrushProperty = DependencyProperty.Register("SBrush", typeof(System.Windows.Media.SolidColorBrush), typeof(LoadingWait), new FrameworkPropertyMetadata(null));

        #region 构造方法
        public LoadingWait()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性
        public SolidColorBrush SBrush
        {
            get { return (SolidColorBrush)GetValue(SBrushProperty); }
            set { SetValue(SBrushProperty, value); }
        }
        #endregion
    }
}
