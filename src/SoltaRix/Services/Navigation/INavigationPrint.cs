/*
 * Contract for printing a list of paths on behalf of a navigation view model.
 */
using System.Collections.Generic;
using SoltaRix.ViewModels.NavigationBar;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 打印图像
    /// </summary>
    public interface INavigationPrint
    {
        void PrintAction(List<string> srcPathList, BaseNavigationViewModel baseVm);
    }
}
