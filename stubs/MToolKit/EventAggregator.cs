// Stand-in for the maker's MToolKit toolkit (MVVM framework): written from SoltaRix's callers.
using System;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// One event channel per argument type; Publish calls the subscribers on the publisher's thread.
    /// </summary>
    public class EventAggregator<T>
    {
        public static EventAggregator<T> Instance { get; } = new EventAggregator<T>();

        public event Action<object, T> Event;

        public void Publish(object sender, T args)
        {
            Event?.Invoke(sender, args);
        }
    }
}
