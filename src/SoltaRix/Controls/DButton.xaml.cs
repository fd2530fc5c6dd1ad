/*
 * A button whose corner radius comes from a plain CLR property, default 4, which is copied into
 * the template border named BD each time the button loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    /// <summary>
    /// DButton.xaml 的交互逻辑
    /// </summary>
    public partial class DButton : Button
    {

        public int CustomCornerRadius
        {
            get { return customCornerRadius; }
            set {
                if (customCornerRadius == value)  return;

                customCornerRadius = value;
            }
        }

        private int customCornerRadius = 4;

        public DButton()
        {
            InitializeComponent();
            this.Loaded += DButton_Loaded;
        }

        void DButton_Loaded(object sender, RoutedEventArgs e)
        {
            // If the template has no BD border, nothing changes; a radius set after loading
            // reaches the border only on the next Loaded event.
            Border b = this.GetTemplateChild("BD") as Border;
            if (b == null)
                return;
            b.CornerRadius = new CornerRadius(CustomCornerRadius);

        }
    }
}
