using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;

namespace Welrotec.PatchPublisher.Logging.Events
{
	public abstract class ConfiguredEventListener : EventListener
	{
		readonly EventLevel EventLevel;

		public bool Enabled {get; set;} = true;

		/// <summary>
		/// The listeners that Logger hands its events to itself where EventSource delivers none
		/// (Mono's EventSource is an empty shell).
		/// </summary>
		static readonly List<ConfiguredEventListener> Live = new List<ConfiguredEventListener>();

		protected ConfiguredEventListener(EventLevel level) : base()
		{
			EventLevel = level;
			if (InertEventSource.Active)
				lock (Live)
					Live.Add(this);
		}

		/// <summary>
		/// First letter of the level name, e.g. 'E' for Error.
		/// </summary>
		protected char Level(EventLevel level) => 
			level.ToString()[0];

		/// <summary>
		/// Logger's way in where EventSource delivers nothing: every live listener gets the event
		/// as it would from EventSource.
		/// </summary>
		internal static void Dispatch(EventLevel level, string message, object[] payload)
		{
			ConfiguredEventListener[] listeners;
			lock (Live)
				listeners = Live.ToArray();
			foreach (var listener in listeners)
				listener.Write(level, message, payload);
		}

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

		protected override void OnEventWritten(EventWrittenEventArgs eventData) =>
			Write(eventData.Level, eventData.Message, eventData.Payload?.ToArray());

		void Write(EventLevel level, string template, object[] payload)
		{
			if (!Enabled)
			{
				return;
			}

			// EventLevel numbers grow with detail, so events more verbose than the configured
			// level are dropped; LogAlways lets everything through.
			if (EventLevel != EventLevel.LogAlways && EventLevel < level)
			{
				return;
			}

			var message = template != null 
				? string.Format(template, payload ?? throw new InvalidOperationException())
				: "(" + string.Join(", ", payload?.Select(o => o.ToString())) + ")";

			WriteCore(level, message);
		}

		protected abstract void WriteCore(EventLevel level, string message);
	}
}
