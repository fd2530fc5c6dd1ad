/*
 * Button that keeps two image sets: a normal set (Source, HoverSource, PressSource) and a reverse
 * set (ReSource, ReHoverSource, RePressSource). IsReverse chooses which template grid is visible.
 * IsReverseChanged looks up NGrid and ReGrid in the template, shows one and collapses the other.
 * It returns without doing anything while the template or either grid is missing. OnApplyTemplate
 * replays the current IsReverse once the parts exist, so a value set earlier still takes effect.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// TwoModelBtn.xaml 的交互逻辑
    /// </summary>
    public partial class TwoModelBtn : Button
    {
        /// <summary>
        /// The six image properties all default to null and have no callbacks; only IsReverse has
        /// code behind it.
        /// </summary>
        public static readonly DependencyProperty ReSourceProperty =
       DependencyProperty.Register("ReSource", typeof(ImageSource),
            typeof(TwoModelBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource ReSource
        {
            get { return (ImageSource)GetValue(ReSourceProperty); }
            set { SetValue(ReSourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(ImageSource),
             typeof(TwoModelBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty ReHoverSourceProperty =
       DependencyProperty.Register("ReHoverSource", typeof(ImageSource),
            typeof(TwoModelBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource ReHoverSource
        {
            get { return (ImageSource)GetValue(ReHoverSourceProperty); }
            set { SetValue(ReHoverSourceProperty, value); }
        }



        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource),
             typeof(TwoModelBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty PressSourceProperty =
        DependencyProperty.Register("PressSource", typeof(ImageSource),
             typeof(TwoModelBtn), new FrameworkPropertyMetadata((object)null));


        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }

        public static readonly DependencyProperty RePressSourceProperty =
        DependencyProperty.Register("RePressSource", typeof(ImageSource),
             typeof(TwoModelBtn), new FrameworkPropertyMetadata((object)null));


        public ImageSource RePressSource
        {
            get { return (ImageSource)GetValue(RePressSourceProperty); }
            set { SetValue(RePressSourceProperty, value); }
        }

        /// <summary>
        /// No default value is given, so IsReverse starts as false. WPF raises the callback only
        /// when the value changes, which is why the initial layout depends on OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty IsReverseProperty =
        DependencyProperty.Register("IsReverse", typeof(bool), typeof(TwoModelBtn), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsReverseChanged)));

        /// <summary>
        /// The callback is registered for TwoModelBtn, so s arrives as a TwoModelBtn, and only
        /// NewValue is read. If no template is applied, or a named element is absent or is not a
        /// Grid, the method returns and leaves visibility unchanged.
        /// </summary>
        private static void IsReverseChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            TwoModelBtn sender = s as TwoModelBtn;
            bool isReverse = (bool)e.NewValue;
            ControlTemplate template = sender.Template;
            // FindName with sender as the templated parent resolves names declared inside the
            // control template, not names in the surrounding page.
            Grid nGrid = template == null ? null : template.FindName("NGrid", sender) as Grid;
            Grid reGrid = template == null ? null : template.FindName("ReGrid", sender) as Grid;
            if (nGrid == null || reGrid == null)
            {
                return;
            }
            // Exactly one grid ends up visible: true shows ReGrid and collapses NGrid, and false
            // does the opposite. Collapsed also removes the hidden grid from layout.
            if (isReverse)
            {
                nGrid.Visibility = Visibility.Collapsed;
                reGrid.Visibility = Visibility.Visible;
            }
            else
            {
                nGrid.Visibility = Visibility.Visible;
                reGrid.Visibility = Visibility.Collapsed;
            }
        }

        public bool IsReverse
        {
            get { return (bool)GetValue(IsReverseProperty); }
            set { SetValue(IsReverseProperty, value); }
        }
        public TwoModelBtn()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Builds event args whose NewValue is the current IsReverse; the old value is never
            // read by the callback. For example, if IsReverse was never set it is false, so after
            // the template loads NGrid is visible and ReGrid is collapsed.
            IsReverseChanged(this, new DependencyPropertyChangedEventArgs(IsReverseProperty, !IsReverse, IsReverse));
        }
    }
}
