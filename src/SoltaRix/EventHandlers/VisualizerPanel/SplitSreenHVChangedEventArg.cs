/*
 * Signal-only event payload; the class adds nothing to EventArgs.
 */
using System;

namespace SoltaRix.EventHandlers.VisualizerPanel
{
    public class SplitSreenHVChangedEventArg:EventArgs
    {
    }
}
