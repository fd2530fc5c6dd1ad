/*
 * Check box holding two image sets and two text labels as dependency properties. The images are
 * Source, HoverSource and PressSource, plus the UnCheck-prefixed counterparts UnCheckSource,
 * UnChekckHoverSource and UnCheckPressSource; the labels are CheckedText and UnCheckedText. The
 * class has no callbacks or event handlers, and the constructor only loads the markup. Every
 * property just stores a value, so this code does not decide which image or label appears for a
 * given IsChecked state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using CmOcrService;
using CmConvertService;
using MToolKit.MVVM.Framework;
using SoltaRix.Models;

namespace SoltaRix.Controls
{
    /// <summary>
    /// TwoModelCheckBox.xaml 的交互逻辑
    /// </summary>
    public partial class TwoModelCheckBox : CheckBox
    {
        /// <summary>
        /// Each image property defaults to null and has no change callback, so assigning one
        /// triggers no code here.
        /// </summary>
        public static readonly DependencyProperty UnCheckSourceProperty =
       DependencyProperty.Register("UnCheckSource", typeof(ImageSource),
            typeof(TwoModelCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource UnCheckSource
        {
            get { return (ImageSource)GetValue(UnCheckSourceProperty); }
            set { SetValue(UnCheckSourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(ImageSource),
             typeof(TwoModelCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty UnChekckHoverSourceProperty =
       DependencyProperty.Register("UnChekckHoverSource", typeof(ImageSource),
            typeof(TwoModelCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource UnChekckHoverSource
        {
            get { return (ImageSource)GetValue(UnChekckHoverSourceProperty); }
            set { SetValue(UnChekckHoverSourceProperty, value); }
        }



        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource),
             typeof(TwoModelCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty PressSourceProperty =
        DependencyProperty.Register("PressSource", typeof(ImageSource),
             typeof(TwoModelCheckBox), new FrameworkPropertyMetadata((object)null));


        public ImageSource PressSource
        {
            get { return (ImageSource)GetValue(PressSourceProperty); }
            set { SetValue(PressSourceProperty, value); }
        }

        public static readonly DependencyProperty UnCheckPressSourceProperty =
        DependencyProperty.Register("UnCheckPressSource", typeof(ImageSource),
             typeof(TwoModelCheckBox), new FrameworkPropertyMetadata((object)null));

        public ImageSource UnCheckPressSource
        {
            get { return (ImageSource)GetValue(UnCheckPressSourceProperty); }
            set { SetValue(UnCheckPressSourceProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so CheckedText defaults to null and changing it runs no
        /// code in this class.
        /// </summary>
        public static readonly DependencyProperty CheckedTextProperty =
            DependencyProperty.Register("CheckedText", typeof(string), typeof(TwoModelCheckBox));
        public string CheckedText
        {
            get { return (string)GetValue(CheckedTextProperty); }
            set { SetValue(CheckedTextProperty, value); }
        }

        /// <summary>
        /// The field is spelled UncheckedTextProperty, but the registered name is UnCheckedText,
        /// which matches the CLR property. Markup bindings and style setters must use the
        /// registered name.
        /// </summary>
        public static readonly DependencyProperty UncheckedTextProperty =
            DependencyProperty.Register("UnCheckedText", typeof(string), typeof(TwoModelCheckBox));

        public string UnCheckedText
        {
            get { return (string)GetValue(UncheckedTextProperty); }
            set { SetValue(UncheckedTextProperty, value); }
        }
        /// <summary>
        /// Only InitializeComponent runs; the texts stay null and the images stay unset until
        /// markup or a caller assigns them.
        /// </summary>
        public TwoModelCheckBox()
        {
            InitializeComponent();
        }
    }
}
