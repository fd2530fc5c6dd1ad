/*
 * Keeps last-session settings in one in-memory string dictionary, with loading and saving
 * delegated to an ILastSetting implementation. LoadLastSetting replaces the dictionary with what
 * the reader returns, so reads before it see only key defaults. UnloadLastSetting first creates
 * the folder of LastSettingPath and then hands the save over. A key may carry a default after a
 * colon; only the part before the colon is stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SoltaRix.Services;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 上次设置:程序退出时写入的键值,下次启动时读回
    /// </summary>
    public static class LastSettingHelper
    {
        #region 属性

        /// <summary>
        /// Every load and save goes through this one instance.
        /// </summary>
        private static ILastSetting lastSetting = new SingleLastSetting();

        /// <summary>
        /// 上次设置文件的路径
        /// </summary>
        public static string LastSettingPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SoltaRix", "LastSetting.xml");

        /// <summary>
        /// 所有的键值
        /// </summary>
        public static Dictionary<string, string> LastSettings { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// 热键的设置:文件名 -> 键值
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> HotKeyLastsetting { get; } = new Dictionary<string, Dictionary<string, string>>();

        #endregion

        #region 读写

        /// <summary>
        /// 读取上次设置文件
        /// </summary>
        public static void LoadLastSetting()
        {
            LastSettings = lastSetting.ReadLastSetting();
        }

        /// <summary>
        /// 保存上次设置文件
        /// </summary>
        public static bool UnloadLastSetting()
        {
            // Ensures the settings folder exists before the save.
            Directory.CreateDirectory(Path.GetDirectoryName(LastSettingPath));
            return lastSetting.UnloadLastSetting();
        }

        /// <summary>
        /// 读取一个值,没有或不能转换时返回默认值;键可写成 "名称:默认值"
        /// </summary>
        public static T ReadValue<T>(string key)
        {
            string value;
            string name = SplitKey(key, out string defaultValue);
            // A stored null counts as missing, so the key's default applies.
            if (!LastSettings.TryGetValue(name, out value) || value == null)
            {
                if (defaultValue == null)
                {
                    // With no default in the key, a missing value gives default(T), such as 0,
                    // false or null.
                    return default(T);
                }
                value = defaultValue;
            }
            try
            {
                if (typeof(T).IsEnum)
                {
                    // Enum names match case-insensitively.
                    return (T)Enum.Parse(typeof(T), value, true);
                }
                // Invariant culture keeps "1.5" reading the same under any locale. Example:
                // ReadValue<int>("Zoom:100") returns 100 when Zoom is absent, but returns 0, not
                // 100, when Zoom holds "abc", because a failed conversion falls to default(T).
                return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// 读取一个值(所有分区存于同一个文件)
        /// </summary>
        public static T ReadValue<T>(string section, string key)
        {
            // The section is ignored, so the same key read under two sections returns the same
            // value.
            return ReadValue<T>(key);
        }

        /// <summary>
        /// 写入一个值
        /// </summary>
        public static void WriteValue(string key, object value)
        {
            // The key's default part is dropped before storing. A null value is stored as an empty
            // string rather than removing the key, and other values are formatted with the
            // invariant culture.
            LastSettings[SplitKey(key, out string defaultValue)] = value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "名称:默认值" 分成名称和默认值(XML属性名不能带冒号)
        /// </summary>
        private static string SplitKey(string key, out string defaultValue)
        {
            // Splits at the first colon only, so "Path:C:\x" gives name "Path" and default "C:\x".
            int index = key.IndexOf(':');
            defaultValue = index < 0 ? null : key.Substring(index + 1);
            return index < 0 ? key : key.Substring(0, index);
        }

        #endregion
    }
}
