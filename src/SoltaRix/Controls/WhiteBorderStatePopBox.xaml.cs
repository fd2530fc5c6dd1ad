/*
 * A CheckBox subclass that keeps a WhiteBorderStateEnum and shows the group of template images
 * belonging to that state while hiding the other two groups. The state binds two-way by default,
 * and its change callback calls UpdateStateByType, which looks up twelve named Image elements in
 * the applied ControlTemplate and toggles their Visibility. A state change can arrive before any
 * template exists, so OnApplyTemplate repeats the update with the current value, and the two paths
 * together cover either order. The many ImageSource properties store pictures for each state and
 * are not read here.
 */
using SoltaRix.Enums.VP;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// WhiteBorderStatePopBox.xaml 的交互逻辑
    /// </summary>
    public partial class WhiteBorderStatePopBox : CheckBox
    {
        /// <summary>
        /// InitializeComponent may set the template and state. Any update attempted before the
        /// template is applied returns without effect.
        /// </summary>
        public WhiteBorderStatePopBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting this runs WhiteBorderStateChanged only when the new value differs from the
        /// current effective value.
        /// </summary>
        public WhiteBorderStateEnum WhiteBorderState
        {
            get { return (WhiteBorderStateEnum)GetValue(WhiteBorderStateProperty); }
            set { SetValue(WhiteBorderStateProperty, value); }
        }

        
        /// <summary>
        /// BindsTwoWayByDefault lets a plain XAML binding write the value back to its source
        /// without Mode=TwoWay. The metadata is built from the callback alone, so the default is
        /// the enum's zero value, and assigning that same value at start fires no callback;
        /// OnApplyTemplate covers that case.
        /// </summary>
        public static readonly DependencyProperty WhiteBorderStateProperty =
            DependencyProperty.Register("WhiteBorderState", typeof(WhiteBorderStateEnum), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(WhiteBorderStateChanged) { BindsTwoWayByDefault = true });

        /// <summary>
        /// WPF calls this static callback after the value changes. It forwards the new value to the
        /// instance so the visible images follow the state.
        /// </summary>
        private static void WhiteBorderStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WhiteBorderStatePopBox obj = d as WhiteBorderStatePopBox;
            // e.NewValue arrives boxed as object, and the cast unboxes it back to the enum.
            WhiteBorderStateEnum state = (WhiteBorderStateEnum)e.NewValue;
            obj.UpdateStateByType(state);
        }


        /// <summary>
        /// Makes exactly one of three four-image groups visible and hides the other eight images.
        /// Each group shares a name prefix in the template: WB, ANO or M.
        /// </summary>
        public void UpdateStateByType(WhiteBorderStateEnum state)
        {
            // FindName needs the templated parent, this, to search the instantiated template tree.
            // The method returns early when no template is applied or when the template has no WBN
            // element. Only WBN is tested, and the other eleven lookups below are used without
            // null checks, so the template must define all twelve names as Image elements.
            if (this.Template == null || this.Template.FindName("WBN", this) == null)
            {
                return;
            }
            Image __WBN = this.Template.FindName("WBN", this) as Image;
            Image __WBH = this.Template.FindName("WBH", this) as Image;
            Image __WBC = this.Template.FindName("WBC", this) as Image;
            Image __WBD = this.Template.FindName("WBD", this) as Image;

            Image __ANON = this.Template.FindName("ANON", this) as Image;
            Image __ANOH = this.Template.FindName("ANOH", this) as Image;
            Image __ANOC = this.Template.FindName("ANOC", this) as Image;
            Image __ANOD = this.Template.FindName("ANOD", this) as Image;

            Image __MN = this.Template.FindName("MN", this) as Image;
            Image __MH = this.Template.FindName("MH", this) as Image;
            Image __MC = this.Template.FindName("MC", this) as Image;
            Image __MD = this.Template.FindName("MD", this) as Image;

            // Hidden, unlike Collapsed, keeps the hidden images in layout, so switching state does
            // not change the control's measured size. A value outside the three cases changes
            // nothing and leaves the previous group showing.
            switch (state)
            {
                case WhiteBorderStateEnum.WhiteBorder:
                    {
                        __WBC.Visibility = Visibility.Visible;
                        __WBH.Visibility = Visibility.Visible;
                        __WBN.Visibility = Visibility.Visible;
                        __WBD.Visibility = Visibility.Visible;

                        __ANOC.Visibility = Visibility.Hidden;
                        __ANOH.Visibility = Visibility.Hidden;
                        __ANON.Visibility = Visibility.Hidden;
                        __ANOD.Visibility = Visibility.Hidden;

                        __MN.Visibility = Visibility.Hidden;
                        __MH.Visibility = Visibility.Hidden;
                        __MC.Visibility = Visibility.Hidden;
                        __MD.Visibility = Visibility.Hidden;
                    } break;
                // For example, Annotation shows ANON, ANOH, ANOC and ANOD and hides WBN, WBH, WBC,
                // WBD, MN, MH, MC and MD.
                case WhiteBorderStateEnum.Annotation:
                    {
                        __WBC.Visibility = Visibility.Hidden;
                        __WBH.Visibility = Visibility.Hidden;
                        __WBD.Visibility = Visibility.Hidden;
                        __WBN.Visibility = Visibility.Hidden;

                        __ANOC.Visibility = Visibility.Visible;
                        __ANOH.Visibility = Visibility.Visible;
                        __ANOD.Visibility = Visibility.Visible;
                        __ANON.Visibility = Visibility.Visible;                     

                        __MN.Visibility = Visibility.Hidden;
                        __MH.Visibility = Visibility.Hidden;
                        __MC.Visibility = Visibility.Hidden;
                        __MD.Visibility = Visibility.Hidden;
                    } break;
                case WhiteBorderStateEnum.Mouse:
                    {
                        __WBC.Visibility = Visibility.Hidden;
                        __WBH.Visibility = Visibility.Hidden;
                        __WBN.Visibility = Visibility.Hidden;
                        __WBD.Visibility = Visibility.Hidden;

                        __ANOC.Visibility = Visibility.Hidden;
                        __ANOH.Visibility = Visibility.Hidden;
                        __ANOD.Visibility = Visibility.Hidden;
                        __ANON.Visibility = Visibility.Hidden;

                        __MN.Visibility = Visibility.Visible;
                        __MH.Visibility = Visibility.Visible;
                        __MC.Visibility = Visibility.Visible;
                        __MD.Visibility = Visibility.Visible;
                    } break;
            }
            
        }

        /// <summary>
        /// Template parts exist only after the template is applied, so this re-runs the update with
        /// the current state. Without it, a state set before templating, or one left at its
        /// default, would leave the twelve images at whatever visibility the template gives them.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateStateByType(WhiteBorderState);
        }

        /// <summary>
        /// Each state has a base, hover, checked and disabled image source below. None of them is
        /// read in this code-behind; they are only stored for whatever binds to them.
        /// </summary>
        public ImageSource WBSource
        {
            get { return (ImageSource)GetValue(WBSourceProperty); }
            set { SetValue(WBSourceProperty, value); }
        }

        public static readonly DependencyProperty WBSourceProperty =
            DependencyProperty.Register("WBSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));

        public ImageSource AnnotationSource
        {
            get { return (ImageSource)GetValue(AnnotationSourceProperty); }
            set { SetValue(AnnotationSourceProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so it also defaults to null, just like the registrations
        /// that pass null explicitly.
        /// </summary>
        public static readonly DependencyProperty AnnotationSourceProperty =
            DependencyProperty.Register("AnnotationSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox));


        /// <summary>
        /// The property and its registered name are spelled MosueSource, while the field is
        /// MouseSourceProperty. Markup and bindings must use the registered spelling, MosueSource.
        /// </summary>
        public ImageSource MosueSource
        {
            get { return (ImageSource)GetValue(MouseSourceProperty); }
            set { SetValue(MouseSourceProperty, value); }
        }

        public static readonly DependencyProperty MouseSourceProperty =
            DependencyProperty.Register("MosueSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox));


        public ImageSource WBHoverSource
        {
            get { return (ImageSource)GetValue(WBHoverSourceProperty); }
            set { SetValue(WBHoverSourceProperty, value); }
        }

        public static readonly DependencyProperty WBHoverSourceProperty =
            DependencyProperty.Register("WBHoverSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));


        public ImageSource AnnotationHoverSource
        {
            get { return (ImageSource)GetValue(AnnotationHoverSourceProperty); }
            set { SetValue(AnnotationHoverSourceProperty, value); }
        }

        public static readonly DependencyProperty AnnotationHoverSourceProperty =
            DependencyProperty.Register("AnnotationHoverSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Here the field also carries the MosueHoverSource spelling, unlike MouseCheckedSource and
        /// MouseDisabledSource below.
        /// </summary>
        public ImageSource MosueHoverSource
        {
            get { return (ImageSource)GetValue(MosueHoverSourceProperty); }
            set { SetValue(MosueHoverSourceProperty, value); }
        }

        public static readonly DependencyProperty MosueHoverSourceProperty =
            DependencyProperty.Register("MosueHoverSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));

        public ImageSource WBCheckedSource
        {
            get { return (ImageSource)GetValue(WBCheckedSourceProperty); }
            set { SetValue(WBCheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty WBCheckedSourceProperty =
            DependencyProperty.Register("WBCheckedSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));


        public ImageSource AnnotationCheckedSource
        {
            get { return (ImageSource)GetValue(AnnotationCheckedSourceProperty); }
            set { SetValue(AnnotationCheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty AnnotationCheckedSourceProperty =
            DependencyProperty.Register("AnnotationCheckedSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));


        public ImageSource MouseCheckedSource
        {
            get { return (ImageSource)GetValue(MouseCheckedSourceProperty); }
            set { SetValue(MouseCheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty MouseCheckedSourceProperty =
            DependencyProperty.Register("MouseCheckedSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));

        public ImageSource MouseDisabledSource
        {
            get { return (ImageSource)GetValue(MouseDisabledSourceProperty); }
            set { SetValue(MouseDisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty MouseDisabledSourceProperty =
            DependencyProperty.Register("MouseDisabledSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));

        public ImageSource WBDisabledSource
        {
            get { return (ImageSource)GetValue(WBDisabledSourceProperty); }
            set { SetValue(WBDisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty WBDisabledSourceProperty =
            DependencyProperty.Register("WBDisabledSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));

        public ImageSource AnnotationDisabledSource
        {
            get { return (ImageSource)GetValue(AnnotationDisabledSourceProperty); }
            set { SetValue(AnnotationDisabledSourceProperty, value); }
        }

        public static readonly DependencyProperty AnnotationDisabledSourceProperty =
            DependencyProperty.Register("AnnotationDisabledSource", typeof(ImageSource), typeof(WhiteBorderStatePopBox), new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Has an empty body, so image visibility here is driven only by the change callback and
        /// OnApplyTemplate.
        /// </summary>
        void UC_Loaded(object sender, RoutedEventArgs e)
        { 
            
        }
    }
}
