/*
 * A UserControl that holds three tip strings and a WhiteBorderStateEnum value as dependency
 * properties. When UC_Loaded runs, it checks whichever of its three toggle buttons (AnnBtn, MCBtn,
 * WBBtn) matches that state. The state is read only at that moment, because no change callback is
 * attached to it.
 */
using SoltaRix.Enums.VP;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    public partial class WhiteBorderStateBox : System.Windows.Controls.UserControl
    {

        public string WhiteBorderModeTip
        {
            get { return (string)GetValue(WhiteBorderModeTipProperty); }
            set { SetValue(WhiteBorderModeTipProperty, value); }
        }

        public string AnnotationTip
        {
            get { return (string)GetValue(AnnotationTipProperty); }
            set { SetValue(AnnotationTipProperty, value); }
        }

        public string MouseControlTip
        {
            get { return (string)GetValue(MouseControlTipProperty); }
            set { SetValue(MouseControlTipProperty, value); }
        }

        public WhiteBorderStateEnum WhiteBorderState
        {
            get { return (WhiteBorderStateEnum)GetValue(WhiteBorderStateProperty); }
            set { SetValue(WhiteBorderStateProperty, value); }
        }

        /// <summary>
        /// The tip properties are registered without metadata, so each one reads as null until it
        /// is set.
        /// </summary>
        public static readonly DependencyProperty WhiteBorderModeTipProperty =
            DependencyProperty.Register("WhiteBorderModeTip", typeof(string), typeof(WhiteBorderStateBox));

        public static readonly DependencyProperty AnnotationTipProperty =
            DependencyProperty.Register("AnnotationTip", typeof(string), typeof(WhiteBorderStateBox));

        public static readonly DependencyProperty MouseControlTipProperty =
            DependencyProperty.Register("MouseControlTip", typeof(string), typeof(WhiteBorderStateBox));



        /// <summary>
        /// Has no default and no callback, so it starts at the enum's zero value, and later changes
        /// do not re-run the button selection in UC_Loaded.
        /// </summary>
        public static readonly DependencyProperty WhiteBorderStateProperty =
            DependencyProperty.Register("WhiteBorderState", typeof(WhiteBorderStateEnum), typeof(WhiteBorderStateBox));
        
        public WhiteBorderStateBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only sets the matching button to checked and does not itself uncheck the other two. A
        /// state outside the three cases leaves every button as it was.
        /// </summary>
        void UC_Loaded(object sender, RoutedEventArgs e)
        {
            switch (WhiteBorderState)
            {
                case WhiteBorderStateEnum.Annotation:
                    AnnBtn.IsChecked = true;
                    break;
                case WhiteBorderStateEnum.Mouse:
                    MCBtn.IsChecked = true;
                    break;
                case WhiteBorderStateEnum.WhiteBorder:
                    WBBtn.IsChecked = true;
                    break;
            }
        }
    }
}
