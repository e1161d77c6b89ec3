/*
 * Writes events to a given TextWriter through ColorTextWriter: first a colored prefix with time
 * and level, then the message.
 */
using System;
using System.Diagnostics.Tracing;
using System.IO;

namespace Welrotec.PatchPublisher.Daemon
{
    internal sealed class WriterEventListener : ConfiguredEventListener
    {
        private readonly ColorTextWriter writer;

        public WriterEventListener(EventLevel level, TextWriter writer) : base(level)
        {
            this.writer = new ColorTextWriter(writer);
        }

        protected override void WriteCore(LogEvent eventData, string message)
        {
            var color = ConsoleColor.DarkCyan;
            // Critical is magenta, Error red, Warning yellow and Verbose gray. Informational and
            // LogAlways keep the cyan default.
            if (eventData.Level == EventLevel.Critical)
                color = ConsoleColor.DarkMagenta;
            else if (eventData.Level == EventLevel.Error)
                color = ConsoleColor.DarkRed;
            else if (eventData.Level == EventLevel.Warning)
                color = ConsoleColor.DarkYellow;
            else if (eventData.Level == EventLevel.Verbose)
                color = ConsoleColor.DarkGray;

            // The prefix uses UTC time and the level initial, and the message follows on the same
            // line after one space.
            writer.Write(color, ConsoleColor.Gray, string.Format("[{0}|{1}]", DateTimeOffset.UtcNow.ToString("dd/MM/yyyy HH:mm:ss"), Level(eventData)));
            writer.WriteLine(" " + message);
        }
    }
}
