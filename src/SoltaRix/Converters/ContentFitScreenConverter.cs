/*
 * Shortens a bound value's text, ending it with "...", so that it fits a width read from the
 * application resource "SchemeBulletWidth". A wider value allows longer text, and ConvertBack
 * always returns null.
 */
#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

#endregion

namespace SoltaRix.Converters
{
    public class ContentFitScreenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            var text = value.ToString();

            var cszWidth = Application.Current.Resources["SchemeBulletWidth"];
            double screenWidth = 0;
            // If the resource text does not parse, screenWidth stays 0, which falls to the final
            // else branch and gets the narrowest limit.
            double.TryParse(cszWidth.ToString(), out screenWidth);
            // The ranges meet at their ends, so exactly 120 takes this branch and exactly 160
            // takes the next. For example, at width 100 a 12-character text becomes its first 7
            // characters plus "...".
            if (screenWidth >= 80 && screenWidth <= 120)
            {
                if (text.Length > 10) text = text.Substring(0, 7) + "...";
            }
            else if (screenWidth >= 120 && screenWidth <= 160)
            {
                if (text.Length > 15) text = text.Substring(0, 12) + "...";
            }
            else if (screenWidth >= 160)
            {
                if (text.Length > 20) text = text.Substring(0, 15) + "...";
            }
            else
            {
                if (text.Length > 10) text = text.Substring(0, 7) + "...";
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
