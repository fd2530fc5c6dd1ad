/*
 * Mirrors the Win32 COPYDATASTRUCT used with WM_COPYDATA; cbData is the byte count at lpData.
 */
using System;

namespace SoltaRix.Helpers.WindowsAPI
{
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }
}
