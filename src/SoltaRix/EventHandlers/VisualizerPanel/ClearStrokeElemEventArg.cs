/*
 * Event payload naming a target by its GUID string, held in Guid.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class ClearStrokeElemEventArg : EventArgs
    {
        #region 属性
        /// <summary>
        /// 目标GUID
        /// </summary>
        public string Guid { get; set; }
        #endregion

    }
}
