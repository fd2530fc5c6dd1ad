/*
 * Tests whether a file can be opened for reading and writing with no sharing.
 */
using System.IO;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 判断文件是否被其他程序占用
    /// </summary>
    public class FileIsLockedHelper
    {
        /// <summary>
        /// 文件是否被占用(无法独占打开)
        /// </summary>
        public static bool IsFileOccupied(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                // Only IOException is caught. A missing file raises a subclass of it and so also
                // returns true, while access-denied errors propagate.
                return true;
            }
        }
    }
}
