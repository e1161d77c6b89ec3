/*
 * Checks that DaemonLogger events reach listeners filtered by level. A memory listener at Verbose
 * gets every message, while a writer at Warning gets only warnings, each marked "|W]".
 */
using System.Diagnostics.Tracing;
using System.IO;
using Welrotec.PatchPublisher.Daemon;
using Xunit;

namespace PatchPublisher.Tests.Daemon
{
    /// <summary>
    /// The daemon's log: DaemonLogger's events reach its listeners, also where EventSource itself
    /// delivers nothing (Mono).
    /// </summary>
    public class DaemonLoggerTests
    {
        [Fact]
        public void ListenersGetTheEventsAtTheirLevel()
        {
            var text = new StringWriter();
            using (var memory = new MemoryEventListener(EventLevel.Verbose))
            using (var writer = new WriterEventListener(EventLevel.Warning, text))
            {
                DaemonLogger.Log.TaskUnknown("t1", "reboot_world");
                DaemonLogger.Log.TaskFetched(3);

                Assert.Contains("Response type reboot_world unknown. (id: t1)", memory.Messages);
                Assert.Contains("Fetched 3 tasks.", memory.Messages);
                Assert.Contains("|W] Response type reboot_world unknown. (id: t1)", text.ToString());
                // TaskFetched is below Warning, so only the Verbose listener records it.
                Assert.DoesNotContain("Fetched 3 tasks.", text.ToString());
            }
        }
    }
}
