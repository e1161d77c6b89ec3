/*
 * Appends event messages as timestamped lines to a log file whose path is resolved once, at
 * construction. The constructor replaces special-folder segments such as "<ApplicationData>" with
 * real paths, passes an existing file of 16 MiB or more to LogFileHelper, and creates the
 * directory. Create reads settings through JsonService and falls back to Informational level with
 * no size cap. Each WriteCore call, under one lock per instance, first checks the size cap and
 * then deletes the file or moves it to a timestamped backup name before appending.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;

namespace Welrotec.PatchPublisher.Logging.Events
{
    public sealed class FileEventListener : ConfiguredEventListener
    {
        private readonly string logFile;
        private readonly int logMaxKb;
        private readonly string backupSuffix;
        /// <summary>
        /// Serialises the size check, the rotation and the append, so concurrent writes cannot
        /// rotate the same file twice or write to it mid-move.
        /// </summary>
        private readonly object fileMutex = new object();
        private const long sizeLimit = 16 * 1024 * 1024;

        public FileEventListener(EventLevel level, string logFile, int logMaxKb, string backupSuffix) : base(level)
        {
            if (string.IsNullOrWhiteSpace(logFile))
            {
                logFile = Constants.DefaultLogFile;
            }

            if (logFile.StartsWith("<"))
            {
                // Example: "<LocalApplicationData>/app/ui.log" splits into three segments, and
                // only the first is replaced with the folder path before the segments are joined
                // again.
                var pieces = logFile.Split(new [] {'/', '\\'});
                for (var i = 0; i < pieces.Length; i++)
                {
                    var piece = pieces[i];
                    // An empty segment, such as one from a doubled separator, is skipped before
                    // piece[0].
                    if (piece.Length > 0 && piece[0] == '<' && piece[piece.Length - 1] == '>' && Enum.TryParse(piece.Substring(1, piece.Length - 2),
                        out Environment.SpecialFolder sf))
                    {
                        pieces[i] = Environment.GetFolderPath(sf);
                    }
                }

                logFile = Path.Combine(pieces);
            }

            var info = new FileInfo(logFile);

            // This startup check is separate from the logMaxKb cap applied in WriteCore.
            if (info.Exists && info.Length >= sizeLimit)
            {
                LogFileHelper.RenameUiLogFileWithTimestamp(logFile);
            }
            
            // A bare file name with no directory makes GetDirectoryName return empty, so the
            // working directory is used.
            var logDirectory = Path.GetDirectoryName(logFile) ?? throw new InvalidOperationException();
            if (logDirectory.Length > 0) Directory.CreateDirectory(logDirectory);
            this.logFile = logFile;
            this.logMaxKb = logMaxKb;
            this.backupSuffix = backupSuffix;
        }

        public static FileEventListener Create()
        {
            dynamic settings = JsonService.GetSettingsFromFile();
            if (settings == null)
            {
                return new FileEventListener(EventLevel.Informational, Constants.DefaultLogFile, 0, null);
            }
            else
            {
                var logFile = (string)(settings?.ui_log_file ?? Constants.DefaultLogFile);
                var level = (int) (settings?.log_level ?? (int) EventLevel.Informational);
                // Convert.ToInt32 accepts either a number or a numeric string; a missing value
                // gives 0, which turns off the size check in WriteCore.
                var maxkb = (int) (settings?.log_maxkb == null ? 0 : Convert.ToInt32(settings.log_maxkb));
                // A missing log_backup leaves backupSuffix null, so an oversized log is deleted
                // rather than backed up.
                var backup = (string)settings?.log_backup?.ToString();

                return new FileEventListener((EventLevel) level, logFile, maxkb, backup);
            }
        }
        
        protected override void WriteCore(EventLevel level, string message)
        {
            try
            {
                lock (fileMutex)
                {
                    if (logMaxKb > 0 && File.Exists(logFile))
                    {
                        // Integer division truncates, so with logMaxKb 100 a 102,400-byte file
                        // (100 KB) is kept and rotation starts at 103,424 bytes (101 KB).
                        var exSizeKb = new FileInfo(logFile).Length / 1024;
                        if (exSizeKb > logMaxKb)
                        {
                            if (string.IsNullOrWhiteSpace(backupSuffix))
                            {
                                File.Delete(logFile);
                            }
                            else
                            {
                                var directory = Path.GetDirectoryName(logFile);
                                var backupPrefix = Path.GetFileNameWithoutExtension(logFile);
                                
                                // rename existing log
                                var timestamp = DateTimeOffset.Now.ToLocalTime().ToString(backupSuffix);
                                // backupSuffix serves as the DateTimeOffset format string, so
                                // "ui.log" becomes "ui" plus the formatted time plus ".log".
                                var newName = backupPrefix + timestamp + Path.GetExtension(logFile);
                                LogFileHelper.MoveToBackup(logFile, Path.Combine(directory ?? "", newName));
                            }
                        }
                    }

                    // The entry is appended after any rotation, so it becomes the first line of a
                    // fresh file.
                    File.AppendAllLines(logFile,
                        new[] {$"[{DateTimeOffset.Now.ToLocalTime():dd/MM/yyyy HH:mm:ss}|{Level(level)}] {message}"});
                }
            }
            catch(UnauthorizedAccessException ex)
            {
                // Only access-denied errors are swallowed here; other IO exceptions reach the
                // caller.
                Trace.WriteLine("Cannot write to file: " + ex.Message);
            }
        }
    }
}
