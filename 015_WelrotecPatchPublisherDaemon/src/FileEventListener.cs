/*
 * Appends each event to a text file with a local timestamp, rotating the file once it grows past
 * the configured size. The constructor resolves the path, renames an oversized file left from
 * earlier runs and creates the folder. WriteCore then does rotation and appending under one lock,
 * so concurrent events do not interleave.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Daemon
{
    internal sealed class FileEventListener : ConfiguredEventListener
    {
        private readonly string logFile;
        private readonly int logMaxKb;
        private readonly string backupSuffix;
        private readonly object fileMutex = new object();
        private const long sizeLimit = 16 * 1024 * 1024; // 16 MB

        public FileEventListener(EventLevel level, string logFile, int logMaxKb, string backupSuffix) : base(level)
        {
            // A blank setting falls back to DefaultLogFile.
            logFile = string.IsNullOrWhiteSpace(logFile) ? DaemonConstants.DefaultLogFile : logFile;

            // Segments written as <SpecialFolder> are replaced by that folder's path. For example,
            // "<CommonApplicationData>/Logs/daemon.log" becomes the common application data path,
            // then Logs, then daemon.log, joined by Path.Combine. A bracketed name that is not a
            // SpecialFolder member is kept as written.
            if (logFile.StartsWith("<"))
            {
                var parts = logFile.Split('/', '\\');
                for (var i = 0; i < parts.Length; i++)
                {
                    var part = parts[i];
                    // An empty segment, for example from a doubled separator, is skipped before
                    // part[0].
                    if (part.Length > 0 && part[0] == '<' && part[part.Length - 1] == '>' && Enum.TryParse(part.Substring(1, part.Length - 2), out Environment.SpecialFolder folder))
                        parts[i] = Environment.GetFolderPath(folder);
                }
                logFile = Path.Combine(parts);
            }
            var info = new FileInfo(logFile);
            // At start, an existing file of 16 MB (16,777,216 bytes) or more is renamed by
            // LogFileHelper before any write.
            if (info.Exists && info.Length >= sizeLimit) LogFileHelper.RenameUiLogFileWithTimestamp(logFile);
            var logDirectory = Path.GetDirectoryName(logFile) ?? throw new InvalidOperationException();
            // A bare file name has an empty directory, so nothing is created and the file is
            // resolved against the working directory.
            if (logDirectory.Length > 0) Directory.CreateDirectory(logDirectory);

            this.logFile = logFile;
            this.logMaxKb = logMaxKb;
            this.backupSuffix = backupSuffix;
        }

        // This is used by ConfiguredEventListener.Get which creates the log listeners.
        public static FileEventListener Create(IServiceProvider services)
        {
            var config = services.GetService<IPatchPublisherSettings>();

            return new FileEventListener(
                level: config.LogLevel,
                logFile: config.LogFile,
                logMaxKb: config.LogMaxKB,
                backupSuffix: config.LogBackup);
        }

        protected override void WriteCore(LogEvent eventData, string message)
        {
            // Exceptions other than UnauthorizedAccessException, such as an IOException from a
            // file held open elsewhere, leave this method and reach the caller.
            try
            {
                // Size is compared in whole kilobytes by integer division. With LogMaxKB 1024, a
                // file of 1,049,599 bytes gives 1024 and is kept, while 1,049,600 bytes gives 1025
                // and rotates. A limit of zero or less turns rotation off.
                lock (fileMutex)
                {
                    // Rotation is checked on every write: the file is deleted when no backup
                    // suffix is set, otherwise moved (or appended, if that backup exists) to a
                    // name with a local timestamp inserted
                    // before the extension.
                    if (logMaxKb > 0 &&
                        File.Exists(logFile) &&
                        new FileInfo(logFile).Length / 1024 > logMaxKb)
                    {
                        if (string.IsNullOrWhiteSpace(backupSuffix))
                            File.Delete(logFile);
                        else
                        {
                            // backupSuffix is used as a DateTimeOffset format string. So
                            // "daemon.log" with suffix "_yyyyMMdd" becomes daemon, then the
                            // underscore and formatted local date, then .log.
                            var newFilename = Path.GetFileNameWithoutExtension(logFile) + DateTimeOffset.Now.ToLocalTime().ToString(backupSuffix) + Path.GetExtension(logFile);
                            LogFileHelper.MoveToBackup(logFile, Path.Combine(Path.GetDirectoryName(logFile), newFilename));
                        }
                    }

                    // Each call opens the file, appends one line stamped with local time as
                    // day/month/year, and closes it again.
                    File.AppendAllLines(logFile,
                        new[] { $@"[{DateTimeOffset.Now.ToLocalTime():dd/MM/yyyy HH:mm:ss}] {message}" });
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // Only care about write-permission issues.
                Trace.WriteLine("Cannot write to file: " + ex.Message);
            }
        }
    }
}
