using System;
using SoltaRix.Enums;
using SoltaRix.Models;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.NavigationBar;
using SoltaRix.Models.TempFile;

namespace SoltaRix.EventHandlers.NavigationBar
{
    /// <summary>
    /// 导航栏改变选择事件参数
    /// </summary>
    public class NavigationSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 前一个 选择的click类型
        /// </summary>
        public NavigationEnum PreNavigation { get; set; }

        /// <summary>
        /// 选择的click类型
        /// </summary>
        public NavigationEnum Navigation { get; set; }


        /// <summary>
        /// 表示通过热键选择的菜单
        /// </summary>
        public NavigationEnum SelectedHotkeyNavigation { get; set; }

        /// <summary>
        /// 视频参数 包含config里的相关视频参数
        /// </summary>
        public VideoParameterModel VideoParameter { get; set; }

        /// <summary>
        /// 整理文件视图
        /// </summary>
        public NavigationParameterModel NavigationParameter { get; set; }

        /// <summary>
        /// 操作视图
        /// </summary>
        public ToolBarParameterModel ToolBarParameter { get; set; }

        /// <summary>
        /// 临时文件视图
        /// </summary>
        public TempFileParameterModel TempFileParameter { get; set; }

        /// <summary>
        /// 文件夹视图
        /// </summary>
        public FolderParameterModel FolderParameter { get; set; }
    }
}
