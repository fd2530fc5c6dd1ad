using System.IO;
using System.Windows.Input;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 光标帮助类
    /// </summary>
    public class CursorHelper
    {
        /// <summary>
        /// 从 .cur 文件创建光标，并设置热点
        /// </summary>
        /// <param name="path">光标文件</param>
        /// <param name="xHotSpot">热点X</param>
        /// <param name="yHotSpot">热点Y</param>
        /// <returns>文件不存在时返回 null(默认光标)</returns>
        public static Cursor CreateCursor(string path, int xHotSpot, int yHotSpot)
        {
            if (!File.Exists(path)) return null;
            byte[] data = File.ReadAllBytes(path);
            //CUR 文件头: reserved(2) type(2)=2 count(2)，第一个目录项的热点在偏移 10、12
            if (data.Length > 14 && data[2] == 2)
            {
                data[10] = (byte)(xHotSpot & 0xFF);
                data[11] = (byte)((xHotSpot >> 8) & 0xFF);
                data[12] = (byte)(yHotSpot & 0xFF);
                data[13] = (byte)((yHotSpot >> 8) & 0xFF);
            }
            return new Cursor(new MemoryStream(data));
        }
    }
}
