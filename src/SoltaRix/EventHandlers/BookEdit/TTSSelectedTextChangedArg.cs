using System;

namespace SoltaRix.EventHandlers.BookEdit
{
    /// <summary>
    /// 选择的文案的块改变事件参数
    /// </summary>
    public class TTSSelectedTextChangedArg:EventArgs
    {
        /// <summary>
        /// 开始位置
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        public int Len { get; set; }
    }
}
