/*
 * Event data carrying a DetectTypeModel value for a change of detect type.
 */
using System;

using SoltaRix.Enums;

namespace SoltaRix.EventHandlers.ToolBar
{
    public class DetectTypeModelChangedEventArgs :EventArgs
    {
        /// <summary>
        /// 识别类型
        /// </summary>
        public DetectTypeModel DetectTypeModel { get; set; }
    }
}
