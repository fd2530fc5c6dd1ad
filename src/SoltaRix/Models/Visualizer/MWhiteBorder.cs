/*
 * Bindable state of one whiteboard page: its index, whether it is selected, its canvas background
 * and whether grid lines are shown; each setter assigns and then raises its change notification.
 */
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 白板页
    /// </summary>
    public class MWhiteBorder : ObservableObject
    {
        #region 属性

        private int index;
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                RaisePropertyChanged("Index");
            }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Typed as object, so it holds whatever background value a binding accepts; nothing here
        /// checks the type.
        /// </summary>
        private object canvasBrush;
        public object CanvasBrush
        {
            get { return canvasBrush; }
            set
            {
                canvasBrush = value;
                RaisePropertyChanged("CanvasBrush");
            }
        }

        private bool isGridLine;
        public bool IsGridLine
        {
            get { return isGridLine; }
            set
            {
                isGridLine = value;
                RaisePropertyChanged("IsGridLine");
            }
        }

        #endregion
    }
}
