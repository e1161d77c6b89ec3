/*
 * Starts external programs. Invoke runs a command-line tool hidden and judges the result from its
 * standard output. OpenWebLink and OpenFileLocation hand a link or a file to the system's default
 * handler.
 */
using System;
using System.Diagnostics;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Infra
{
    public static class ProcessInvoker
    {
        public static bool Invoke(string toolPath, string arguments, out string errorMessage, ILog log)
        {
            errorMessage = string.Empty;
            // Output redirection requires shell execution to be turned off.
            var processStartInfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                FileName = toolPath,
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                Verb = "runas"
            };

            try
            {
                using (Process process = Process.Start(processStartInfo))
                {
                    // Reads all of stdout before waiting for exit; waiting first could deadlock on
                    // a full pipe. Stderr is drained asynchronously and its text is discarded.
                    process?.BeginErrorReadLine();
                    string standardOutput = process?.StandardOutput.ReadToEnd();
                    process?.WaitForExit();

                    // Success is decided from the output, not the exit code. Empty output, or
                    // output without the case-sensitive word "Error", counts as success.
                    if (string.IsNullOrEmpty(standardOutput) || !standardOutput.Contains("Error"))
                        return true;

                    errorMessage = GetParsedMessage(standardOutput);
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                log.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Keeps the lines from the first one starting with "Error" up to, but not including, the
        /// first one starting with "Call failed". For example, the lines A, Error x, detail, Call
        /// failed give start 1 and end 3, returning "Error x" and "detail".
        /// </summary>
        private static string GetParsedMessage(string input)
        {
            var lines = input.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            var startIndex = Array.FindIndex(lines, x => x.StartsWith("Error"));
            var endIndex = Array.FindIndex(lines, x => x.StartsWith("Call failed"));
            // If the "Call failed" line is missing or comes before the error line, the end becomes
            // Length - 1.
            return string.Join(Environment.NewLine, lines.Slice(startIndex,
                endIndex > startIndex ? endIndex : lines.Length - 1));
        }

        public static void OpenWebLink(string url)
        {
            // Mono's shell execute of an address fails on Linux ("Cannot find the specified
            // file") even where the desktop's opener is installed, so there the opener is run
            // directly.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Quotes in the link are percent-encoded so it stays a single quoted argument. The
                // handle is released without waiting for the opener.
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + url?.Replace("\"", "%22") + "\"") { UseShellExecute = false })?.Dispose();
                return;
            }

            // Relies on UseShellExecute defaulting to true, as it does on .NET Framework, so the
            // shell opens the link with its registered handler.
            var process = new Process()
            {
                StartInfo =
                {
                    FileName = url,
                    Verb = "open",
                    WindowStyle = ProcessWindowStyle.Normal
                }
            };
            process.Start();
        }

        public static void OpenFileLocation(string filePath)
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = filePath,
                UseShellExecute = true,
                Verb = "open",
                WindowStyle = ProcessWindowStyle.Normal
            };

            Process.Start(processStartInfo);
        }
    }
}
