/*
 * Flag set of log outputs; for example, Etw | File is 0x09.
 */
using System;

namespace Welrotec.PatchPublisher.Daemon
{
    [Flags]
    public enum DaemonLogMethod
    {
        None = 0x00,
        Etw = 0x01,
        EventLog = 0x02,
        Trace = 0x04,
        File = 0x08,
    }
}
