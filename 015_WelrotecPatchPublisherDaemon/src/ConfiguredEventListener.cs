using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Linq;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging.Events;

namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// Base for every log sink: filters events by level and source name, formats the message, then
    /// hands it to WriteCore.
    /// </summary>
    public abstract class ConfiguredEventListener: EventListener
    {
        /// <summary>
        /// Gets or sets whether this listener should handle events.
        /// </summary>
        public bool Enabled { get; set; } = true;

        private EventLevel EventLevel;

        /// <summary>
        /// The listeners that DaemonLogger hands its events to itself where EventSource delivers
        /// none (Mono's EventSource is an empty shell).
        /// </summary>
        private static readonly List<ConfiguredEventListener> Live = new List<ConfiguredEventListener>();

        protected ConfiguredEventListener(EventLevel level)
        {
            EventLevel = level;
            if (InertEventSource.Active)
                lock (Live)
                    Live.Add(this);
        }

        public override void Dispose()
        {
            lock (Live)
                Live.Remove(this);
            base.Dispose();
        }

        /// <summary>
        /// What a listener writes of one event.
        /// </summary>
        protected struct LogEvent
        {
            public EventLevel Level;
            public int EventId;
            public string Source;
        }

        /// <summary>
        /// Converts the event level into a single-character string.
        /// </summary>
        protected char Level(LogEvent eventData)
        {
            return eventData.Level.ToString()[0];
        }

        /// <summary>
        /// DaemonLogger's way in where EventSource delivers nothing: every live listener gets the
        /// event as it would from EventSource.
        /// </summary>
        internal static void Dispatch(string source, int eventId, EventLevel level, string message, object[] payload)
        {
            ConfiguredEventListener[] listeners;
            lock (Live)
                listeners = Live.ToArray();
            foreach (var listener in listeners)
                listener.Write(new LogEvent { Level = level, EventId = eventId, Source = source }, message, payload);
        }

        /// <summary>
        /// Retrieves a new instance of type ConfiguredEventListener from the given service provider.
        /// </summary>
        /// <param name="services">Service provider to retrieve configuration from.</param>
        /// <returns>Typed ConfiguredEventListener instance.</returns>
        public static ConfiguredEventListener Get(IServiceProvider services)
        {
            var config = services.GetService<IPatchPublisherSettings>();
            var logLevel = config.LogLevel;

            ConfiguredEventListener daemonLogger = null;
            var method = config.LogMethod;

            // Each later matching flag replaces the earlier listener, so only one sink is
            // returned; File or None wins over Trace, which wins over EventLog, which wins over
            // Etw.
            if (method.HasFlag(DaemonLogMethod.Etw))
                daemonLogger = new EtwEventListener(logLevel);

            // Use new Windows Event Log sink.
            if (method.HasFlag(DaemonLogMethod.EventLog))
                daemonLogger = new EventLogListener(logLevel);

            // An attached debugger forces the trace sink even when Trace is not configured, unless
            // File or None is also set.
            if (method.HasFlag(DaemonLogMethod.Trace) || System.Diagnostics.Debugger.IsAttached)
                daemonLogger = new TraceEventListener(logLevel);

            // The file listener comes from the service provider, so the same instance is the one
            // that the EnableLogging and DisableLogging commands toggle.
            if (method.HasFlag(DaemonLogMethod.File) || method.HasFlag(DaemonLogMethod.None))
                daemonLogger = services.GetService<FileEventListener>();

            // Null when no flag matched and no debugger is attached.
            return daemonLogger;
        }

        /// <summary>
        /// Handle an event source creation to discover health events.
        /// </summary>
        /// <param name="eventSource">Event source to enable.</param>
        protected override void OnEventSourceCreated(EventSource eventSource)
        {
            // Only sources whose name starts with this prefix are enabled; events from any other
            // source never reach this listener.
            if (eventSource.Name.StartsWith("Welrotec-SVM-Patch-Daemon"))
                EnableEvents(eventSource, EventLevel);
        }

        /// <summary>
        /// Handles health events and converts them to traces.
        /// </summary>
        /// <param name="eventData">Event to convert to a trace.</param>
        protected override void OnEventWritten(EventWrittenEventArgs eventData)
        {
            Write(new LogEvent { Level = eventData.Level, EventId = eventData.EventId, Source = eventData.EventSource?.Name },
                eventData.Message, eventData.Payload?.ToArray());
        }

        private void Write(LogEvent eventData, string template, object[] payload)
        {
            if (!Enabled)
                return;

            // Lower EventLevel values are more severe, so an event is dropped when it is less
            // severe than the configured level; LogAlways (0) lets every event through.
            if (EventLevel != EventLevel.LogAlways && EventLevel < eventData.Level)
                return;

            var message = string.Empty;

            try
            {
                // A null payload with a message template throws on purpose so the catch leaves the
                // message empty instead of formatting with no arguments.
                message = template != null
                    ? string.Format(template, payload ?? throw new InvalidOperationException())
                    : "(" + string.Join(", ", payload?.Select(o => o.ToString())) + ")";
            }
            catch
            {
                // Discarding any formatting errors since we just want to log events!
            }

            // WriteCore still runs with an empty message when formatting failed, so the event is
            // not lost.
            WriteCore(eventData, message);
        }

        /// <summary>
        /// Override this method to store the event
        /// </summary>
        /// <param name="eventData"></param>
        /// <param name="message"></param>
        protected abstract void WriteCore(LogEvent eventData, string message);
    }
}
