/*
 * Wraps a WPF FontFamily for a font picker and works out, once at construction, which name to show
 * for it; both values are bindable and notify on change.
 */
using MToolKit.MVVM.Framework;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 字体
    /// </summary>
    public class FontFamilyModel : ObservableObject
    {
        public FontFamilyModel(FontFamily family)
        {
            this.family = family;
            // The current UI culture name, e.g. "zh-CN", becomes an XmlLanguage used as a key into
            // the family's localized names; a family with no name for that language shows its
            // Source string. Setting Family later does not recompute DisplayName.
            var language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentUICulture.Name);
            displayName = family.FamilyNames.ContainsKey(language) ? family.FamilyNames[language] : family.Source;
        }

        #region 属性

        private FontFamily family;
        public FontFamily Family
        {
            get { return family; }
            set
            {
                family = value;
                RaisePropertyChanged("Family");
            }
        }

        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        #endregion
    }
}
