    /*
     * Warning dialog view model that fills its title, content and confirm label from the language
     * package. It adds a cancel-button visibility that starts Collapsed. It redeclares both
     * alignment properties with Center defaults, hiding the base members of the same names, which
     * default to Stretch.
     */
    using System.Collections.Generic;
using System.Windows;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    public class SubDeviceWaringViewModel : BaseWaringViewModel
    {
        #region Field

        Visibility cancelVisibility = Visibility.Collapsed;
        HorizontalAlignment gridHorizontalAlignment = HorizontalAlignment.Center;
        HorizontalAlignment confirmBtnHorizontalAlignment = HorizontalAlignment.Center;

        #endregion

        #region Property

        public Visibility CancelVisibility
        {
            get { return cancelVisibility; }
            set
            {
                cancelVisibility = value;
                RaisePropertyChanged("CancelVisibility");
            }
        }

        /// <summary>
        /// Hides the base property of the same name. Code reaching this object through a
        /// BaseWaringViewModel reference reads and sets the base member, which starts at Stretch,
        /// not this one.
        /// </summary>
        public HorizontalAlignment GridHorizontalAlignment
        {
            get { return gridHorizontalAlignment; }
            set
            {
                gridHorizontalAlignment = value;
                RaisePropertyChanged("GridHorizontalAlignment");
            }
        }

        public HorizontalAlignment ConfirmBtnHorizontalAlignment
        {
            get { return confirmBtnHorizontalAlignment; }
            set
            {
                confirmBtnHorizontalAlignment = value;
                RaisePropertyChanged("ConfirmBtnHorizontalAlignment");
            }
        }

        #endregion

        protected override void RegisterExtendGlobal(Dictionary<string, string> dic)
        {
            ConfirmClear = dic["Key_Common_Confirm"];
            // Overwrites the WaringText the base handler set from CLEARWARINGKEY just before this
            // hook.
            WaringText = dic["Key_SubDeviceWaring_Title"];
            WaringContent = dic["Key_SubDeviceWaring_Content"];
        }
    }
}
