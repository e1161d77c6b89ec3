/*
 * Gathers fixed settings for talking to the SVM service: API addresses, the user agent, the URI
 * scheme, tags, the cache lifetime, polling delays and a download size limit.
 */
using System;
using System.Reflection;

namespace Welrotec.PatchPublisher.SvmService.Constants
{
    public static class SvmServiceConstants
    {
        public const string UriScheme = "welrotec-svm-patch-daemon";
        public static readonly Uri CloudSvmApiUri = new Uri("https://svm.example");
        public static readonly Uri TestSvmApiUri = new Uri("https://svmapi:8080/");
        public const string CloudSvmApiUrl = "https://svm.example";
        public const string UserAgent = "Software Vulnerability Manager Patch Daemon";
        public const string RetryTag = "Server5xx";
        public const string DaemonDisabledTag = "ServerDisabled";
        /// <summary>
        /// Read through reflection from the assembly's file version attribute each time it is
        /// accessed, not stored.
        /// </summary>
        public static string Version => typeof(SvmServiceConstants).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
        public static readonly TimeSpan CacheExpiry = TimeSpan.FromDays(15);
        /// <summary>
        /// SvmMinPeriod and SvmMaxPeriod give a range of 5 seconds to 1 day, and each of the poll
        /// delays below falls inside that range.
        /// </summary>
        public static readonly TimeSpan SvmMinPeriod = TimeSpan.FromSeconds(5);
        public static readonly TimeSpan SvmMaxPeriod = TimeSpan.FromDays(1);
        public static readonly TimeSpan SvmDefaultPollDelay = TimeSpan.FromMinutes(5);
        public static readonly TimeSpan Svm5xxPollDelay = TimeSpan.FromHours(1);
        public static readonly TimeSpan SvmDisabledPollDelay = TimeSpan.FromMinutes(10);
        public static readonly TimeSpan SvmDisabledPollDelayMax = TimeSpan.FromHours(1);
        /// <summary>
        /// 0x7fffffff is 2,147,483,647, the largest Int32 value, held here as a long.
        /// </summary>
        public const long MaxDownloadBytes = 0x7fffffff;
        public static string EmptyString = "";
    }
}
