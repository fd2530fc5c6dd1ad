// Stand-in for the maker's MToolKit toolkit (logger): written from SoltaRix's callers.
// It writes to %TEMP%\Log\<program name>\<date>.log, where the log export reads.
using System;
using System.IO;

namespace MToolkit.Log
{
    /// <summary>
    /// Appends time-stamped lines to the day's log file.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object locker = new object();

        public static void LogInfo(string message)
        {
            Write("INFO", message);
        }

        public static void LogError(string message)
        {
            Write("ERROR", message);
        }

        public static void LogError(Exception ex)
        {
            Write("ERROR", ex.ToString());
        }

        private static void Write(string level, string message)
        {
            var folder = Path.Combine(Path.GetTempPath(), "Log", AppDomain.CurrentDomain.FriendlyName.Replace(".exe", ""));
            lock (locker)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
            }
        }
    }
}

namespace MToolKit.Log
{
    /// <summary>
    /// The same logger under the capital-K namespace that one file uses.
    /// </summary>
    public static class LogHelper
    {
        public static void LogInfo(string message)
        {
            MToolkit.Log.LogHelper.LogInfo(message);
        }

        public static void LogError(string message)
        {
            MToolkit.Log.LogHelper.LogError(message);
        }

        public static void LogError(Exception ex)
        {
            MToolkit.Log.LogHelper.LogError(ex);
        }
    }
}
