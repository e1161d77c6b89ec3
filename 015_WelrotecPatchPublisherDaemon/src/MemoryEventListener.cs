/*
 * Keeps each formatted message in a public list. The parameterless constructor uses LogAlways,
 * which Write treats as letting every level through.
 */
using System.Collections.Generic;
using System.Diagnostics.Tracing;

namespace Welrotec.PatchPublisher.Daemon
{
    public sealed class MemoryEventListener : ConfiguredEventListener
    {
        public List<string> Messages = new List<string>();

        public MemoryEventListener() : this(EventLevel.LogAlways)
        {
        }

        public MemoryEventListener(EventLevel level) : base(level)
        {
        }

        protected override void WriteCore(LogEvent eventData, string message)
        {
            Messages.Add(message);
        }
    }
}
