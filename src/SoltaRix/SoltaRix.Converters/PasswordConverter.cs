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
                    replaceChar = paramString.First();
                }
            }
            if (value != null)
            {
                realWord = value.ToString();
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
                for (int index = 0; index < curValue.Length; index++)
                {
                    if (curValue.ElementAt(index) == replaceChar)
                    {
                        returnValue += realWord.ElementAt(index);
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
