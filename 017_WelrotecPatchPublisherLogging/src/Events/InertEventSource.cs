using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Reflection;

namespace Welrotec.PatchPublisher.Logging.Events
{
    /// <summary>
    /// Where EventSource is an empty shell that delivers no events (Mono), Logger and the daemon's
    /// DaemonLogger hand each event to their listeners themselves, at its [Event] level and message.
    /// </summary>
    public static class InertEventSource
    {
        public static readonly bool Active = Type.GetType("Mono.Runtime") != null;

        /// <summary>An event source's [Event] attributes by id (the first where an id repeats).</summary>
        public static Dictionary<int, EventAttribute> Attributes(Type eventSource) =>
            eventSource.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(m => m.GetCustomAttribute<EventAttribute>())
                .Where(a => a != null)
                .GroupBy(a => a.EventId)
                .ToDictionary(g => g.Key, g => g.First());
    }
}
