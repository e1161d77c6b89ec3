/*
 * Writes each event as an entry in a Windows event log, creating the log and its source during
 * construction if either is missing.
 */
using System.Diagnostics;
using System.Diagnostics.Tracing;

namespace Welrotec.PatchPublisher.Daemon
{
    internal sealed class EventLogListener : ConfiguredEventListener
    {
        private readonly EventLog log;

        public EventLogListener(EventLevel level)
            : base(level)
        {
            if (!EventLog.Exists(DaemonConstants.EventLogName) || !EventLog.SourceExists(DaemonConstants.EventSourceName))
                EventLog.CreateEventSource(DaemonConstants.EventSourceName, DaemonConstants.EventLogName);

            // Entries written through this instance are attributed to the daemon's event source
            // within the daemon's log.
            log = new EventLog(DaemonConstants.EventLogName) {Source = DaemonConstants.EventSourceName};
        }

        protected override void WriteCore(LogEvent eventData, string message)
        {
            if (log != null)
            {
                // Critical and Error become Error entries, and Warning becomes Warning. Every
                // other level, LogAlways included, becomes Information.
                var type = eventData.Level switch
                {
                    EventLevel.Critical => EventLogEntryType.Error,
                    EventLevel.Error => EventLogEntryType.Error,
                    EventLevel.Warning => EventLogEntryType.Warning,
                    EventLevel.Informational => EventLogEntryType.Information,
                    EventLevel.Verbose => EventLogEntryType.Information,
                    _ => EventLogEntryType.Information
                };
                // The listener event id is passed through as the entry's event id.
                log.WriteEntry(message, type, eventData.EventId);
            }
        }
    }
}
