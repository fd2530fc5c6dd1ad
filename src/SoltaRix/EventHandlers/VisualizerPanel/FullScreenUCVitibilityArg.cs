/*
 * Event payload carrying one visibility flag, IsShow, as a boolean.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class FullScreenUCVitibilityArg : EventArgs
    {
        public bool IsShow { get; set; }
    }
}
