/*
 * Wraps Win32 calls for bringing another top-level window to the front, and copies strings into
 * unmanaged memory as null-terminated UTF-8. ActivateOtherWindow first looks the window up by its
 * title. If nothing is found, it falls back to a handle number stored in the text file named by
 * App.WindowHandlerTxt. If neither is available, nothing happens.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace SoltaRix.Helpers
{
    class User32Helper
    {
        [DllImport("user32.dll")]
        public static extern int ShowWindow(int hwnd, int nCmdShow);
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_MAXIMIZE = 0xF030;

        [DllImport("user32", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string cls, string win);

        /// <summary>
        ///  清理内存
        /// </summary>
        public static void ClearMemory()
        {
        }

        [DllImport("kernel32.dll")]
        private static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        //切换到其它运行的程序
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        [DllImport("User32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();


        /// <summary>
        /// 激活指定的WINDOW名称的窗体
        /// </summary>
        /// <param name="winName"></param>
        public static void ActivateOtherWindow(string winName)
        {
            // A null class name makes FindWindow match on the window title alone.
            IntPtr ptr = FindWindow(null, winName);
            if (ptr != IntPtr.Zero)
            {
                ShowWindowAsync(ptr, 1);
                SetForegroundWindow(ptr);
            }
            else
            {
                // The file must hold the handle as a decimal integer, for example "132456" becomes
                // an IntPtr of 132456; non-numeric content makes Convert.ToInt64 throw.
                if (File.Exists(App.WindowHandlerTxt))
                {
                    string content = FileHelper.ReadFile(App.WindowHandlerTxt);
                    IntPtr windowPtr2 = new IntPtr(Convert.ToInt64(content));
                    ShowWindowAsync(windowPtr2, 1);
                    SetForegroundWindow(windowPtr2);
                }
            }
        }

        /// <summary>
        /// The caller owns the returned AllocHGlobal buffer and must release it with
        /// Marshal.FreeHGlobal. Its size is the UTF-8 byte count plus one terminator byte: "ab"
        /// takes 3 bytes, and "é" (2 UTF-8 bytes) also takes 3.
        /// </summary>
        public static IntPtr Ascii2UTF8(string path)
        {
            Byte[] srcBytes = Encoding.UTF8.GetBytes(path);
            //申请空间+1
            IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(srcBytes.Length + 1);
            System.Runtime.InteropServices.Marshal.Copy(srcBytes, 0, buffer, srcBytes.Length);
            // 以\0作为结尾
            System.Runtime.InteropServices.Marshal.WriteByte(buffer, srcBytes.Length, 0);
            return buffer;
        }
    }
}
