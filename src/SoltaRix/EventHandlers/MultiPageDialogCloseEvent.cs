/*
 * Event payload carrying one boolean flag, IsSavedAction, to listeners.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class MultiPageDialogCloseEvent : EventArgs
    {
        public bool IsSavedAction { get; set; }
    }
}
