    /*
     * Minimal warning dialog: inherits all behaviour from BaseWaringViewModel and only sets the
     * confirm label to the common confirm text.
     */
    using System.Collections.Generic;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    public class ConfirmWaringViewModel : BaseWaringViewModel
    {
        protected override void RegisterExtendGlobal(Dictionary<string, string> dic)
        {
            ConfirmClear = dic["Key_Common_Confirm"];
        }
    }
}
