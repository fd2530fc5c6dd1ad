/*
 * Backs the registration window. The link command resolves the configured URL's host and opens the
 * URL; the check-box command stores whether the window should show again. Both store their value
 * under a key chosen by the product version. A ping helper and a DNS helper test reachability, and
 * the link command uses the DNS one.
 */
using SoltaRix.Helpers;
using MToolkit.Log;
using MToolKit.MVVM.Framework;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;

namespace SoltaRix.ViewModels.Services.SubWindows
{
    /// <summary>
    /// 注册界面服务
    /// </summary>
    public class RegistrationViewModelService
    {
        internal static void Register(object obj)
        {
        }

        /// <summary>
        /// HyperlinkClick
        /// </summary>
        /// <param name="obj">EventCommandParameter</param>
        internal static void HyperlinkClick(EventCommandParameter obj)
        {
            try
            {
                string url = ViewModelLocator.GetInstance().RegistrationViewModel.UrlLinkText;
                if (!url.StartsWith("http"))
                {
                    url = "http://" + url;
                }
                Uri uri = new Uri(url);
                // Only a host that DNS resolves is opened. A failed lookup skips opening and
                // saving, but the window still closes.
                if (CheckUrlEnabled(uri.Host))
                {
                    System.Diagnostics.Process.Start(url);

                    //修改 CheckBox 值，仅保存配置，不退出程序
                    WriteLastSetting(0);
                }
                CloseWindow(obj.Parameter as Window);
            }
            catch (Exception e)
            {
                // Errors such as an unparsable URI are logged, and the window then stays open
                // because CloseWindow is skipped.
                LogHelper.LogError(e);
            }
        }

        /// <summary>
        /// 简易实现ping
        /// </summary>
        /// <param name="strIpOrDName">ip地址或域名</param>
        /// <returns></returns>
        public static bool PingIpOrDomainName(string strIpOrDName)
        {
            try
            {
                LogHelper.LogInfo("3-1" + strIpOrDName);
                Ping objPingSender = new Ping();
                PingReply objPinReply = objPingSender.Send(strIpOrDName);
                LogHelper.LogInfo("3-2" + objPinReply.Status.ToString());
                // Any status other than Success, and any exception such as an unknown host, gives
                // false.
                if (objPinReply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
                return false;
            }
        }

        public static bool CheckUrlEnabled(string url)
        {
            try
            {
                // Returns true whenever the name resolves, without using the returned addresses;
                // any lookup failure gives false.
                IPHostEntry testIp = Dns.GetHostByName(url);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// RegistCheck
        /// </summary>
        /// <param name="obj">EventCommandParameter</param>
        internal static void RegistCheck(EventCommandParameter obj)
        {
            // The parameter's text "1" means checked; any other text counts as unchecked.
            CheckChanged(obj.Parameter.ToString() == "1" ? true : false);
        }

        private static void CheckChanged(bool isChecked)
        {
            // The stored value is inverted: checked writes 0 and unchecked writes 1. The link
            // command writes the same 0.
            int isShow = isChecked ? 0 : 1;
            WriteLastSetting(isShow);
        }

        internal static void WriteLastSetting(int isShow)
        {
            // The key depends on the version mode; NONE and any mode not listed write nothing.
            switch (VersionHelper.GetVersionMode())
            {
                case VersionEnum.NONE:
                    break;

                case VersionEnum.IRIS:
                    //写最后记录
                    LastSettingHelper.WriteValue("Key_IsShowIRIS", isShow);
                    break;

                case VersionEnum.GALVALIX:
                    LastSettingHelper.WriteValue("Key_IsShowGALVALIX", isShow);
                    break;
            }
        }

        /// <summary>
        /// WinClose
        /// </summary>
        /// <param name="obj">Object</param>
        internal static void WinClose(object obj)
        {
            CloseWindow(obj as Window);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="win">Window</param>
        private static void CloseWindow(Window win)
        {
            win.Close();
        }
    }
}
