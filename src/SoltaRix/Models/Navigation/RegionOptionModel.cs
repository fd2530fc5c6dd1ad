/*
 * Stores the region mode for one option on top of BaseOptionModel, and passes each assignment to
 * RaisePropertyChanged even when unchanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    public class RegionOptionModel : BaseOptionModel
    {
        private RegionEnum regionMode;

        public RegionEnum RegionMode
        {
            get { return regionMode; }
            set
            {
                regionMode = value;
                RaisePropertyChanged("RegionMode");
            }
        }
    }
}
