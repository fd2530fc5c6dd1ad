/*
 * Stores a ticket category value for one option on top of BaseOptionModel, and passes each
 * assignment to RaisePropertyChanged under the name TicketGategory.
 */
using SoltaRix.Enums.NavigationBar;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.NavigationBar
{
    public class TicketCategoryModel : BaseOptionModel
    {
        private TicketGategoryEnum ticketGategory;

        public TicketGategoryEnum TicketGategory
        {
            get { return ticketGategory; }
            set
            {
                ticketGategory = value;
                RaisePropertyChanged("TicketGategory");
            }
        }
    }
}
