/*
 * Event payload carrying one boolean flag, IsMulti, to listeners.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class SwitchCropTypeEvent : EventArgs
    {
        public bool IsMulti { get; set; }
    }
}
