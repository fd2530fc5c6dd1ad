// Stand-in for the maker's MToolKit toolkit (MVVM framework): written from SoltaRix's callers.
using System;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// What an event-to-command trigger hands its command: the element, the event's arguments and the CommandParameter.
    /// </summary>
    public class EventCommandParameter
    {
        public object Sender { get; set; }

        public EventArgs EventArgs { get; set; }

        public object Parameter { get; set; }
    }
}
