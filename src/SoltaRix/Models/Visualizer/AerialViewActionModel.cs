/*
 * Holds the X and Y offsets of the dragged selection box on the aerial view as bindable
 * properties; each setter stores the value and then raises a change notification under the
 * property's name, whether or not the value changed.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 鸟瞰图拖动选框的偏移
    /// </summary>
    public class AerialViewActionModel : ObservableObject
    {
        #region 属性

        private double offsetX;
        public double OffsetX
        {
            get { return offsetX; }
            set
            {
                offsetX = value;
                RaisePropertyChanged("OffsetX");
            }
        }

        private double offsetY;
        public double OffsetY
        {
            get { return offsetY; }
            set
            {
                offsetY = value;
                RaisePropertyChanged("OffsetY");
            }
        }

        #endregion
    }
}
