/*
 * Contract for sending a list of paths from a navigation view model.
 */
using System.Collections.Generic;
using SoltaRix.ViewModels.NavigationBar;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 所有的发送
    /// </summary>
    public interface ISend
    {
        void SendAction(List<string> srcPathList, BaseNavigationViewModel baseVm);
    }
}
