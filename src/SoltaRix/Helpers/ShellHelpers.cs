using System.Diagnostics;
using System.Drawing;
using System.IO;
using MToolkit.Log;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 对文件执行资源管理器的外壳命令(如 "print")
    /// </summary>
    public class ShellHelpers
    {
        /// <summary>
        /// 对每个文件执行外壳命令
        /// </summary>
        /// <param name="files">文件</param>
        /// <param name="verb">外壳命令,如 "print"</param>
        /// <param name="point">菜单位置</param>
        public void ShowContextMenu(FileInfo[] files, string verb, Point point)
        {
            foreach (var file in files)
            {
                try
                {
                    var info = new ProcessStartInfo(file.FullName)
                    {
                        Verb = verb,
                        UseShellExecute = true,
                        CreateNoWindow = true
                    };
                    Process.Start(info);
                }
                catch (System.Exception ex)
                {
                    LogHelper.LogError(ex);
                }
            }
        }
    }
}
