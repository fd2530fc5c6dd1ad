/*
 * Contract for timed capture progress, taking current and total values, and for supplying a sleep
 * time.
 */
using SoltaRix.ViewModels.NavigationBar;

namespace SoltaRix.Services.Navigation
{
    /// <summary>
    /// 定时时间
    /// </summary>
    public interface ITimingCapture
    {
        void TimingCapture(int curValue, int totalValue, BaseNavigationViewModel baseNavigation);

        int GetSleepTime();
    }
}
