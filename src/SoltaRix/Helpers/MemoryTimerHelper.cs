/*
 * Calls User32Helper.ClearMemory every 30 seconds from a System.Timers.Timer. A lock makes
 * overlapping Elapsed callbacks run one at a time.
 */
using System.Timers;

namespace SoltaRix.Helpers
{
    class MemoryTimerHelper
    {
        private static object _inTimer = new object();
        private static Timer _timer = null;

        public static void Start()
        {
            // The timer is created and started only once. Stop leaves _timer set, so a later Start
            // finds it non-null and does not start it again.
            if (_timer == null)
            {
                _timer = new Timer(30 * 1000);
                _timer.Elapsed += Timer_Elapsed;
                _timer.Start();
            }
        }

        public static void Stop()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        private static void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_inTimer)
            {
                User32Helper.ClearMemory();
            }
        }

    }
}
