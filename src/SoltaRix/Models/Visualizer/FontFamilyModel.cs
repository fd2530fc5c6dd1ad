using System.Windows.Media;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 文字工具的字体选项
    /// </summary>
    public class FontFamilyModel : ObservableObject
    {
        public FontFamilyModel(FontFamily family)
        {
            Family = family;
            DisplayName = family == null ? string.Empty : family.Source;
        }

        /// <summary>
        /// 字体
        /// </summary>
        public FontFamily Family { get; set; }

        /// <summary>
        /// 显示的名字
        /// </summary>
        public string DisplayName { get; set; }
    }
}
