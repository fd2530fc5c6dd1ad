using System;
using System.Collections.Generic;

using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 文件数量改变事件参数
    /// </summary>
    public class NavigationCountChangedArg : EventArgs
    {
        /// <summary>
        /// 操作类型
        /// 1 文件夹添加、
        /// 2 文件夹删除、
        /// 3 操作页码变化，
        /// 4 刷新状态
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 导航枚举类集合
        /// </summary>
        public List<NavigationEnum> NavagationEnums { get; set; }
    }
}
