    /*
     * Warning dialog view model built on BaseWaringViewModel that adds two visibility switches and
     * a bindable BookSaveWarning text. Its hook overrides only call the base versions, so commands
     * and common texts come from the base. Its RegisterExtendGlobal supplies the common confirm
     * label.
     */
    using System.Collections.Generic;
using System.Windows;
using SoltaRix.ViewModels.Services.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    public class ClearWaringViewModel : BaseWaringViewModel
    {
        #region Field

        /// <summary>
        /// The warning section starts Visible and the book-adjust save section Collapsed. Nothing
        /// in this class changes them; they change only when the properties are assigned from
        /// outside.
        /// </summary>
        Visibility waringVisibility = Visibility.Visible;
        Visibility bookAdjustSaveVisibility = Visibility.Collapsed;

        #endregion

        #region Property
        public Visibility WaringVisibility
        {
            get { return waringVisibility; }
            set
            {
                waringVisibility = value;
                RaisePropertyChanged("WaringVisibility");
            }
        }
        public Visibility BookAdjustSaveVisibility
        {
            get { return bookAdjustSaveVisibility; }
            set
            {
                bookAdjustSaveVisibility = value;
                RaisePropertyChanged("BookAdjustSaveVisibility");
            }
        }
        private string bookSaveWarning;

        /// <summary>
        /// 第一步保存前提示
        /// </summary>
        public string BookSaveWarning
        {
            get { return bookSaveWarning; }
            set
            {
                bookSaveWarning = value;
                RaisePropertyChanged("BookSaveWarning");
            }
        }

        #endregion 

        protected override void InitializedAttribute()
        {
            base.InitializedAttribute();
        }

        protected override void InitializedCommand()
        {
            base.InitializedCommand();
        }

        protected override void RegisterLanguageHandle()
        {
            base.RegisterLanguageHandle();
        }

        protected override void RegisterExtendGlobal(Dictionary<string, string> dic)
        {
            // Invoked from the base language handler after CancelText and WaringText are set.
            // BookSaveWarning is not localized here.
            ConfirmClear = dic["Key_Common_Confirm"];
        }
    }
}
