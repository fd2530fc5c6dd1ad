using System;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 操作界面导航宽度改变事件参数
    /// </summary>
    public class NavigationOptionWidthChangedEventArg : EventArgs
    {
        /// <summary>
        /// 启用或禁用提示
        /// </summary>
        public bool IsToolTipIsEnable { get; set; }

        /// <summary>
        /// 选项宽度
        /// </summary>
        public double OptionWidth { get; set; }

        /// <summary>
        /// 选中菜单
        /// 1强光 2透射光 3无工具
        /// </summary>
        public int SelectMenu { get; set; }
    }
}
