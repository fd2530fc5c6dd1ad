/*
 * Decides whether a path suits the current UI culture. Any Chinese culture tag accepts every path.
 * Any other culture rejects a path containing a character in the CJK unified ideograph range 一 to
 * 龻: under en-US, a path with 文 returns false and C:\Docs returns true.
 */
using System.Text.RegularExpressions;
using System.Globalization;

namespace SoltaRix.Helpers
{
    public class RegexHelper
    {
        public static bool PathRegex2Chinese(string path)
        {
            switch (CultureInfo.CurrentCulture.IetfLanguageTag)
            {
                case "zh-Hans":
                case "zh":
                case "zh-CN":
                case "zh-SG":

                case "zh-Hant":                  
                case "zh-HK":
                case "zh-MO":
                case "zh-TW":
                    return true;
                default:
                    string p = @"[一-龻]";
                    if (Regex.IsMatch(path, p))
                    {
                        return false;
                    }
                    else return true;
            }

        }
    }
}
