using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 预览上可拖动的裁切/打码框:四个角点和放框的画布(模板中的 PART_CanvasLayout)
    /// </summary>
    [TemplatePart(Name = "PART_CanvasLayout", Type = typeof(Canvas))]
    public class CroppingControl : Control
    {
        #region Properties

        /// <summary>
        /// 放框的画布
        /// </summary>
        public Canvas CanvasLayout { get; private set; }

        public static readonly DependencyProperty LeftTopPointXProperty =
            DependencyProperty.Register("LeftTopPointX", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的LeftTop点 X
        /// </summary>
        public double LeftTopPointX
        {
            get { return (double)GetValue(LeftTopPointXProperty); }
            set { SetValue(LeftTopPointXProperty, value); }
        }

        public static readonly DependencyProperty LeftTopPointYProperty =
            DependencyProperty.Register("LeftTopPointY", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的LeftTop点 Y
        /// </summary>
        public double LeftTopPointY
        {
            get { return (double)GetValue(LeftTopPointYProperty); }
            set { SetValue(LeftTopPointYProperty, value); }
        }

        public static readonly DependencyProperty RightTopPointXProperty =
            DependencyProperty.Register("RightTopPointX", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的RightTop点 X
        /// </summary>
        public double RightTopPointX
        {
            get { return (double)GetValue(RightTopPointXProperty); }
            set { SetValue(RightTopPointXProperty, value); }
        }

        public static readonly DependencyProperty RightTopPointYProperty =
            DependencyProperty.Register("RightTopPointY", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的RightTop点 Y
        /// </summary>
        public double RightTopPointY
        {
            get { return (double)GetValue(RightTopPointYProperty); }
            set { SetValue(RightTopPointYProperty, value); }
        }

        public static readonly DependencyProperty RightBottomPointXProperty =
            DependencyProperty.Register("RightBottomPointX", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的RightBottom点 X
        /// </summary>
        public double RightBottomPointX
        {
            get { return (double)GetValue(RightBottomPointXProperty); }
            set { SetValue(RightBottomPointXProperty, value); }
        }

        public static readonly DependencyProperty RightBottomPointYProperty =
            DependencyProperty.Register("RightBottomPointY", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的RightBottom点 Y
        /// </summary>
        public double RightBottomPointY
        {
            get { return (double)GetValue(RightBottomPointYProperty); }
            set { SetValue(RightBottomPointYProperty, value); }
        }

        public static readonly DependencyProperty LeftBottomPointXProperty =
            DependencyProperty.Register("LeftBottomPointX", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的LeftBottom点 X
        /// </summary>
        public double LeftBottomPointX
        {
            get { return (double)GetValue(LeftBottomPointXProperty); }
            set { SetValue(LeftBottomPointXProperty, value); }
        }

        public static readonly DependencyProperty LeftBottomPointYProperty =
            DependencyProperty.Register("LeftBottomPointY", typeof(double), typeof(CroppingControl),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 框的LeftBottom点 Y
        /// </summary>
        public double LeftBottomPointY
        {
            get { return (double)GetValue(LeftBottomPointYProperty); }
            set { SetValue(LeftBottomPointYProperty, value); }
        }

        #endregion

        #region Method

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            CanvasLayout = GetTemplateChild("PART_CanvasLayout") as Canvas;
        }

        #endregion
    }
}
