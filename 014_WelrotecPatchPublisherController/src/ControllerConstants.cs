using System;

namespace Welrotec.PatchPublisher.Controller
{
    /// <summary>
    /// The daemon's service name, cloud address and default log file, as the daemon (015
    /// DaemonConstants) has them, and the pause between service-control polls.
    /// </summary>
    public static class Constants
    {
        public const string ServiceName = "Welrotec Patch Publisher Daemon";

        public static readonly Uri CloudSvmApiUri = new Uri("https://svm.patchvendor.example");

        public static readonly string DefaultLogFile = string.Join("\\", "<CommonApplicationData>", "Welrotec Software", "SVM Patch", "svmpatch.log");

        public const int WaitingMilliseconds = 1000;
    }
}
