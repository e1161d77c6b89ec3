/*
 * Runs an external executable with no shell or window and gathers its stdout and stderr line by
 * line through event handlers. It waits for exit up to a time limit on a thread-pool thread. On
 * timeout it kills the process and throws TimeoutException; otherwise it returns the exit code
 * with both streams trimmed. Both the package signing service and the SignTool service use it to
 * run signing tools.
 */
namespace Welrotec.PatchPublisher.Controller.Services.Signing
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Shared process executor with async output capture and timeout handling
    /// </summary>
    public static class ProcessExecutor
    {
        /// <summary>
        /// Executes a process asynchronously with proper I/O handling and timeout
        /// </summary>
        /// <param name="exe">Executable file path</param>
        /// <param name="args">Command line arguments</param>
        /// <param name="timeoutSec">Timeout in seconds (default: 300 = 5 minutes)</param>
        /// <returns>Tuple of (exitCode, stdout, stderr)</returns>
        public static async Task<(int exitCode, string stdout, string stderr)> ExecuteAsync(
            string exe,
            string args,
            int timeoutSec = 300)
        {
            // These builders are filled by the output events on background threads and are read
            // only after the wait and the short delay below.
            var outputBuilder = new StringBuilder();
            var errorBuilder = new StringBuilder();

            using (var process = new Process())
            {
                // UseShellExecute has to be false for stream redirection; the child process uses
                // the application base directory as its current directory.
                process.StartInfo = new ProcessStartInfo
                {
                    FileName = exe,
                    Arguments = args,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
                };

                // Capture output asynchronously to avoid I/O deadlocks
                process.OutputDataReceived += (sender, e) =>
                {
                    // A null Data marks the end of the stream and is skipped.
                    if (e.Data != null)
                        outputBuilder.AppendLine(e.Data);
                };

                process.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                        errorBuilder.AppendLine(e.Data);
                };

                // The asynchronous reads can only begin after Start; both streams are drained at
                // the same time, so a full pipe cannot block the child process.
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // Use timeout for WaitForExitAsync
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeoutSec)))
                {
                    // The blocking WaitForExit(int) runs on the thread pool. The millisecond count
                    // is computed as a long and capped at int.MaxValue: 300 s gives 300000 ms, and
                    // any limit above about 2147483 s is clamped.
                    var waitTask = Task.Run(() => process.WaitForExit((int)Math.Min(int.MaxValue, timeoutSec * 1000L)));
                    var exited = true;
                    try
                    {
                        exited = await waitTask.ConfigureAwait(false);
                    }
                    catch (TaskCanceledException)
                    {
                        // Kill can throw if the process has already exited; that exception is
                        // ignored so the timeout is still reported.
                        try { process.Kill(); } catch { }
                        throw new TimeoutException($"Process '{exe}' exceeded timeout of {timeoutSec} seconds.");
                    }

                    // WaitForExit returns false when the limit passes while the process is still
                    // running.
                    if (!exited || cts.Token.IsCancellationRequested)
                    {
                        try { process.Kill(); } catch { }
                        throw new TimeoutException($"Process '{exe}' exceeded timeout of {timeoutSec} seconds.");
                    }
                }

                // Small delay to ensure all output is received
                await Task.Delay(100).ConfigureAwait(false);

                // Trim removes the trailing newline that AppendLine adds; a process with no output
                // yields an empty string.
                return (
                    exitCode: process.ExitCode,
                    stdout: outputBuilder.ToString().Trim(),
                    stderr: errorBuilder.ToString().Trim()
                );
            }
        }
    }
}
