/*
 * Signal-only event payload with no members beyond those of EventArgs.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class MainWinActivatedEventArg : EventArgs
    {
    }
}
