/*
 * Multiplies the bound number by the factor given as ConverterParameter, and ConvertBack divides
 * by it; both parse the parameter with the invariant culture. For example, 200 with "0.5" gives
 * 100, and 100 converts back to 200.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SoltaRix.Converters
{
    public class ScaleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var d = System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            var d2 = Double.Parse(parameter.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            return d * d2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var d = Double.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            var d2 = Double.Parse(parameter.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            // This is double division, so a parameter of 0 yields Infinity or NaN instead of
            // throwing.
            return d / d2;
        }
    }
}
