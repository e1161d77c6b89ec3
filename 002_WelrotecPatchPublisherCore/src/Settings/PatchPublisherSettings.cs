/*
 * Settings object stored as JSON and implementing four settings interfaces, covering the SVM
 * server and tokens, proxy, logging, signing, distribution systems and poll timing. Two properties
 * hold defaults in their getters: SvmServer returns the cloud URI while unset, and MachineGuid
 * creates a GUID on first read, so both are written out even for a new file. The service provider
 * stays out of JSON and is set by the constructor or by LoadServices. OverrideSvmPoll manages a
 * poll-period override that one tag owns until it clears it.
 */
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;

namespace Welrotec.PatchPublisher.Core.Settings
{
    public class PatchPublisherSettings : IPatchPublisherSettings, ISvmSettings, ILogSettings, ISignSettings
    {
        /// <summary>
        /// Starts as an empty configuration, so a new settings object has signing settings without
        /// a load.
        /// </summary>
        [JsonProperty("digital_signature")]
        public SigningConfiguration DigitalSignature { get; set; } = new SigningConfiguration();

        private const string CloudSvmApiUrl = "https://svm.vendor.example";
        private static readonly Uri CloudSvmApiUri = new Uri(CloudSvmApiUrl);

        /// <summary>
        /// Backing field; null means the cloud API is used.
        /// </summary>
        private Uri svmServer;
        private string machineGuid;

        public PatchPublisherSettings(IServiceProvider services = null)
        {
            Services = services;
        }

        /// <summary>
        /// Not serialized, so after loading from JSON it stays unset until LoadServices supplies
        /// it.
        /// </summary>
        [JsonIgnore]
        public IServiceProvider Services { get; set; }

        [JsonProperty("daemon_name")]
        public string DaemonName { get; set; }

        [JsonProperty("daemon_id")]
        public string DaemonId { get; set; }

        [JsonProperty("latest_patches")]
        public bool LatestPatches { get; set; }

        [JsonProperty("stop_tasks_on_failure")]
        public bool StopTasksOnFailure { get; set; }

        [JsonProperty("distribution_systems")]
        public List<IDistributionSystem> DistributionSystems { get; set; }

        [JsonProperty("svm_server")]
        public Uri SvmServer
        {
            // Setting null restores the cloud URI on the next read: after SvmServer = null,
            // SvmServer returns the cloud URI.
            get { return svmServer ?? CloudSvmApiUri; }
            set { svmServer = value; }
        }

        [JsonProperty("svm_server_type")]
        public int SvmServerType { get; set; }

        [JsonProperty("svm_token")]
        public string SvmToken { get; set; }

        [JsonProperty("svm_user")]
        public string SvmUser { get; set; }

        [JsonProperty("svm_password")]
        public string SvmPassword { get; set; }

        [JsonProperty("account_auth_token")]
        public string AccountAuthToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("temp_token")]
        public string TempToken { get; set; }

        [JsonProperty("proxy_host")]
        public string ProxyHost { get; set; }

        [JsonProperty("proxy_port")]
        public int ProxyPort { get; set; }

        [JsonProperty("proxy_user")]
        public string ProxyUsername { get; set; }

        [JsonProperty("proxy_password")]
        public string ProxyPassword { get; set; }

        [JsonProperty("proxy_address")]
        public string ProxyAddress { get; set; }

        [JsonProperty("machine_guid")]
        public string MachineGuid
        {
            // Settings without one (a new file) make one on first read; it is kept with the next save.
            get { return machineGuid ?? (machineGuid = Guid.NewGuid().ToString("D")); }
            // Null or empty input generates a new GUID.
            set { machineGuid = string.IsNullOrEmpty(value) ? Guid.NewGuid().ToString("D") : value; }
        }

        [JsonProperty("svm_poll_period")]
        public TimeSpan SvmPollPeriod { get; set; }

        [JsonProperty("svm_poll_period_override")]
        public TimeSpan? SvmPollPeriodOverride { get; set; }

        [JsonProperty("svm_poll_override_reason")]
        public string SvmPollOverrideReason { get; set; }

        [JsonProperty("svm_last_polled")]
        public DateTimeOffset SvmLastPolled { get; set; }

        [JsonProperty("svm_last_poll_success")]
        public DateTimeOffset SvmLastPollSuccess { get; set; }

        [JsonProperty("log_method")]
        public DaemonLogMethod LogMethod { get; set; }

        [JsonProperty("log_level")]
        public EventLevel LogLevel { get; set; }

        [JsonProperty("log_file")]
        public string LogFile { get; set; }

        [JsonProperty("ui_log_file")]
        public string UiLogFile { get; set; }

        [JsonProperty("log_maxkb")]
        public int LogMaxKB { get; set; }

        [JsonProperty("log_backup")]
        public string LogBackup { get; set; }

        [JsonProperty("timestamp_url")]
        public string TimestampUrl { get; set; }

        [JsonProperty("external_signing")]
        public bool ExternalSigning { get; set; }

        [JsonProperty("server_certificate_file")]
        public string ServerCertificateFile { get; set; }


        [JsonProperty("service_connections")]
        public List<IServiceConnection> ServiceConnections { get; set; }

        [JsonProperty("is_sso_login")]
        public bool IsSsoLogin { get; set; }

        [JsonProperty("sso_email")]
        public string SsoEmail { get; set; }

        [JsonProperty("IsDBOperationForIntuneDone")]
        public bool IsDBOperationForIntuneDone { get; set; }


        [JsonProperty("DBOperationForIntuneEncryptionDone")]
        public int DBOperationForIntuneEncryptionDone { get; set; }


        /// <summary>
        /// Returns this, so loading and attaching services can be chained.
        /// </summary>
        public PatchPublisherSettings LoadServices(IServiceProvider services = null)
        {
            Services = services;
            return this;
        }

        /// <summary>
        /// These have no JsonProperty, but Json.NET still writes them under their property names
        /// because public properties are serialized by default.
        /// </summary>
        public string DistributionSource { get; set; }

        public DistributionSystemType DistributionTo { get; set; }

        /// <summary>
        /// Sets, adds to or clears a poll-period override owned by a tag, with an optional cap on
        /// the summed period.
        /// </summary>
        public void OverrideSvmPoll(string tag, TimeSpan? delay, TimeSpan? cumulativeMaxDelay = null)
        {
            // A null tag, or no current owner, passes this check; another non-null tag is ignored
            // while one tag owns the override.
            if (SvmPollOverrideReason != null && tag != null && SvmPollOverrideReason != tag)
            {
                return;
            }

            // Clearing also drops the owner, so any tag can set the next override.
            if (delay == null)
            {
                if (SvmPollPeriodOverride != null)
                {
                    SvmPollPeriodOverride = null;
                }
                SvmPollOverrideReason = null;
                return;
            }

            var period = delay.Value;
            // Example: tag "x" owns 5 min and a new delay of 5 min gives 10 min; with
            // cumulativeMaxDelay of 8 min, the cap below lowers it to 8 min.
            if (SvmPollOverrideReason == tag && tag != null)
            {
                period += SvmPollPeriodOverride ?? TimeSpan.Zero;
            }
            // The cap applies to the summed period, and also to a first delay.
            if (cumulativeMaxDelay != null && period > cumulativeMaxDelay)
            {
                period = cumulativeMaxDelay.Value;
            }
            SvmPollPeriodOverride = period;
            // A null tag stores no owner, so the next tagged call is accepted.
            SvmPollOverrideReason = tag;
        }
    }
}
