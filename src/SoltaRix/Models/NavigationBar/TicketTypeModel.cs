/*
 * Describes one ticket type option: its TicketTypeEnum, a template id, a split-line flag, and a
 * category held both as a name string and as a TicketCategoryModel object. Each setter passes its
 * own name to RaisePropertyChanged.
 */
using SoltaRix.Enums.NavigationBar;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.NavigationBar
{
    public class TicketTypeModel : BaseOptionModel
    {
        /// <summary>
        /// Starts at -1 rather than 0; the setter stores any int without a check.
        /// </summary>
        private int templateId = -1;
        private bool isSplitLine;
        private TicketTypeEnum ticketType;
        private string ticketCategoryName;
        private TicketCategoryModel ticketCategory;

        public bool IsSplitLine
        {
            get { return isSplitLine; }
            set
            {
                // Only this setter skips unchanged values; the other setters in this class notify
                // on every assignment.
                if (isSplitLine == value) return;

                isSplitLine = value;
                RaisePropertyChanged("IsSplitLine");
            }
        }

        public TicketTypeEnum TicketType
        {
            get { return ticketType; }
            set
            {
                ticketType = value;
                RaisePropertyChanged("TicketType");
            }
        }
        public string TicketCategoryName
        {
            get { return ticketCategoryName; }
            set
            {
                // TicketCategoryName and TicketCategory are set separately, and nothing here keeps
                // the name in step with the category object.
                ticketCategoryName = value;
                RaisePropertyChanged("TicketCategoryName");
            }
        }
        public TicketCategoryModel TicketCategory
        {
            get { return ticketCategory; }
            set
            {
                ticketCategory = value;
                RaisePropertyChanged("TicketCategory");
            }
        }


        /// <summary>
        /// 模版Id
        /// </summary>
        public int TemplateId
        {
            get { return templateId; }
            set
            {
                templateId = value;
                RaisePropertyChanged("TemplateId");
            }
        }
    }
}
