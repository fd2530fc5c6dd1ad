/*
 * Shapebox is a RadioButton whose template holds a popup of ten shape buttons. Its dependency
 * properties give that template ten captions, four state images, popup placement, vertical offset,
 * a border brush and the current shape in LSShapeType. None of these properties has a change
 * callback, so setting them runs no code in this class. A click opens the template's Popup named
 * "pop". Each mouse enter runs UpdateElements, which looks up the ten ToolBarAIRadioBtn parts by
 * name and checks the one that matches LSShapeType. Both handlers need the template to be applied
 * and to contain those names.
 */
using SoltaRix.Enums.VP;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// Shapebox.xaml 的交互逻辑
    /// </summary>
    public partial class Shapebox : RadioButton
    {
        public Shapebox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 矩形按钮文字
        /// </summary>
        public static readonly DependencyProperty RectTextProperty =
            DependencyProperty.Register("RectText", typeof(string), typeof(Shapebox));
        /// <summary>
        /// Registered without metadata, so this caption and the nine like it read null until set.
        /// </summary>
        public string RectText
        {
            get { return (string)GetValue(RectTextProperty); }
            set { SetValue(RectTextProperty, value); }
        }

        /// <summary>
        /// 实心矩形按钮文字
        /// </summary>
        public static readonly DependencyProperty SolidRectTextProperty =
            DependencyProperty.Register("SolidRectText", typeof(string), typeof(Shapebox));
        public string SolidRectText
        {
            get { return (string)GetValue(SolidRectTextProperty); }
            set { SetValue(SolidRectTextProperty, value); }
        }

        /// <summary>
        /// 三角形按钮文字
        /// </summary>
        public static readonly DependencyProperty TriangleTextProperty =
            DependencyProperty.Register("TriangleText", typeof(string), typeof(Shapebox));
        public string TriangleText
        {
            get { return (string)GetValue(TriangleTextProperty); }
            set { SetValue(TriangleTextProperty, value); }
        }

        /// <summary>
        /// 实心三角形按钮文字
        /// </summary>
        public static readonly DependencyProperty SolidTriangleTextProperty =
            DependencyProperty.Register("SolidTriangleText", typeof(string), typeof(Shapebox));
        public string SolidTriangleText
        {
            get { return (string)GetValue(SolidTriangleTextProperty); }
            set { SetValue(SolidTriangleTextProperty, value); }
        }

        /// <summary>
        /// 椭圆形按钮文字
        /// </summary>
        public static readonly DependencyProperty EllipseTextProperty =
            DependencyProperty.Register("EllipseText", typeof(string), typeof(Shapebox));
        public string EllipseText
        {
            get { return (string)GetValue(EllipseTextProperty); }
            set { SetValue(EllipseTextProperty, value); }
        }

        /// <summary>
        /// 实心椭圆形按钮文字
        /// </summary>
        public static readonly DependencyProperty SolidEllipseTextProperty =
            DependencyProperty.Register("SolidEllipseText", typeof(string), typeof(Shapebox));
        public string SolidEllipseText
        {
            get { return (string)GetValue(SolidEllipseTextProperty); }
            set { SetValue(SolidEllipseTextProperty, value); }
        }

        /// <summary>
        /// 直线按钮文字
        /// </summary>
        public static readonly DependencyProperty StraightLineTextProperty =
            DependencyProperty.Register("StraightLineText", typeof(string), typeof(Shapebox));
        public string StraightLineText
        {
            get { return (string)GetValue(StraightLineTextProperty); }
            set { SetValue(StraightLineTextProperty, value); }
        }

        /// <summary>
        /// 虚线按钮文字
        /// </summary>
        public static readonly DependencyProperty VirtualLineTextProperty =
            DependencyProperty.Register("VirtualLineText", typeof(string), typeof(Shapebox));
        public string VirtualLineText
        {
            get { return (string)GetValue(VirtualLineTextProperty); }
            set { SetValue(VirtualLineTextProperty, value); }
        }

        /// <summary>
        /// 箭头按钮文字
        /// </summary>
        public static readonly DependencyProperty ArrowTextProperty =
            DependencyProperty.Register("ArrowText", typeof(string), typeof(Shapebox));
        public string ArrowText
        {
            get { return (string)GetValue(ArrowTextProperty); }
            set { SetValue(ArrowTextProperty, value); }
        }

        /// <summary>
        /// 双向箭头按钮文字
        /// </summary>
        public static readonly DependencyProperty TwoArrowTextProperty =
            DependencyProperty.Register("TwoArrowText", typeof(string), typeof(Shapebox));
        public string TwoArrowText
        {
            get { return (string)GetValue(TwoArrowTextProperty); }
            set { SetValue(TwoArrowTextProperty, value); }
        }

        /// <summary>
        /// 背景图片路径
        /// </summary>
        public static readonly DependencyProperty BackSourceProperty =
           DependencyProperty.Register("BackGroudSource", typeof(ImageSource)
               , typeof(Shapebox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// The registration name "BackGroudSource" matches this CLR name, while the field is called
        /// BackSourceProperty. The null callback leaves the default at null and adds no change
        /// handling.
        /// </summary>
        public ImageSource BackGroudSource
        {
            get { return (ImageSource)GetValue(BackSourceProperty); }
            set { SetValue(BackSourceProperty, value); }
        }

        /// <summary>
        /// 背景禁用图片路径
        /// </summary>
        public static readonly DependencyProperty BackDisabledSourceProperty =
           DependencyProperty.Register("BackGroudDisabledSource", typeof(ImageSource)
               , typeof(Shapebox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Image for the disabled state. It is registered like BackGroudSource, with a null default
        /// and no callback.
        /// </summary>
        public ImageSource BackGroudDisabledSource
        {
            get { return (ImageSource)GetValue(BackDisabledSourceProperty); }
            set { SetValue(BackDisabledSourceProperty, value); }
        }

        /// <summary>
        /// 鼠标悬浮图片路径
        /// </summary>
        public static readonly DependencyProperty BackHoverSourceProperty =
            DependencyProperty.Register("BackGroudHoverSource", typeof(ImageSource)
                , typeof(Shapebox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Image for the hover state. It also defaults to null.
        /// </summary>
        public ImageSource BackGroudHoverSource
        {
            get { return (ImageSource)GetValue(BackHoverSourceProperty); }
            set { SetValue(BackHoverSourceProperty, value); }
        }

        /// <summary>
        /// 选中图片路径
        /// </summary>
        public static readonly DependencyProperty CheckedSourceProperty =
          DependencyProperty.Register("CheckedSource", typeof(ImageSource)
              , typeof(Shapebox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// Image for the checked state. It defaults to null, and nothing in this class reads it.
        /// </summary>
        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        /// <summary>
        /// 形状
        /// </summary>
        public static readonly DependencyProperty LSShapeTypeProperty =
            DependencyProperty.Register("LSShapeType", typeof(VPShapeTypeEnum), typeof(Shapebox));
        /// <summary>
        /// Only UpdateElements reads LSShapeType. Changing it does not re-check the popup buttons
        /// until the next mouse enter. Without metadata it defaults to the enum's zero value.
        /// </summary>
        public VPShapeTypeEnum LSShapeType
        {
            get { return (VPShapeTypeEnum)GetValue(LSShapeTypeProperty); }
            set { SetValue(LSShapeTypeProperty, value); }
        }

        /// <summary>
        /// Pop打开方向
        /// </summary>
        public static readonly DependencyProperty PopPlacementPropety =
            DependencyProperty.Register("PopPlacement", typeof(PlacementMode), typeof(Shapebox));
        /// <summary>
        /// With no metadata, PlacementMode defaults to its zero value, Absolute.
        /// </summary>
        public PlacementMode PopPlacement
        {
            get { return (PlacementMode)GetValue(PopPlacementPropety); }
            set { SetValue(PopPlacementPropety, value); }
        }

        /// <summary>
        /// 边框背景色
        /// </summary>
        public static readonly DependencyProperty BorderBackBrushPropety =
            DependencyProperty.Register("BorderBackBrush", typeof(SolidColorBrush), typeof(Shapebox));
        /// <summary>
        /// The property type is SolidColorBrush, so assigning a gradient or other brush makes
        /// SetValue throw.
        /// </summary>
        public SolidColorBrush BorderBackBrush
        {
            get { return (SolidColorBrush)GetValue(BorderBackBrushPropety); }
            set { SetValue(BorderBackBrushPropety, value); }
        }

        /// <summary>
        /// popup垂直偏移量
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(Shapebox));
        /// <summary>
        /// Defaults to 0.0 because no metadata is given.
        /// </summary>
        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// 每次鼠标进入后，根据选中的形状属性值，判断并确认控件选中的Checked状态
        /// </summary>
        private void UpdateElements()
        {
            // FindName returns null if the template has not been applied or lacks the name. A
            // switch case whose button was not found then throws NullReferenceException.
            ToolBarAIRadioBtn rectBtn = this.Template.FindName("RectBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn solidRectBtn = this.Template.FindName("SolidRectBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn triangleBtn = this.Template.FindName("TriangleBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn solidTriangleBtn = this.Template.FindName("SolidTriangleBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn ellipseBtn = this.Template.FindName("EllipseBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn solidEllipseBtn = this.Template.FindName("SolidEllipseBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn straightLineBtn = this.Template.FindName("StraightLineBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn virtualLineBtn = this.Template.FindName("VirtualLineBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn arrowBtn = this.Template.FindName("ArrowBtn", this) as ToolBarAIRadioBtn;
            ToolBarAIRadioBtn twoDirectionArrowBtn = this.Template.FindName("TwoDirectionArrowBtn", this) as ToolBarAIRadioBtn;

            // Only the button matching the current shape is set to true. This method clears no
            // other button.
            switch (LSShapeType)
            {
                case VPShapeTypeEnum.Rect:
                    rectBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.SolidRect:
                    solidRectBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.Triangle:
                    triangleBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.SolidTriangle:
                    solidTriangleBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.Ellipse:
                    ellipseBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.SolidEllipse:
                    solidEllipseBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.StraightLine:
                    straightLineBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.VirtualLine:
                    virtualLineBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.Arrow:
                    arrowBtn.IsChecked = true;
                    break;
                case VPShapeTypeEnum.TwoDirectionArrow:
                    twoDirectionArrowBtn.IsChecked = true;
                    break;
                // A shape value without a matching case leaves every button unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Running the sync on every mouse enter means the popup reflects LSShapeType even after it
        /// was changed from outside this control.
        /// </summary>
        private void UC_MouseEnter(object sender, MouseEventArgs e)
        {
            UpdateElements();
        }

        private void UC_TouchDown(object sender, TouchEventArgs e)
        {
           
        }

        /// <summary>
        /// Nothing in this class sets IsOpen back to false, so closing is left to the Popup itself.
        /// </summary>
        private void UC_Click(object sender, RoutedEventArgs e)
        {
            // As in UpdateElements, this lookup needs the applied template to contain a Popup
            // named "pop".
            Popup pop = this.Template.FindName("pop", this) as Popup;
            pop.IsOpen = true;
            
        }

        private void UC_Click_1(object sender, RoutedEventArgs e)
        {
           
        }
    }
}
