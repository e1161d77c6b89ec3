using System;
using System.Diagnostics.Tracing;
using System.Linq;

namespace Welrotec.PatchPublisher.Logging.Events
{
	public abstract class ConfiguredEventListener : EventListener
	{
		readonly EventLevel EventLevel;

		public bool Enabled {get; set;} = true;

		protected ConfiguredEventListener(EventLevel level) : base() => 
			EventLevel = level;

		/// <summary>
		/// First letter of the level name, e.g. 'E' for Error.
		/// </summary>
		protected char Level(EventWrittenEventArgs eventData) => 
			eventData.Level.ToString()[0];

		public static ConfiguredEventListener Get() => 
			FileEventListener.Create();

		protected override void OnEventSourceCreated(EventSource eventSource)
		{
			// Prefix match, so any source whose name begins with this string is enabled too.
			if (eventSource.Name.StartsWith("Welrotec-SVM-Patch-Publisher"))
			{
				EnableEvents(eventSource, EventLevel);
			}
		}

		protected override void OnEventWritten(EventWrittenEventArgs eventData)
		{
			if (!Enabled)
			{
				return;
			}

			// EventLevel numbers grow with detail, so events more verbose than the configured
			// level are dropped; LogAlways lets everything through.
			if (EventLevel != EventLevel.LogAlways && EventLevel < eventData.Level)
			{
				return;
			}

			var message = eventData.Message != null 
				? string.Format(eventData.Message, eventData.Payload?.ToArray() ?? throw new InvalidOperationException())
				: "(" + string.Join(", ", eventData.Payload?.Select(o => o.ToString())) + ")";

			WriteCore(eventData, message);
		}

		protected abstract void WriteCore(EventWrittenEventArgs eventData, string message);
	}
}
