/*
 * Event payload carrying one boolean flag, IsMultiMode, to listeners.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class SwitchMultiCaptureEvent : EventArgs
    {
        public bool IsMultiMode { get; set; }
    }
}
