/*
 * Stores the word-selection mode for one option on top of BaseOptionModel, and passes each
 * assignment to RaisePropertyChanged under the name SelectWordModel.
 */
using SoltaRix.Enums.NavigationBar;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.NavigationBar
{
    public class SelectWordOptionModel : BaseOptionModel
    {
        private SelectWordEnum selectWordModel;

        public SelectWordEnum SelectWordModel
        {
            get { return selectWordModel; }
            set
            {
                selectWordModel = value;
                RaisePropertyChanged("SelectWordModel");
            }
        }
    }
}
