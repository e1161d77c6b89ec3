/*
 * Sends each event to System.Diagnostics.Trace as one line with UTC time, level initial, source
 * name, event id and message.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;

namespace Welrotec.PatchPublisher.Daemon
{
    public sealed class TraceEventListener : ConfiguredEventListener
    {
        public TraceEventListener(EventLevel level) : base(level)
        {
        }

        protected override void WriteCore(LogEvent eventData, string message)
        {
            try
            {
                // Level gives the first letter of the enum name, so Warning prints W and
                // Informational prints I. Any exception from the trace listeners is swallowed.
                Trace.WriteLine(
                    string.Format("[{0}|{1}] {2} {3}: {4}",
                                  DateTimeOffset.UtcNow.ToString("dd/MM/yyyy HH:mm:ss"),
                                  Level(eventData), eventData.Source, eventData.EventId, message));

            }
            catch
            {
                // If the user has disabled debugging, it may throw.
            }
        }
    }
}
