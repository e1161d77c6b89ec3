using System;
using System.Collections.Generic;
using System.Linq;

namespace Welrotec.PatchPublisher.Controls.Core.EventAggregator
{
    public interface IEventAggregator
    {
        void Subscribe<T>(Action<T> handler);

        void Publish<T>(T message);
    }

    /// <summary>
    /// Hands each published message, on the publisher's thread, to the handlers subscribed to its
    /// exact type, in the order they subscribed. A message nobody subscribed to is dropped.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();
        private readonly object gate = new object();

        public void Subscribe<T>(Action<T> handler)
        {
            if (handler == null)
                throw new ArgumentNullException(nameof(handler));
            lock (gate)
            {
                if (!handlers.TryGetValue(typeof(T), out var list))
                    handlers[typeof(T)] = list = new List<Delegate>();
                list.Add(handler);
            }
        }

        public void Publish<T>(T message)
        {
            Delegate[] current;
            lock (gate)
            {
                if (!handlers.TryGetValue(typeof(T), out var list))
                    return;
                current = list.ToArray();
            }
            foreach (var handler in current.Cast<Action<T>>())
                handler(message);
        }
    }
}
