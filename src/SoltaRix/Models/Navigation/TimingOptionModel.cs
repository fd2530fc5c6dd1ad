/*
 * Stores the timing mode for one option on top of BaseOptionModel, and passes each assignment to
 * RaisePropertyChanged even when unchanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    public class TimingOptionModel : BaseOptionModel
    {
        private TimingEnum timingMode;

        public TimingEnum TimingMode
        {
            get { return timingMode; }
            set
            {
                timingMode = value;
                RaisePropertyChanged("TimingMode");
            }
        }
    }
}
