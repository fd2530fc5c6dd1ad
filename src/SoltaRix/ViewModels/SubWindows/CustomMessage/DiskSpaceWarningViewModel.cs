    /*
     * Warning dialog for low disk space that reuses the base texts but routes confirm, cancel and
     * loaded events to DiskSpaceWarningViewModelService. Its three flags are static, so they are
     * shared by every instance rather than stored per dialog.
     */
    using System.Collections.Generic;
using System.Windows.Input;
using SoltaRix.Helpers;
using SoltaRix.ViewModels.Services.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.ViewModels.SubWindows.CustomMessage
{
    public class DiskSpaceWarningViewModel : BaseWaringViewModel
    {
        #region Property
        /// <summary>
        /// 是否退出
        /// </summary>
        public static bool IsExit { get; set; }

        /// <summary>
        /// 是否重试
        /// </summary>
        public static bool IsRetry { get; set; }

        /// <summary>
        /// 当前空间是否不足
        /// </summary>
        public static bool IsDiskSpaceNotEnough { get; set; }
        #endregion

        public ICommand LoadedCommand { get; set; }

        protected override void InitializedCommand()
        {
            // The base call assigns the generic handlers first and the next two lines overwrite
            // them, so this order must stay.
            base.InitializedCommand();
            ConfirmCommand = new DelegateCommand<EventCommandParameter>(DiskSpaceWarningViewModelService.Confirm);
            CancelCommand = new DelegateCommand<EventCommandParameter>(DiskSpaceWarningViewModelService.Cancel);
            LoadedCommand = new DelegateCommand<EventCommandParameter>(DiskSpaceWarningViewModelService.Loaded);
        }

        protected override void RegisterExtendGlobal(Dictionary<string, string> dic)
        {
            ConfirmClear = dic["CLOSEKEY"];
            // Replaces the Cancel label the base set just before this hook, so the second button
            // shows the retry text while ConfirmClear shows the close text.
            CancelText = dic["Key_Warning_DiskSpaceRetry"]; 
        }
    }
}
