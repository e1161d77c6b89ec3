/*
 * Logger is a process-wide EventSource singleton whose public methods each map to a numbered event
 * with its own level and message template. Every event goes through the private WriteEvent, which
 * either hands it to the EventSource machinery or, when InertEventSource is active, looks up the
 * event's attribute and dispatches it straight to ConfiguredEventListener's live listeners.
 * Exception logging unwraps aggregate and invocation wrappers, writes one summary event, then one
 * stack-trace event per exception in the inner chain with a rising nesting level.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Welrotec.PatchPublisher.Logging.Events;

namespace Welrotec.PatchPublisher.Logging
{
    [EventSource(Name = "Welrotec-SVM-Patch-Publisher")]
    public class Logger : EventSource, ILog
    {
        private static readonly object lockObject = new object();
        private static Logger _instance;


        /// <summary>
        /// Passing true makes EventSource throw on event write errors. The listener from
        /// ConfiguredEventListener.Get is not kept here; it is obtained before any event is
        /// written, so a listener that joins the live list in its constructor is in place for the
        /// first event.
        /// </summary>
        private Logger()
            : base(true) => 
            ConfiguredEventListener.Get();

        /// <summary>The [Event] attributes by id, read once on the first event where EventSource is inert.</summary>
        private static Dictionary<int, EventAttribute> eventAttributes;

        /// <summary>
        /// Every event method below writes through here.
        /// </summary>
        [NonEvent]
        private new void WriteEvent(int eventId, params object[] args)
        {
            if (!InertEventSource.Active)
            {
                base.WriteEvent(eventId, args);
                return;
            }

            // Filled lazily on the first inert write; an event id with no attribute makes the
            // indexer below throw KeyNotFoundException.
            if (eventAttributes == null)
                eventAttributes = InertEventSource.Attributes(typeof(Logger));
            var attribute = eventAttributes[eventId];
            // An event that names no level is Informational, as .NET reads it (Mono's attribute says LogAlways).
            ConfiguredEventListener.Dispatch(attribute.Level == EventLevel.LogAlways ? EventLevel.Informational : attribute.Level, attribute.Message, args);
        }

        public static Logger Log
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner one stops two threads that both saw null from creating two
                // instances.
                if (_instance == null)
                {
                    lock (lockObject)
                    {
                        if (_instance == null)
                        {
                            _instance = new Logger();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// No Level is given, so in inert mode this event goes out as Informational, as Debug does;
        /// a listener set to Warning or stricter drops both.
        /// </summary>
        [Event(11, Message = "INFO: {0}")]
        public void Info(string message) => 
            WriteEvent(11, message);

        [Event(12, Level = EventLevel.Verbose, Message = "Response {0}: {1}")]
        public void Response(int statusCode, string response) => 
            WriteEvent(12, statusCode, response);

        [Event(13, Message = "DEBUG: {0}")]
        public void Debug(string message) => 
            WriteEvent(13, message);

        [Event(14, Level = EventLevel.Error, Message = "ERROR: {0}")]
        public void Error(string message) => 
            WriteEvent(14, message);

        [NonEvent]
        public void LogException(Exception ex) => 
            IgnoredException(ex);

        /// <summary>
        /// Ignored exceptions are written as Warning event 15; LogException(Exception) also lands
        /// here, so it logs at Warning, not Critical.
        /// </summary>
        [NonEvent]
        public void IgnoredException(Exception ex, bool logStackTrace = true) =>
            LogException(ex, message => IgnoredException(message), logStackTrace);

        [Event(15, Level = EventLevel.Warning, Message = "Ignored exception: {0}")]
        private void IgnoredException(string message) => 
            WriteEvent(15, message);

        [NonEvent]
        public void UnhandledException(Exception ex, bool logStackTrace = true) => 
            LogException(ex, message => UnhandledException(message), logStackTrace);
        
        [Event(16, Level = EventLevel.Critical, Message = "Unhandled exception: {0}")]
        private void UnhandledException(string message) => 
            WriteEvent(16, message);
        
        [Event(17, Level = EventLevel.Verbose, Message = "--- Stack Trace Begins ({0}) ---\n{1}: {2}\n{3}\n--- Stack Trace Ends ---")]
        private void StackTrace(int nestingLevel, string exceptionType, string message, string stackTrace) => 
            WriteEvent(17, nestingLevel, exceptionType, message, stackTrace);
        
        [NonEvent]
        private void LogException(Exception ex, Action<string> logMessage, bool logStackTrace = true)
        {
            // Each inner exception is logged as if thrown alone, with its own summary and traces;
            // the aggregate's own message and trace are not written.
            if (ex is AggregateException ae)
            {
                foreach (var inner in ae.InnerExceptions)
                {
                    LogException(inner, logMessage, logStackTrace);
                }
                return;
            }

            // The wrapper is replaced by its InnerException; a null inner reaches the null check
            // below on the recursive call.
            if (ex is TargetInvocationException tie)
            {
                LogException(tie.InnerException, logMessage, logStackTrace);
                return;
            }

            if (ex == null)
            {
                return;
            }

            // The summary names only the outermost exception. Example: an
            // InvalidOperationException wrapping an IOException gives one summary event, then
            // StackTrace events at nesting levels 0 and 1.
            var nestingLevel = 0;
            logMessage(ex.Message);

            while (logStackTrace && ex != null)
            {
                StackTrace(nestingLevel, ex.GetType().Name, ex.Message, SimplifyStackTrace(ex.StackTrace));
                ex = ex.InnerException;
                nestingLevel++;
            }
        }

        [NonEvent]
        public static string SimplifyStackTrace(string stackTrace)
        {
            // Null, empty or blank traces are returned unchanged, so exceptions that were never
            // thrown pass through.
            if (string.IsNullOrWhiteSpace(stackTrace))
            {
                return stackTrace;
            }

            // rename methods that return async tasks - the old name is usually not very helpful
            var rx = new Regex(@"\.\<(\w+)\>d__\d+\.MoveNext");
            // Lines from TaskAwaiter and the async rethrow marker are dropped and state-machine
            // frames are renamed, e.g. "at App.Sync.<LoadAsync>d__5.MoveNext()" becomes "at
            // App.Sync.LoadAsync()". Splitting on '\n' alone leaves any '\r' at each line's end.
            var lines = stackTrace.Split('\n')
                .Where(s => !s.Contains("System.Runtime.CompilerServices.TaskAwaiter")
                    && !s.Contains("--- End of stack trace from previous location where exception was thrown ---"))
                .Select(s => rx.Replace(s, ".$1"));

            return string.Join("\n", lines);
        }

        public void ResetLogFile()
        {
            lock (lockObject)
            {
                // Later Logger.Log reads get the new instance, whose constructor calls
                // ConfiguredEventListener.Get again; Logging.Logger keeps the instance it captured
                // when Logging was initialized.
                _instance = new Logger();
            }
        }
    }
}
