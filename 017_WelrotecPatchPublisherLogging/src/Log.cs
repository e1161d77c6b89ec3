/*
 * Logging holds a shared reference to Logger.Log, taken when the class initializes.
 * PerformanceLogger, used in a using block, logs Debug entry and exit lines, the exit line
 * carrying elapsed milliseconds.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Welrotec.PatchPublisher.Logging
{
    public static class Logging
    {
        public static Logger Logger = Logger.Log;

        public static void ResetLogger()
        {
        }
    }

    public class PerformanceLogger : IDisposable
    {
        readonly string message;
        readonly Stopwatch timer;

        public PerformanceLogger(string message = null)
        {
            // Without a message, frame 1 of the stack is the method that constructed this object,
            // so its name labels both lines.
            this.message = message ?? new StackTrace().GetFrame(1).GetMethod().Name;
            Logging.Logger.Debug("Method Entered - " + this.message);
            timer = new Stopwatch();
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            Logging.Logger.Debug($"Method Exited - {message} - Elapsed Milliseconds: {timer.ElapsedMilliseconds}");
        }
    }
}
