/*
 * Binds the native checkAutoUpdate export under the C# name check_autoupdate; every argument
 * except isAuto is a raw pointer the caller prepares.
 */
using System;
using System.Runtime.InteropServices;

namespace SoltaRix.Helpers.IRISUpdate
{
    public static class IRISUpdateHelper
    {
        private const string IRIS_Update_DllPath = "IRIS_AutoUpdateLib.dll";

        [DllImport(IRIS_Update_DllPath, EntryPoint = "checkAutoUpdate", CallingConvention = CallingConvention.Cdecl)]
        public static extern void check_autoupdate(IntPtr appName, IntPtr languageInfo, IntPtr handler, bool isAuto, IntPtr versionPath);
    };
}
