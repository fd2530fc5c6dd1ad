/*
 * Stores the paper mode for one option on top of BaseOptionModel, and passes each assignment to
 * RaisePropertyChanged even when unchanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.Navigation
{
    public class PaperOptionModel : BaseOptionModel
    {
        private PaperEnum paperMode;

        public PaperEnum PaperMode
        {
            get { return paperMode; }
            set
            {
                paperMode = value;
                RaisePropertyChanged("PaperMode");
            }
        }
    }
}
