/*
 * Helpers around the WPF application dispatcher, plus a dump of the Windows Application event log.
 * Invoke blocks until the action has run on the UI thread, while BeginInvoke queues it and returns
 * at once. CreateSystemEventLog writes each log entry as one tab-separated line into
 * SystemEventLog.txt in the given folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 界面线程调用与系统日志
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// 在界面线程上同步执行
        /// </summary>
        public static void Invoke(Action action)
        {
            // Application.Current is null when no WPF Application exists, so both helpers need
            // one. With Invoke, an exception from the action surfaces in the caller.
            Application.Current.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// 在界面线程上异步执行
        /// </summary>
        public static void BeginInvoke(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// 把系统的应用程序事件日志写到文件夹中
        /// </summary>
        public static void CreateSystemEventLog(string folder)
        {
            // The folder must already exist, and any earlier SystemEventLog.txt there is
            // overwritten.
            using (var eventLog = new EventLog("Application"))
            using (var writer = new StreamWriter(Path.Combine(folder, "SystemEventLog.txt")))
            {
                foreach (EventLogEntry entry in eventLog.Entries)
                {
                    // Each entry gives its time, type, source and message. A message that contains
                    // line breaks spans several lines in the file.
                    writer.WriteLine("{0}\t{1}\t{2}\t{3}", entry.TimeGenerated, entry.EntryType, entry.Source, entry.Message);
                }
            }
        }
    }
}
