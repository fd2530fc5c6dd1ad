/*
 * Chooses the UI language at startup, stores it together with derived OCR language settings, and
 * looks up translated strings. LoadCurrentLanguage has two branches. On first run it takes the
 * caller's tag, checks it against the ILanguageFilter collection and writes language and OCR
 * defaults to LastSettingHelper; on later runs it reads the saved key. Both branches then check
 * the key against LanguageHelper.languages, fall back to en-us, call LoadLanguage and publish the
 * key in LanguageKey. GetLanguage reads LanguageHelper.CurrentModel's package.
 */
using SoltaRix.Models.Navigation;
using MToolKit.MVVM.Framework;
using System;
using System.Linq;
using System.IO;
using SoltaRix.Services.HeaderBar;
using SoltaRix.Models;
using MToolkit.Log;
namespace SoltaRix.Helpers
{
    class LanguageSetHelper
    {
        public LanguageSetHelper()
        {
        }
        //根据缩略图返回相应OCR的语言
        public static string GetOCRLanguageByThumb(string currLanguage)
        {
            // Matching is case-sensitive against lower-case tags. For example, "ja-jp" gives
            // "Japanese+English", while "JA-JP" or any unlisted tag falls to "English".
            switch (currLanguage)
            {
                case "ar-ar":
                    return "Arabic";
                case "zh-tw":
                    return "Traditional chinese+English";
                case "zh-cn":
                    return "Simplified chinese+English";
                case "ja-jp":
                    return "Japanese+English";
                case "en-us":
                    return "English";
                case "nl-nl":
                    return "Dutch";
                case "de-de":
                    return "German";
                case "fr-fr":
                    return "French";
                case "it-it":
                    return "Italian";
                case "es-es":
                    return "Spanish";
                case "pt-pt":
                    return "Portuguese";
                case "ko-kr":
                    return "Korean";
                default:
                    return "English";
            }
        }

        /// <summary>
        /// Set only by LoadCurrentLanguage; it holds null until that method has run.
        /// </summary>
        public static string LanguageKey
        {
            get;
            private set;
        }

        public static string LoadCurrentLanguage(string lang)
        {
            MToolkit.Log.LogHelper.LogInfo("Registe");
            string currLanguage = string.Empty;
            // A value of 0 is treated as the first launch. The flag is written as "1" at once, so
            // this branch is not taken again while that setting persists.
            int isLoaded = LastSettingHelper.ReadValue<int>("Key_IsLoaded");
            if (isLoaded == 0)
            {
                LastSettingHelper.WriteValue("Key_IsLoaded", "1");
                var updateTemp = Path.GetTempPath() + "\\VisualCamUpdateDown";
                if (Directory.Exists(updateTemp))
                {
                    Directory.Delete(updateTemp, true);
                }
                //第一次启动Visual
                currLanguage = lang;
                LanguageHelper.ReadCacheByString(currLanguage);
                var lanSevice = IocContainer.Resolve<ILanguageFilter>();
                var temps = lanSevice.GetLanguageCollection(false);
                // An unknown requested tag becomes en-us, and the OCR language below is derived
                // from that fallback.
                if (!temps.Any(s => s.Key == currLanguage))
                {
                    currLanguage = "en-us";
                }
                string currocrLanguage = GetOCRLanguageByThumb(currLanguage);

                LastSettingHelper.WriteValue("Key_SelectedLanguageKey", currLanguage);
                LastSettingHelper.WriteValue("Book_Language", currocrLanguage);
                LastSettingHelper.WriteValue("Document_Language", currocrLanguage);
                LastSettingHelper.WriteValue("IDDocument_Language", currocrLanguage);
                // Every hotkey entry's saved OCR language is overwritten to match.
                foreach (var temp in LastSettingHelper.HotKeyLastsetting.Keys)
                {
                    LastSettingHelper.HotKeyLastsetting[temp]["Current_Language"] = currocrLanguage;
                }
                MToolkit.Log.LogHelper.LogInfo("first load language!  currLanguage = " + currLanguage);
            }
            else
            {
                // The saved key is lower-cased before the lookup below.
                currLanguage = LastSettingHelper.ReadValue<string>("Key_SelectedLanguageKey").ToLower();
                LanguageHelper.ReadCacheByString(currLanguage);
                MToolkit.Log.LogHelper.LogInfo("read lastsetting language!  currLanguage = " + currLanguage);
            }
            // This check runs on both branches. An unknown key is replaced by en-us and the en-us
            // cache is read again.
            if (!LanguageHelper.languages.ContainsKey(currLanguage))
            {
                MToolkit.Log.LogHelper.LogInfo("no match language!  currLanguage = " + currLanguage);
                currLanguage = "en-us";
                LanguageHelper.ReadCacheByString(currLanguage);
            }
            if (string.IsNullOrEmpty(currLanguage))
                currLanguage = "en-us";

            LanguageHelper.LoadLanguage(currLanguage);
            LanguageKey = currLanguage;
            return currLanguage;
        }


        public static string GetLanguage(string key)
        {
            if (LanguageHelper.CurrentModel != null)
            {
                if (LanguageHelper.CurrentModel.Package != null)
                {
                    if (LanguageHelper.CurrentModel.Package.ContainsKey(key))
                    {
                        return LanguageHelper.CurrentModel.Package[key];
                    }
                }
            }
            // The key itself is returned when there is no current model, no package or no entry,
            // so a missing translation shows the raw key.
            return key;
        }
    }
}
