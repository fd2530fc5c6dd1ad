/*
 * Masks bound text for display and rebuilds it after edits. Convert stores the real text in
 * realWord and returns one mask character per character of it. ConvertBack reads realWord back, so
 * Convert must have run on the same instance first, and each instance holds only one value at a
 * time.
 */
using System;
using System.Linq;
using System.Windows.Data;


namespace SoltaRix.Converters
{
    /// <summary>
    /// 密码掩码转换器
    /// </summary>
    public class PasswordConverter : IValueConverter
{
        private string realWord = "";
        private char replaceChar = '*';

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(parameter!=null)
            {
                string paramString = parameter.ToString();
                if (!string.IsNullOrEmpty(paramString))
                {
                    // The mask character is the first character of the parameter, and it stays in
                    // place for later calls that pass no parameter.
                    replaceChar = paramString.First();
                }
            }
            if (value != null)
            {
                realWord = value.ToString();
            }
            else
            {
                realWord = "";
            }
            string returnVal = "";
            for(int index=0;index< realWord.Length;index++)
            {
                returnVal += replaceChar.ToString();
            }
            return returnVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string returnValue = "";
            if (value != null)
            {
                string curValue = value.ToString();
                int lastTyped = curValue.Length - 1;
                while (lastTyped >= 0 && curValue.ElementAt(lastTyped) == replaceChar)
                {
                    lastTyped--;
                }
                // Masked characters after the last typed one are shifted by this offset so they
                // line up with the end of realWord. Example: realWord "abcd" is shown as "****";
                // typing x at position 1 gives "*x***", lastTyped is 1, the offset is -1, and the
                // result is "axbcd".
                int tailOffset = realWord.Length - curValue.Length;
                for (int index = 0; index < curValue.Length; index++)
                {
                    if (curValue.ElementAt(index) == replaceChar)
                    {
                        int realIndex = lastTyped >= 0 && index > lastTyped ? index + tailOffset : index;
                        if (realIndex >= 0 && realIndex < realWord.Length)
                        {
                            returnValue += realWord.ElementAt(realIndex);
                        }
                    }
                    else
                    {
                        returnValue += curValue.ElementAt(index);
                    }
                }
            }
            return returnValue;
        }
    }
}
