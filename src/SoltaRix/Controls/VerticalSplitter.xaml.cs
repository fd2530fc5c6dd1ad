/*
 * A two-pane control. Its PercentRate, default 0.5, records the left pane's share of the total
 * width after each splitter drag. Its LineWidth sets both the divider stroke and a wider backing
 * border.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SoltaRix.Controls
{
    /// <summary>
    /// VerticalSplitter.xaml 的交互逻辑
    /// </summary>
    public partial class VerticalSplitter : UserControl
    {
        /// <summary>
        /// 分割比例
        /// </summary>
        public double PercentRate
        {
            get { return (double) GetValue(PercentRateProperty); }
            set
            {
                SetValue(PercentRateProperty, value);
            }
        }

        public static readonly DependencyProperty PercentRateProperty =
            DependencyProperty.Register("PercentRate", typeof(double), typeof(VerticalSplitter), new PropertyMetadata(0.5, PercentRatePropertyChangedCallback));

        /// <summary>
        /// Assigns the value again only when it lies strictly between 0 and 1; values outside that
        /// range, such as 1.5, are not rejected and stay as stored.
        /// </summary>
        private static void PercentRatePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VerticalSplitter splitter = (VerticalSplitter)d;
            double DoubleVaule = (double)e.NewValue;
            if (DoubleVaule > 0 && DoubleVaule < 1)
            {
                splitter.PercentRate = (double)e.NewValue;
            }
        }

        /// <summary>
        /// 分割线宽度
        /// </summary>
        public double LineWidth
        {
            get { return (double) GetValue(LineWidthProperty); }
            set { SetValue(LineWidthProperty, value); }
        }

        public static readonly DependencyProperty LineWidthProperty =
            DependencyProperty.Register("LineWidth", typeof (double), typeof (VerticalSplitter), new PropertyMetadata(0.0,LineWidthChanged ));

        private static void LineWidthChanged(DependencyObject d,DependencyPropertyChangedEventArgs e )
        {
            VerticalSplitter splitter = d as VerticalSplitter;
            if (splitter == null)
                return;
            splitter.Splitter.StrokeThickness = (double) e.NewValue;
            // The backing border is 18 times the line width; for example, a width of 2 gives a
            // stroke of 2 and a border 36 wide.
            splitter.BackBorder.Width = (double) e.NewValue * 18;
        }

        public VerticalSplitter()
        {
            InitializeComponent();
        }

        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Ratio of the left pane's rendered width to the whole control; for example, 300 over
            // 1000 gives 0.3.
            PercentRate = Left.ActualWidth/this.ActualWidth;
        }
    }
}
