/*
 * Observable state for the aerial view: its visibility, border size, frame image, device key, the
 * main view's original size, scale and offset deltas, zoom, image scale, rotation angle and change
 * flags. Each instance property raises PropertyChanged with its own name on every set, equal
 * values included, and no setter touches any other property. The static IsDisableAerial is a
 * single value shared by every instance and raises no notification, so bindings to it are not
 * refreshed when it changes.
 */
using MToolKit.MVVM.Framework;
using System.Windows;
using System.Windows.Media;

namespace SoltaRix.Models.Visualizer
{
    /// <summary>
    /// 鸟瞰图(小窗口全景)的状态
    /// </summary>
    public class AerialModel : ObservableObject
    {
        /// <summary>
        /// 是否禁用鸟瞰图(设置中的开关，全局)
        /// </summary>
        public static bool IsDisableAerial { get; set; }

        #region 属性

        /// <summary>
        /// Starts Collapsed, so the aerial view stays hidden until something makes it visible.
        /// </summary>
        private Visibility aerialVisible = Visibility.Collapsed;
        public Visibility AerialVisible
        {
            get { return aerialVisible; }
            set
            {
                aerialVisible = value;
                RaisePropertyChanged("AerialVisible");
            }
        }

        /// <summary>
        /// Border width and height start at 0 and are independent; setting one leaves the other
        /// unchanged.
        /// </summary>
        private double aerialBorderWidth;
        public double AerialBorderWidth
        {
            get { return aerialBorderWidth; }
            set
            {
                aerialBorderWidth = value;
                RaisePropertyChanged("AerialBorderWidth");
            }
        }

        private double aerialBorderHeight;
        public double AerialBorderHeight
        {
            get { return aerialBorderHeight; }
            set
            {
                aerialBorderHeight = value;
                RaisePropertyChanged("AerialBorderHeight");
            }
        }

        /// <summary>
        /// Stays null until a frame is assigned.
        /// </summary>
        private ImageSource frameSource;
        public ImageSource FrameSource
        {
            get { return frameSource; }
            set
            {
                frameSource = value;
                RaisePropertyChanged("FrameSource");
            }
        }

        /// <summary>
        /// Starts at 0, unlike the -1 an empty DeviceModel uses as its key.
        /// </summary>
        private int devKey;
        public int DevKey
        {
            get { return devKey; }
            set
            {
                devKey = value;
                RaisePropertyChanged("DevKey");
            }
        }

        /// <summary>
        /// Setting the original size does not set IsOriginalSizeChanged; that flag has to be set
        /// separately.
        /// </summary>
        private double mainOriginalWidth;
        public double MainOriginalWidth
        {
            get { return mainOriginalWidth; }
            set
            {
                mainOriginalWidth = value;
                RaisePropertyChanged("MainOriginalWidth");
            }
        }

        private double mainOriginalHeight;
        public double MainOriginalHeight
        {
            get { return mainOriginalHeight; }
            set
            {
                mainOriginalHeight = value;
                RaisePropertyChanged("MainOriginalHeight");
            }
        }

        /// <summary>
        /// Scale values start at 1, and offsets and angle start at 0, so a fresh instance describes
        /// the untransformed view.
        /// </summary>
        private double deltaOriginalScaleX = 1;
        public double DeltaOriginalScaleX
        {
            get { return deltaOriginalScaleX; }
            set
            {
                deltaOriginalScaleX = value;
                RaisePropertyChanged("DeltaOriginalScaleX");
            }
        }

        private double deltaOriginalScaleY = 1;
        public double DeltaOriginalScaleY
        {
            get { return deltaOriginalScaleY; }
            set
            {
                deltaOriginalScaleY = value;
                RaisePropertyChanged("DeltaOriginalScaleY");
            }
        }

        /// <summary>
        /// Setting an offset does not set IsOffsetChanged.
        /// </summary>
        private double deltaOffsetX;
        public double DeltaOffsetX
        {
            get { return deltaOffsetX; }
            set
            {
                deltaOffsetX = value;
                RaisePropertyChanged("DeltaOffsetX");
            }
        }

        private double deltaOffsetY;
        public double DeltaOffsetY
        {
            get { return deltaOffsetY; }
            set
            {
                deltaOffsetY = value;
                RaisePropertyChanged("DeltaOffsetY");
            }
        }

        /// <summary>
        /// Setting Scale does not set IsScaleChanged.
        /// </summary>
        private double scale = 1;
        public double Scale
        {
            get { return scale; }
            set
            {
                scale = value;
                RaisePropertyChanged("Scale");
            }
        }

        /// <summary>
        /// ImageScaleX and ImageScaleY are kept apart from Scale, and changing one leaves the
        /// others unchanged.
        /// </summary>
        private double imageScaleX = 1;
        public double ImageScaleX
        {
            get { return imageScaleX; }
            set
            {
                imageScaleX = value;
                RaisePropertyChanged("ImageScaleX");
            }
        }

        private double imageScaleY = 1;
        public double ImageScaleY
        {
            get { return imageScaleY; }
            set
            {
                imageScaleY = value;
                RaisePropertyChanged("ImageScaleY");
            }
        }

        /// <summary>
        /// Starts at 0, and setting it changes no other property.
        /// </summary>
        private double angle;
        public double Angle
        {
            get { return angle; }
            set
            {
                angle = value;
                RaisePropertyChanged("Angle");
            }
        }

        /// <summary>
        /// The change flags are plain booleans with no logic here, and nothing in this class clears
        /// them once they are set.
        /// </summary>
        private bool isOriginalSizeChanged;
        public bool IsOriginalSizeChanged
        {
            get { return isOriginalSizeChanged; }
            set
            {
                isOriginalSizeChanged = value;
                RaisePropertyChanged("IsOriginalSizeChanged");
            }
        }

        private bool isOffsetChanged;
        public bool IsOffsetChanged
        {
            get { return isOffsetChanged; }
            set
            {
                isOffsetChanged = value;
                RaisePropertyChanged("IsOffsetChanged");
            }
        }

        private bool isScaleChanged;
        public bool IsScaleChanged
        {
            get { return isScaleChanged; }
            set
            {
                isScaleChanged = value;
                RaisePropertyChanged("IsScaleChanged");
            }
        }

        /// <summary>
        /// Starts false. It is only a flag, and setting it moves nothing.
        /// </summary>
        private bool isResetLoaltion;
        public bool IsResetLoaltion
        {
            get { return isResetLoaltion; }
            set
            {
                isResetLoaltion = value;
                RaisePropertyChanged("IsResetLoaltion");
            }
        }

        #endregion
    }
}
