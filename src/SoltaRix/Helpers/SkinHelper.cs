/*
 * Merges the skin dictionary at Configuration\Skin.xaml under the application base directory into
 * the current application's resources. Any failure is logged with its stack trace and swallowed,
 * so the application runs on without the skin.
 */
using System;
using System.Windows;
using MToolkit.Log;

namespace SoltaRix.Helpers
{
    class SkinHelper
    {
        /// <summary>
        /// 加载皮肤文件
        /// </summary>
        public static void LoadSkin()
        {
            try
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Configuration\\Skin.xaml", UriKind.Absolute) });
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
            }
        }
    }
}
