/*
 * Formats text for a two-line display. The text is split at its first space, and the part after
 * the space goes on a second line, cut to 10 characters. Text with no space stays on one line, cut
 * to 20 characters.
 */
#region

using System;
using System.Globalization;
using System.Windows.Data;

#endregion

namespace SoltaRix.Converters
{
    public class HotKeyContentFitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            var text = value.ToString();
            var tempSpaceIndex = GetSpaceIndex(text);
            // A space at index 0 is treated as no space. For example, "Ctrl+Shift ABCDEFGHIJKL"
            // becomes "Ctrl+Shift", a new line, then "ABCDEFG...".
            if (tempSpaceIndex > 0)
            {
                text = CreateNewStringWithNewLineAndPointsBySpace(text, tempSpaceIndex);
            }
            else
            {
                text = CreateNewStringWithNewLineAndPoints(text);
            }
            return text;
        }

        private static int GetSpaceIndex(string result)
        {
            var index = result.IndexOf(" ", StringComparison.Ordinal);
            return index;
        }

        private static string CreateNewStringWithNewLineAndPointsBySpace(string value, int spaceIndex)
        {
            var stringBefore = value.Substring(0, spaceIndex);
            var stringAfter = value.Substring(spaceIndex + 1, value.Length - spaceIndex - 1);

            if (stringAfter.Length > 10)
            {
                stringAfter = stringAfter.Substring(0, 7) + "...";
            }
            return stringBefore + Environment.NewLine + stringAfter;
        }

        private static string CreateNewStringWithNewLineAndPoints(string value)
        {
            if (value.Length > 20)
            {
                // 17 characters plus "..." gives the 20-character limit exactly.
                value = value.Substring(0, 17) + "...";
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
