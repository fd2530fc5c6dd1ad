/*
 * A filter option for a cell's filter menu, holding the shown name, an icon path string and the
 * VideoFilterEnum value that VisualizerModel.SetVideoFilter sends to the device; each setter
 * raises a change notification.
 */
using MToolKit.MVVM.Framework;
using SoltaRix.Models.VideoManager;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 视频滤镜
    /// </summary>
    public class VideoFilterModel : ObservableObject
    {
        #region 属性

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        private string icon;
        public string Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                RaisePropertyChanged("Icon");
            }
        }

        private VideoFilterEnum filterType;
        public VideoFilterEnum FilterType
        {
            get { return filterType; }
            set
            {
                filterType = value;
                RaisePropertyChanged("FilterType");
            }
        }

        #endregion
    }
}
