/*
 * TabControl subclass that adds one bool dependency property, IsShowNavigation. It defaults to
 * false because no metadata is given, and this code only stores it for templates or bindings to
 * read.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRix.Controls
{
    internal class MainViewTabControl : TabControl
    {
        public static readonly DependencyProperty IsShowNavigationProperty = DependencyProperty.Register("IsShowNavigation", typeof(bool),
        typeof(MainViewTabControl));

        public bool IsShowNavigation
        {
            get
            {
                return (bool)GetValue(IsShowNavigationProperty);
            }
            set
            {
                SetValue(IsShowNavigationProperty, value);
            }
        }
    }
}
