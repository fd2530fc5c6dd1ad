/*
 * Signal-only event payload; it adds no fields to EventArgs.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class MultiCaptureAddItemEvent : EventArgs
    {
    }
}
