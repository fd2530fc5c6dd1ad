/*
 * Event data carrying an MToolkit ViewMode value for a change of video view mode.
 */
using System;
using MToolkit.Controls.Transforms.Models;

namespace SoltaRix.EventHandlers.ToolBar
{
   public class VideoViewModeChangedEventArgs: EventArgs
   {
        /// <summary>
        /// 获取或设置预览模式
        /// </summary>
        public ViewMode ViewMode { get; set; }
    }
}
