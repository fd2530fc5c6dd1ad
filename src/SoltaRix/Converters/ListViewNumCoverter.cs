/*
 * Turns a ListViewItem into its one-based row number as a string, by asking its owning ListView's
 * container generator for the item's index.
 */
#region

using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

#endregion

namespace SoltaRix.Converters
{
    internal class ListViewNumCoverter : IValueConverter
    {
        public object Convert(object value, Type TargetType, object parameter, CultureInfo culture)
        {
            var item = (ListViewItem)value;
            var listView = ItemsControl.ItemsControlFromItemContainer(item) as ListView;
            // IndexFromContainer gives -1 for a container the generator does not know, which shows
            // as "0".
            return (listView.ItemContainerGenerator.IndexFromContainer(item) + 1).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
