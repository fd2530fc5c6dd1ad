/*
 * Menu option that inherits the name, key and enabled flag and adds a FaceDectEnum value, which
 * notifies bindings whenever it is set.
 */
using SoltaRix.Enums.NavigationBar;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models
{
    public class VisitorFaceDectModel : BaseOptionModel
    {
        private FaceDectEnum faceDectType;

        public FaceDectEnum FaceDectType
        {
            get { return faceDectType; }
            set
            {
                faceDectType = value;
                RaisePropertyChanged("FaceDectType");
            }
        }
    }
}
