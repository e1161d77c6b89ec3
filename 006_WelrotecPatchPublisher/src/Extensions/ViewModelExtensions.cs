using Welrotec.PatchPublisher.Core;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class ViewModelExtensions
    {
        /// <summary>Writes a failed call's error (its message, and its exception when there is one) to the log.</summary>
        public static void LogError(this Error error)
        {
            if (error == null)
                return;
            if (error.Exception != null)
                Logging.Logging.Logger.LogException(error.Exception);
            Logging.Logging.Logger.Error(error.Message ?? error.Exception?.Message ?? "Unknown error");
        }
    }
}
