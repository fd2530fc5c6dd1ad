/*
 * A canvas holding a 240 px circular lens filled with a VisualBrush of Target, with a transparent
 * drag thumb over the lens and a close button. LensLeft and LensTop hold the lens position.
 * Dragging writes them clamped to the canvas, and changes to them or to Target or MagnifierScale
 * run UpdateLens. UpdateLens repositions all three elements and sets the brush Viewbox to a square
 * of side 240/scale centred on the lens centre, which the brush stretches across the lens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SoltaRix.Controls
{
    /// <summary>
    /// 放大镜：圆形镜片显示目标元素在镜片下的部分，按 MagnifierScale 倍放大；可拖动，右上角关闭
    /// </summary>
    public class MagnifierLens : Canvas
    {
        #region 依赖属性

        /// <summary>
        /// Changing Target swaps the brush's visual through UpdateLens.
        /// </summary>
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register("Target", typeof(Visual), typeof(MagnifierLens), new FrameworkPropertyMetadata(null, OnLensChanged));

        /// <summary>
        /// Defaults to 2; UpdateLens also treats 0 or negative values as 2.
        /// </summary>
        public static readonly DependencyProperty MagnifierScaleProperty =
            DependencyProperty.Register("MagnifierScale", typeof(int), typeof(MagnifierLens), new FrameworkPropertyMetadata(2, OnLensChanged));

        /// <summary>
        /// BindsTwoWayByDefault lets positions written by Thumb_DragDelta flow back to a bound
        /// source without setting Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty LensLeftProperty =
            DependencyProperty.Register("LensLeft", typeof(double), typeof(MagnifierLens), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLensChanged));

        public static readonly DependencyProperty LensTopProperty =
            DependencyProperty.Register("LensTop", typeof(double), typeof(MagnifierLens), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLensChanged));

        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(MagnifierLens));

        /// <summary>
        /// 被放大的元素
        /// </summary>
        public Visual Target
        {
            get { return (Visual)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        /// <summary>
        /// 放大倍数
        /// </summary>
        public int MagnifierScale
        {
            get { return (int)GetValue(MagnifierScaleProperty); }
            set { SetValue(MagnifierScaleProperty, value); }
        }

        public double LensLeft
        {
            get { return (double)GetValue(LensLeftProperty); }
            set { SetValue(LensLeftProperty, value); }
        }

        public double LensTop
        {
            get { return (double)GetValue(LensTopProperty); }
            set { SetValue(LensTopProperty, value); }
        }

        /// <summary>
        /// 关闭放大镜的命令
        /// </summary>
        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        #endregion

        /// <summary>
        /// Diameter of both the lens and the thumb; the close-button offset and the drag limits
        /// depend on it.
        /// </summary>
        private const double LensSize = 240;
        /// <summary>
        /// With Absolute units, the Viewbox is given in Target's coordinate units rather than as
        /// 0..1 fractions; Stretch.Fill maps that square onto the lens.
        /// </summary>
        private readonly VisualBrush brush = new VisualBrush() { ViewboxUnits = BrushMappingMode.Absolute, Stretch = Stretch.Fill };
        private readonly Ellipse lens;
        private readonly Thumb thumb;
        private readonly Button closeBtn;

        public MagnifierLens()
        {
            // The lens ignores hit testing, so mouse input reaches the thumb over it.
            lens = new Ellipse() { Width = LensSize, Height = LensSize, Fill = brush, Stroke = Brushes.Gray, StrokeThickness = 3, IsHitTestVisible = false };
            thumb = new Thumb() { Width = LensSize, Height = LensSize, Opacity = 0, Cursor = Cursors.SizeAll };
            thumb.DragDelta += Thumb_DragDelta;
            closeBtn = new Button() { Content = "X", Width = 24, Height = 24 };
            closeBtn.Click += (s, e) =>
            {
                if (CloseCommand != null && CloseCommand.CanExecute(null)) CloseCommand.Execute(null);
            };
            Children.Add(lens);
            Children.Add(thumb);
            Children.Add(closeBtn);
            // Lays out at the default position (100, 100) before any property is set; the brush
            // has no visual until Target is assigned.
            UpdateLens();
        }

        private static void OnLensChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as MagnifierLens).UpdateLens();
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Clamps to 0..ActualWidth−240. The inner Max keeps that upper limit from going
            // negative on a canvas narrower than the lens, pinning the lens at 0. For example,
            // width 1000, LensLeft 700 and a drag of +200 give 760.
            LensLeft = Math.Max(0, Math.Min(Math.Max(0, ActualWidth - LensSize), LensLeft + e.HorizontalChange));
            LensTop = Math.Max(0, Math.Min(Math.Max(0, ActualHeight - LensSize), LensTop + e.VerticalChange));
        }

        /// <summary>
        /// 镜片位置与放大区域：以镜片中心为中心、边长为镜片/倍数的区域
        /// </summary>
        private void UpdateLens()
        {
            SetLeft(lens, LensLeft);
            SetTop(lens, LensTop);
            SetLeft(thumb, LensLeft);
            SetTop(thumb, LensTop);
            // Places the 24 px button at the top-right corner of the lens's bounding square.
            SetLeft(closeBtn, LensLeft + LensSize - 24);
            SetTop(closeBtn, LensTop);
            brush.Visual = Target;
            double scale = MagnifierScale > 0 ? MagnifierScale : 2;
            double size = LensSize / scale;
            // For example, LensLeft and LensTop 100 at scale 2 give size 120 and a Viewbox of
            // (160, 160, 120, 120). That 120 px area fills the 240 px lens, a 2× magnification.
            brush.Viewbox = new Rect(LensLeft + LensSize / 2 - size / 2, LensTop + LensSize / 2 - size / 2, size, size);
        }
    }
}
