/*
 * Stores the crop mode for one option on top of BaseOptionModel, and every assignment, even of the
 * same value, goes to RaisePropertyChanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    public class CroppingOptionModel : BaseOptionModel
    {
        private CroppingEnum _croppingMode;

        public CroppingEnum CroppingMode
        {
            get { return _croppingMode; }
            set
            {
                _croppingMode = value;
                RaisePropertyChanged("CroppingMode");
            }
        }
    }
}
