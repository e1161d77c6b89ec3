/*
 * Declares logging for info, debug, error, exception and status-code responses, plus log-file
 * reset.
 */
using System;

namespace Welrotec.PatchPublisher.Logging
{
    public interface ILog
    {
        void ResetLogFile();
        void Info(string message);
        void Response(int statusCode, string response);
        void Debug(string message);
        void Error(string message);
        void LogException(Exception exception);
    }
}
