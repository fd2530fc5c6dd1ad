/*
 * Stores the scan mode for one option on top of BaseOptionModel, and passes each assignment to
 * RaisePropertyChanged even when unchanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    public class ScanOptionModel : BaseOptionModel
    {
        private ScanEnum scanMode;

        public ScanEnum ScanMode
        {
            get { return scanMode; }
            set
            {
                scanMode = value;
                RaisePropertyChanged("ScanMode");
            }
        }
    }
}
