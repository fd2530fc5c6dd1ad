/*
 * Contract to start and stop capture for a given navigation view model.
 */
using SoltaRix.ViewModels.NavigationBar;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 开始和停止拍照
    /// </summary>
    public interface IStartAndStop
    {
        void Start(BaseNavigationViewModel baseVm);

        void Stop(BaseNavigationViewModel baseVm);
    }
}
