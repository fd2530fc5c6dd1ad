/*
 * Runs a Windows shell verb, such as print or properties, on each given file through
 * ShellExecuteEx. For each file it builds a SHELLEXECUTEINFO with the verb and the full path, sets
 * the size field, and makes the call. A failure is logged and the remaining files still run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using MToolkit.Log;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 对文件执行资源管理器的外壳命令(如 "print"、"properties")
    /// </summary>
    public class ShellHelpers
    {
        /// <summary>
        /// Win32 mask value named for the flag that lets ShellExecuteEx resolve the verb through
        /// the item's shell menu handlers, as the properties verb needs.
        /// </summary>
        private const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;
        private const int SW_SHOW = 5;

        /// <summary>
        /// The field order and Unicode strings must mirror the native structure, because the shell
        /// reads it by layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHELLEXECUTEINFO
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public string lpVerb;
            public string lpFile;
            public string lpParameters;
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;
        }

        /// <summary>
        /// With SetLastError set, Marshal.GetLastWin32Error can report why a call returned false.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

        /// <summary>
        /// 对每个文件执行外壳命令
        /// </summary>
        /// <param name="files">文件</param>
        /// <param name="verb">外壳命令,如 "print"、"properties"</param>
        /// <param name="point">菜单位置</param>
        public void ShowContextMenu(FileInfo[] files, string verb, Point point)
        {
            foreach (var file in files)
            {
                var info = new SHELLEXECUTEINFO
                {
                    fMask = SEE_MASK_INVOKEIDLIST,
                    lpVerb = verb,
                    lpFile = file.FullName,
                    nShow = SW_SHOW
                };
                // cbSize must equal the marshaled size, which differs between 32-bit and 64-bit
                // processes, so it is measured rather than written as a constant.
                info.cbSize = Marshal.SizeOf(info);

                // A failure only produces a log entry and does not stop the loop.
                if (!ShellExecuteEx(ref info))
                {
                    LogHelper.LogError("ShellExecuteEx " + verb + " failed: " + file.FullName);
                }
            }
        }
    }
}
