/*
 * Plain settings bag of eight strings describing an update check: language key, update type, app
 * name, current and new versions, base url, scope and process name.
 */
using System.Security.AccessControl;

namespace SoltaRix.Models
{
    public class UpdateInfo
    {
        public string LanguageKey { get; set; }
        public string UpdateType { get; set; }
        public string MainAppName { get; set; }
        public string CurVersion { get; set; }
        public string NewVersion { get; set; }
        public string CheckUpdateBaseUrl { get; set; }
        public string Scope { get; set; }
        public string ProcessName { get; set; }
    }
}
