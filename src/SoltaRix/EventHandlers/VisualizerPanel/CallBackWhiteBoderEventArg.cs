/*
 * Signal-only event payload; it declares no members beyond EventArgs.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class CallBackWhiteBoderEventArg: EventArgs
    {
    }
}
