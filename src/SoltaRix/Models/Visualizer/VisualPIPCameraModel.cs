/*
 * Bindable state of the picture-in-picture overlay: the list of secondary cameras, the one
 * selected, its latest frame, whether the overlay is shown, and its position, width and border
 * size. Each setter assigns and raises a change notification; none checks the value or keeps the
 * selection inside the list.
 */
using MToolKit.MVVM.Framework;
using System.Collections.ObjectModel;
using System.Windows.Media;
using SoltaRix.Models.VideoManager;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 画中画(副摄像头)
    /// </summary>
    public class VisualPIPCameraModel : ObservableObject
    {
        #region 属性

        /// <summary>
        /// Starts as an empty collection rather than null, so bindings can enumerate it at once;
        /// assigning a new collection notifies through this property, while adding to the current
        /// one notifies through the collection itself.
        /// </summary>
        private ObservableCollection<DeviceModel> subCameras = new ObservableCollection<DeviceModel>();
        public ObservableCollection<DeviceModel> SubCameras
        {
            get { return subCameras; }
            set
            {
                subCameras = value;
                RaisePropertyChanged("SubCameras");
            }
        }

        private DeviceModel curSubDevice;
        public DeviceModel CurSubDevice
        {
            get { return curSubDevice; }
            set
            {
                curSubDevice = value;
                RaisePropertyChanged("CurSubDevice");
            }
        }

        /// <summary>
        /// Each assignment raises a notification, even when the same object is set again.
        /// </summary>
        private ImageSource subCameraFrame;
        public ImageSource SubCameraFrame
        {
            get { return subCameraFrame; }
            set
            {
                subCameraFrame = value;
                RaisePropertyChanged("SubCameraFrame");
            }
        }

        private bool isSubCameraVisible;
        public bool IsSubCameraVisible
        {
            get { return isSubCameraVisible; }
            set
            {
                isSubCameraVisible = value;
                RaisePropertyChanged("IsSubCameraVisible");
            }
        }

        /// <summary>
        /// Top-left position of the overlay; both coordinates start at 0.
        /// </summary>
        private double subCameraTopX;
        public double SubCameraTopX
        {
            get { return subCameraTopX; }
            set
            {
                subCameraTopX = value;
                RaisePropertyChanged("SubCameraTopX");
            }
        }

        private double subCameraTopY;
        public double SubCameraTopY
        {
            get { return subCameraTopY; }
            set
            {
                subCameraTopY = value;
                RaisePropertyChanged("SubCameraTopY");
            }
        }

        /// <summary>
        /// The overlay starts 320 wide; no height is stored here, and BorderWidth and BorderHeight
        /// start at 0.
        /// </summary>
        private double subCameraWidth = 320;
        public double SubCameraWidth
        {
            get { return subCameraWidth; }
            set
            {
                subCameraWidth = value;
                RaisePropertyChanged("SubCameraWidth");
            }
        }

        private double borderWidth;
        public double BorderWidth
        {
            get { return borderWidth; }
            set
            {
                borderWidth = value;
                RaisePropertyChanged("BorderWidth");
            }
        }

        private double borderHeight;
        public double BorderHeight
        {
            get { return borderHeight; }
            set
            {
                borderHeight = value;
                RaisePropertyChanged("BorderHeight");
            }
        }

        #endregion
    }
}
