using System;

namespace SoltaRix.EventHandlers.BookEdit
{
    /// <summary>
    /// 教材编辑结点改变事件参数
    /// </summary>
    public class BookEditPoinChangeEventArgs : EventArgs
    {
    }
}
