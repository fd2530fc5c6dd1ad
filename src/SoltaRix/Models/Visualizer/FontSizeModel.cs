/*
 * A font size option whose ToString returns the bare number, so a list that shows the object
 * directly displays e.g. "12"; SizeValue notifies bindings when changed.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 字号
    /// </summary>
    public class FontSizeModel : ObservableObject
    {
        public FontSizeModel(int size)
        {
            sizeValue = size;
        }

        public override string ToString()
        {
            return SizeValue.ToString();
        }

        #region 属性

        private int sizeValue;
        public int SizeValue
        {
            get { return sizeValue; }
            set
            {
                sizeValue = value;
                RaisePropertyChanged("SizeValue");
            }
        }

        #endregion
    }
}
