/*
 * Polls for a newer release on a background thread and, once the server reports one, publishes an
 * AutoUpdateEventArg so the interface can show a prompt. Start creates the thread that runs
 * CheckUpdate, which loops. Each round waits, then skips ahead when there is no internet
 * connection or no version.ini beside the executable. Otherwise it caches the upgrade URL from the
 * system config and the local version from the ini file on first success, then asks UpdateService
 * for the server version. The loop ends after publishing one update or on the first exception from
 * the status query. Dispose aborts the stored thread.
 */
using SoltaRix.Enums;
using SoltaRix.EventHandlers.HeaderBar;
using SoltaRix.Helpers;
using SoltaRix.Models;
using HttpService;
using HttpService.Models;
using MToolKit.MVVM.Framework;
using MToolkit.Log;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SoltaRix.Services.HeaderBar
{
    public class CheckUpdateSvc : IDisposable
    {
        #region private member
        private Thread thread;
        #endregion

        #region 静态单例
        /// <summary>
        /// 单例，向外提供一个实例
        /// </summary>
        public static CheckUpdateSvc Instance
        {
            // Backed by an eagerly created static field, so every caller shares one instance
            // together with its cached URL and version.
            get { return instanve; }
        }
        //单例
        private static CheckUpdateSvc instanve = new CheckUpdateSvc();

        #endregion

        #region public property

        /// <summary>
        /// Read once from version.ini; while it stays empty, every round that finds the file reads
        /// it again.
        /// </summary>
        private string version { get; set; }

        /// <summary>
        /// Filled from the system config on first success; while empty, every round asks the config
        /// again.
        /// </summary>
        private string baseUrl { get; set; }
        #endregion

        #region public method

        /// <summary>
        /// 开启线程检查更新
        /// </summary>
        public void Start()
        {
            // A second call to Start creates another thread and overwrites this reference, so
            // Dispose can only abort the latest one.
            thread = new Thread(this.CheckUpdate);
            thread.Start();
        }
        #endregion

        #region 通过线程检查更新

        private void CheckUpdate()
        {
            while (true)
            {
                // Each round opens with a 10 second wait, so the first check happens about 10
                // seconds after Start.
                Thread.Sleep(10000);
                if (!UpdateService.Instance.CheckInternetConnection())
                {
                    // Offline rounds skip the 3 minute sleep below, so the connection is retried
                    // every 10 seconds.
                    continue;
                }
                var versionIniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "version.ini");
                // Without version.ini nothing is queried and the loop falls through to the 3
                // minute sleep.
                if (File.Exists(versionIniPath))
                {
                    if (string.IsNullOrEmpty(baseUrl))
                    {
                        var restModel = App.GetSystemConfig(App.SoftwareModel.CheckUpdateBaseUrl, LanguageSetHelper.LanguageKey, App.MacString);
                        // The URL is cached only when a config model comes back; otherwise the
                        // next round asks again.
                        if (restModel != null) baseUrl = restModel.result.upgradeUrl;
                    }
                    if (string.IsNullOrEmpty(version)) version = FileHelper.ReadIniData("version", "name", "", versionIniPath);
                    var appName = App.SoftwareModel.Soft_Name;  //更新程序名称  
                    // A missing URL skips the 3 minute sleep, so the config is requested again
                    // after 10 seconds.
                    if (string.IsNullOrEmpty(baseUrl))
                        continue;
                    // The "?" is written back into the cached field, so later rounds find it
                    // already present and do not add another.
                    if (!baseUrl.EndsWith("?")) baseUrl += "?";
                    var checkUpdateStatusUrl = baseUrl;
                    var scope = App.SoftwareModel.Scope;    //升级范围
                    if (!string.IsNullOrEmpty(checkUpdateStatusUrl))
                    {
                        ResultContent updateModel = new ResultContent();
                        try
                        {
                            updateModel = UpdateService.Instance.CheckUpdateStatus(appName, version, checkUpdateStatusUrl, scope);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogError("error type:" + ex.GetType().ToString());
                            LogHelper.LogError("CheckUpdateStatus error:" + ex.StackTrace + "\r\n;Message:" + ex.Message);
                            // A failed status query is logged and ends the thread; no further
                            // checks run unless Start is called again.
                            return;
                        }
                        // A null model or a server version of 0 publishes nothing, and the round
                        // ends in the 3 minute sleep.
                        if (updateModel != null && !string.IsNullOrEmpty(updateModel.version.ToString()) && updateModel.version != 0)
                        {
                            LogHelper.LogInfo("server version:" + updateModel.version.ToString());
                            // After publishing, the thread returns, so each Start raises at most
                            // one update notice. The current process name travels with it.
                            SetEevnt(LanguageSetHelper.LanguageKey, appName, version, updateModel.version.ToString(), checkUpdateStatusUrl, scope, Process.GetCurrentProcess().ProcessName, updateModel.desc);
                            return;
                        }

                    }
                }
                // 180000 ms is 3 minutes; with the 10 second wait at the loop top, such rounds
                // repeat about every 3 minutes 10 seconds.
                Thread.Sleep(180000);
            }
        }

        /// <summary>
        /// Returns true at the first ASCII digit 0 to 9, and false for null or empty input.
        /// Example: "v1.2" gives true and "beta" gives false.
        /// </summary>
        private bool IsContainsNum(string str)
        {
            if (string.IsNullOrEmpty(str) || str == "") return false;

            foreach (char c in str)
            {
                if (c >= '0' && c <= '9')
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 触发事件，界面弹出提示框
        /// </summary>
        /// <param name="key">语言Key</param>
        /// <param name="appName">PartnerAPP名称</param>
        /// <param name="curVersion">当前版本号</param>
        /// <param name="newVersion">服务器版本号</param>
        private void SetEevnt(string key, string appName, string curVersion, string newVersion, string baseUrl, int scope, string processName,string desc)
        {
            try
            {
                var updateInfo = new UpdateInfo();
                // Spaces become hyphens in both the app name and the process name, e.g. "A B"
                // becomes "A-B".
                updateInfo.MainAppName = appName.Replace(" ", "-");
                updateInfo.LanguageKey = key;
                updateInfo.UpdateType = "StartToUpdate";
                updateInfo.CurVersion = curVersion;
                updateInfo.NewVersion = newVersion;
                updateInfo.CheckUpdateBaseUrl = baseUrl;
                updateInfo.Scope = scope.ToString();
                updateInfo.ProcessName = processName.Replace(" ", "-");
                // Published with a null sender; subscribers receive the update info together with
                // the server's description text. Any error while building or publishing is logged
                // and swallowed.
                EventAggregator<AutoUpdateEventArg>.Instance.Publish(null, new AutoUpdateEventArg {updateInfo = updateInfo,UpdateDesc=desc});
            }
            catch (Exception ex)
            {
                LogHelper.LogError("RunUpdateApp error:" + ex.StackTrace);
            }
        }

        public void Dispose()
        {
            // Abort is called whenever a thread was ever started, whether or not it has already
            // finished.
            if (thread != null) thread.Abort();
        }
    }
}
