/*
 * Stores the image-setting mode for one option on top of BaseOptionModel, and passes each
 * assignment, changed or not, to RaisePropertyChanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    public class ImageSettingOptionModel : BaseOptionModel
    {
        private ImageSettingEnum imageSettingMode;

        public ImageSettingEnum ImageSettingMode
        {
            get { return imageSettingMode; }
            set
            {
                imageSettingMode = value;
                RaisePropertyChanged("ImageSettingMode");
            }
        }
    }
}
