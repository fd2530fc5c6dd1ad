/*
 * Event payload with no data of its own beyond EventArgs.
 */
using System;

namespace SoltaRix.EventHandlers
{
    public class MaxSizeChangedArg : EventArgs
    {
    }
}
