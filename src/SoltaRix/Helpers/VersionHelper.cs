/*
 * Picks the product mode from the key names in LastSettingHelper.LastSettings. A key containing
 * "Key_IsShowIRIS" wins over one containing "Key_IsShowGALVALIX". NONE is returned when no key
 * contains either substring, and the values are never read.
 */
using MToolKit.MVVM.Framework;
using System;
using System.Linq;

namespace SoltaRix.Helpers
{
    public class VersionHelper
    {
        /// <summary>
        /// 获取版本模式
        /// 是否包含IRIS、是否包含VIISAN--->都不包含--->默认
        /// </summary>
        /// <returns></returns>
        public static VersionEnum GetVersionMode()
        {
            //获取LastSetting配置表的Key
            var LastSettings = LastSettingHelper.LastSettings;
            //是否显示IRIS标准模式
            if (LastSettings.Keys.Any(s => s.Contains("Key_IsShowIRIS")))
                return VersionEnum.IRIS;
            //是否显示VIISAN标准模式
            if (LastSettings.Keys.Any(s => s.Contains("Key_IsShowGALVALIX")))
                return VersionEnum.GALVALIX;

            return VersionEnum.NONE;
        }
    }
}
