using System;

namespace SoltaRix.EventHandlers.VideoManager
{
    /// <summary>
    /// 视频顿格
    /// </summary>
   public class CopyFrameEventArg:EventArgs
    {
        #region 参数
        /// <summary>
        /// 顿格的数据源
        /// </summary>
       public byte[] Data;

       /// <summary>
       /// 视频定格的宽度
       /// </summary>
       public int Width;

       /// <summary>
       /// 视频定格的高度
       /// </summary>
       public int Height;

       /// <summary>
       /// 视频顿格的大小
       /// </summary>
       public int Size;

       /// <summary>
       /// 视频定格的类型
       /// </summary>
       public int Type;
        #endregion
    }
}
