using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 文字工具的字号选项
    /// </summary>
    public class FontSizeModel : ObservableObject
    {
        public FontSizeModel(int sizeValue)
        {
            SizeValue = sizeValue;
        }

        /// <summary>
        /// 字号
        /// </summary>
        public int SizeValue { get; set; }
    }
}
