/*
 * Declares the bindable surface of a partial WPF control: a numeric value with upper and lower
 * bounds and a step value, a title, default text, a flag, two commands and a string parameter. All
 * state lives in dependency properties, and the constructor only loads the markup. Nothing here
 * raises the commands, clamps the value or reacts to changes, so that wiring belongs to the markup
 * that binds to these properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoltaRix.Controls
{
    /// <summary>
    /// SliderSetBox.xaml 的交互逻辑
    /// </summary>
    public partial class SliderSetBox
    {
        public double SliderValue
        {
            get { return (double)GetValue(SliderValueProperty); }
            set { SetValue(SliderValueProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so it defaults to 0.0 and binds one-way by default; a
        /// binding that should push changes back to its source needs Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SliderValueProperty =
                DependencyProperty.Register("SliderValue", typeof(double),
                                            typeof(SliderSetBox));

        public double MaxNum
        {
            get { return (double)GetValue(MaxNumProperty); }
            set { SetValue(MaxNumProperty, value); }
        }

        /// <summary>
        /// MaxNum and MiniNum both default to 0.0, and no coercion here keeps SliderValue between
        /// them or MiniNum below MaxNum.
        /// </summary>
        public static readonly DependencyProperty MaxNumProperty =
               DependencyProperty.Register("MaxNum", typeof(double),
                                           typeof(SliderSetBox));

        public double MiniNum
        {
            get { return (double)GetValue(MiniNumProperty); }
            set { SetValue(MiniNumProperty, value); }
        }

        public static readonly DependencyProperty MiniNumProperty =
               DependencyProperty.Register("MiniNum", typeof(double),
                                           typeof(SliderSetBox));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
              DependencyProperty.Register("Title", typeof(string),
                                          typeof(SliderSetBox));

        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        public static readonly DependencyProperty DefaultTextProperty =
           DependencyProperty.Register("DefaultText", typeof(string),
                                       typeof(SliderSetBox));

        public bool IsShowDefaultBtn
        {
            get { return (bool)GetValue(IsShowDefaultBtnProperty); }
            set { SetValue(IsShowDefaultBtnProperty, value); }
        }

        /// <summary>
        /// An unset flag reads false, the default for bool.
        /// </summary>
        public static readonly DependencyProperty IsShowDefaultBtnProperty =
              DependencyProperty.Register("IsShowDefaultBtn", typeof(bool),
                                          typeof(SliderSetBox));

        public ICommand ResetCommand
        {
            get { return (ICommand)GetValue(ResetCommandProperty); }
            set { SetValue(ResetCommandProperty, value); }
        }

        /// <summary>
        /// Both commands default to null, so whatever invokes them has to handle an unset command.
        /// </summary>
        public static DependencyProperty ResetCommandProperty =
              DependencyProperty.Register("ResetCommand",
                                          typeof(ICommand),
                                          typeof(SliderSetBox));

        public ICommand ValueChangedCommand
        {
            get { return (ICommand)GetValue(ValueChangedCommandProperty); }
            set { SetValue(ValueChangedCommandProperty, value); }
        }

        public static DependencyProperty ValueChangedCommandProperty =
              DependencyProperty.Register("ValueChangedCommand",
                                          typeof(ICommand),
                                          typeof(SliderSetBox));

        public string CommandPamram
        {
            get { return (string)GetValue(CommandParamProperty); }
            set { SetValue(CommandParamProperty, value); }
        }

        /// <summary>
        /// Markup must use the registered name CommandPamram; the field name CommandParamProperty
        /// plays no part in how WPF resolves the property.
        /// </summary>
        public static DependencyProperty CommandParamProperty =
              DependencyProperty.Register("CommandPamram",
                                          typeof(string),
                                          typeof(SliderSetBox));

        public double TickValue
        {
            get { return (double)GetValue(TickValueProperty); }
            set { SetValue(TickValueProperty, value); }
        }

        /// <summary>
        /// TickValue is the one property here with an explicit default, 10.0; the literal must be a
        /// double, since a default whose type differs from the registered type makes registration
        /// throw.
        /// </summary>
        public static DependencyProperty TickValueProperty =
           DependencyProperty.Register("TickValue",
                                       typeof(double),
                                       typeof(SliderSetBox),
                                       new FrameworkPropertyMetadata(10.0));


        public SliderSetBox()
        {
            InitializeComponent();
         
        }

  
    }
}
