/*
 * Defines a radio button that holds four image sources as dependency properties: a plain one and
 * three named for the hover, checked and pressed states. Because they are dependency properties,
 * markup can bind, style or animate them. Nothing in this class reads them; it only registers them
 * and loads its markup.
 */
using SoltaRix.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRix.Controls
{
    /// <summary>
    /// ToolBarAIRadioBtn.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBarAIRadioBtn : RadioButton
    {
        /// <summary>
        /// Each image property here has a null default and no change callback. Setting one stores
        /// the value and runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
       DependencyProperty.Register("Source", typeof(ImageSource),
            typeof(ToolBarAIRadioBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty HoverSourceProperty =
        DependencyProperty.Register("HoverSource", typeof(ImageSource),
             typeof(ToolBarAIRadioBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource HoverSource
        {
            get { return (ImageSource)GetValue(HoverSourceProperty); }
            set { SetValue(HoverSourceProperty, value); }
        }

        public static readonly DependencyProperty CheckedSourceProperty =
        DependencyProperty.Register("CheckedSource", typeof(ImageSource),
             typeof(ToolBarAIRadioBtn), new FrameworkPropertyMetadata((object)null));

        public ImageSource CheckedSource
        {
            get { return (ImageSource)GetValue(CheckedSourceProperty); }
            set { SetValue(CheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty PressedSourceProperty =
        DependencyProperty.Register("PressedSource", typeof(ImageSource),
             typeof(ToolBarAIRadioBtn), new FrameworkPropertyMetadata((object)null));


        public ImageSource PressedSource
        {
            get { return (ImageSource)GetValue(PressedSourceProperty); }
            set { SetValue(PressedSourceProperty, value); }
        }

        /// <summary>
        /// InitializeComponent loads the companion markup. Nothing else happens at construction, so
        /// the image properties stay null until markup or a caller sets them.
        /// </summary>
        public ToolBarAIRadioBtn()
        {
            InitializeComponent();
        }
    }
}
