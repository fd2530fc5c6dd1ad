using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    internal class MainViewTabControl : TabControl
    {
        public static readonly DependencyProperty IsShowNavigationTransProperty = DependencyProperty.Register("IsShowNavigation", typeof(bool),
        typeof(MainViewTabControl));

        public bool IsShowNavigation
        {
            get
            {
                return (bool)GetValue(IsShowNavigationTransProperty);
            }
            set
            {
                SetValue(IsShowNavigationTransProperty, value);
            }
        }
    }
}
