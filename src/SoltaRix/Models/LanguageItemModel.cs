/*
 * Holds one entry of a language drop-down: a key, a display name and a checked flag. Each setter
 * raises a property-changed notification through ObservableObject every time it runs, even when
 * the value is unchanged, so bound controls refresh.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models
{
    /// <summary>
    /// 语言下拉框的Model
    /// </summary>
    public class LanguageItemModel : ObservableObject
    {
        /// <summary>
        /// Assigns through the properties rather than the fields, so notifications already fire
        /// during construction; IsChecked starts false until a caller sets it.
        /// </summary>
        public LanguageItemModel(string key, string displayName)
        {
            Key = key;
            Display = displayName;
        }

        private string key;
        /// <summary>
        /// 语言Key
        /// </summary>
        public string Key
        {
            get { return key; }
            set
            {
                key = value;
                RaisePropertyChanged("Key");
            }
        }

        private string display;
        /// <summary>
        /// 语言显示名称
        /// </summary>
        public string Display
        {
            get { return display; }
            set
            {
                display = value;
                RaisePropertyChanged("Display");
            }
        }

        private bool isChecked;
        /// <summary>
        /// 是否Checked
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
