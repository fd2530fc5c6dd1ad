/*
 * Drives the progress of a timed capture. Each tick publishes the current and total counts as a
 * progress event. When the count reaches the total, the next capture is triggered through the
 * navigation view model. UI changes are queued with BeginInvoke and run after this method returns.
 */
using SoltaRix.EventHandlers.TempFile;
using SoltaRix.Helpers;
using SoltaRix.ViewModels.NavigationBar;
using MToolKit.MVVM.Framework;
using System;
using System.Windows.Threading;

namespace SoltaRix.Services.Navigation
{
    public class TimingCaptureService : ITimingCapture
    {
        public void TimingCapture(int curValue, int totalValue, BaseNavigationViewModel baseNavigation)
        {
            // Progress is skipped only when timing is off and the timing mode is Auto; in other
            // modes it is published even without active timing.
            if (!baseNavigation.IsTiming&&baseNavigation.NavigationParameter.Timing.TimingMode==Enums.TimingEnum.Auto)
                return;
            EventAggregator<TempFileProcessValueChangedEventArg>.Instance.Publish(null, new TempFileProcessValueChangedEventArg { ProcessValue = curValue, Total = totalValue });

               // On completion with timing still active, three actions are queued in order:
               // disable the stop button, run the capture for HotKey or the current navigation,
               // then re-enable the button. If timing has stopped, only the disable is queued.
               if(curValue == totalValue)
              {
                ApplicationHelper.BeginInvoke(new Action(() => baseNavigation.StopTimingButtonIsEnable = false));
                if (!baseNavigation.IsTiming)
                    return;
                if (baseNavigation.IsHotKey)
                {
                    ApplicationHelper.BeginInvoke(new Action(() => baseNavigation.ExcuteAction(Enums.NavigationEnum.HotKey, baseNavigation.NavigationParameter, baseNavigation.ToolBarParameter, null)));
               }
               else
                {
                    ApplicationHelper.BeginInvoke(new Action(() => baseNavigation.ExcuteAction(baseNavigation.Navigation, baseNavigation.NavigationParameter, baseNavigation.ToolBarParameter, null)));
                }

        }
            ApplicationHelper.BeginInvoke(new Action(() => baseNavigation.StopTimingButtonIsEnable = true));
        }


        public int GetSleepTime()
        {
            // Always 500, independent of any setting.
            return 500;
        }
    }
}
