/*
 * Pairs a language code with the name shown for it, and supplies the fixed list of eight languages
 * offered for image translation.
 */
using System.Collections.ObjectModel;

namespace SoltaRix.Models.SubWindows
{
    /// <summary>
    /// 图片翻译支持的语言
    /// </summary>
    public class FigTransLanguage
    {
        /// <summary>
        /// 语言代码(如 en、zh)
        /// </summary>
        public string NCode { get; set; }

        /// <summary>
        /// 显示的名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 支持的语言
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<FigTransLanguage> GetLanuages()
        {
            // Each call builds a new collection of new objects, so a caller can edit or bind its
            // own copy without affecting any other. Callers receive the entries in the order
            // written here.
            return new ObservableCollection<FigTransLanguage>
            {
                new FigTransLanguage { NCode = "zh", Name = "中文" },
                new FigTransLanguage { NCode = "en", Name = "English" },
                new FigTransLanguage { NCode = "ja", Name = "日本語" },
                new FigTransLanguage { NCode = "ko", Name = "한국어" },
                new FigTransLanguage { NCode = "fr", Name = "Français" },
                new FigTransLanguage { NCode = "de", Name = "Deutsch" },
                new FigTransLanguage { NCode = "es", Name = "Español" },
                new FigTransLanguage { NCode = "ru", Name = "Русский" }
            };
        }
    }
}
