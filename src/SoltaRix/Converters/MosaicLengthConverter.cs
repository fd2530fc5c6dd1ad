/*
 * A multi-binding converter that gives a box side length as the second value minus the first,
 * clamped at 0. It returns 0 when either value is not a double, and it converts one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRix.Converters
{
    /// <summary>
    /// 打码框的宽(高):右下角与左上角坐标之差
    /// </summary>
    public class MosaicLengthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: 40 and 130 give 90, and 130 and 40 give 0. Unset or non-double inputs also
            // give 0.
            if (!(values[0] is double) || !(values[1] is double)) return 0d;
            return Math.Max(0d, (double)values[1] - (double)values[0]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
