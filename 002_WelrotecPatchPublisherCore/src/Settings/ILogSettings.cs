/*
 * Declares the logging settings a daemon reads and writes: its log method, an EventLevel
 * threshold, two log file paths, a size limit, backup and timestamp URL.
 */
using Welrotec.PatchPublisher.Core.Model.Enum;
using System.Diagnostics.Tracing;


namespace Welrotec.PatchPublisher.Core.Settings
{
    /// <summary>
    /// Settings related to logging
    /// </summary>
    public interface ILogSettings
    {
        DaemonLogMethod LogMethod { get; set; }

        EventLevel LogLevel { get; set; }

        string UiLogFile { get; set; }

        string LogFile { get; set; }

        int LogMaxKB { get; set; }

        string LogBackup { get; set; }
        string TimestampUrl { get; set; }
    }
}
