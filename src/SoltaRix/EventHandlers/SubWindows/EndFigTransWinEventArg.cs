/*
 * Carries no data; raising the event is itself the signal.
 */
using System;

namespace SoltaRix.EventHandlers.SubWindows
{
    public class EndFigTransWinEventArg:EventArgs
    {
    }
}
