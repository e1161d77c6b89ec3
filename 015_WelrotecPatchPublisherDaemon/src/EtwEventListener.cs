/*
 * A listener that receives events through the base class at the configured level but writes
 * nothing itself.
 */
using System.Diagnostics.Tracing;

namespace Welrotec.PatchPublisher.Daemon
{
    internal sealed class EtwEventListener: ConfiguredEventListener
    {
        public EtwEventListener(EventLevel level) : base(level)
        {
        }

        protected override void WriteCore(LogEvent eventData, string message)
        {
        }
    }
}
