/*
 * Holds the daemon's settings as properties. RegValue attributes map each property to a subkey and
 * value name under the LocalMachine Software\Welrotec root. RegSerializer.Load fills the
 * properties and Save writes them back. The poll-period setters clamp every assignment into the
 * SvmMinPeriod to SvmMaxPeriod range and log any value outside it. Load reads the registry first
 * and then may clear a stale poll override. OverrideSvmPoll sets, accumulates or removes a tagged
 * override and persists the change at once.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Tracing;
using System.ServiceProcess;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.CustomAttributes;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Extensions;
using Microsoft.Win32;

namespace Welrotec.PatchPublisher.Daemon
{
    [RegRoot(RegistryHive.LocalMachine, "Software\\Welrotec")]
    public class DaemonConfig : IDaemonConfig
    {
        /// <summary>
        /// Service provider given to the constructor; may be null, since the constructor parameter
        /// defaults to null.
        /// </summary>
        protected readonly IServiceProvider Services;

        /// <summary>
        /// Backing field for SvmPollPeriod. It only ever holds a clamped value, because even the
        /// constructor assigns through the setter.
        /// </summary>
        private TimeSpan period;
        /// <summary>
        /// Backing field for SvmPollPeriodOverride; null means no override is active.
        /// </summary>
        private TimeSpan? periodOverride;

        #region Properties
        /// <summary>
        /// The initialiser and the DefaultValue attribute both point at the cloud API address.
        /// </summary>
        [RegValue("SVMPatch", "SvmServer")]
        [DefaultValue(DaemonConstants.CloudSvmApiUrl)]
        public Uri SvmApiUri { get; set; } = DaemonConstants.CloudSvmApiUri;

        [RegValue("SVMPatch", "SvmUserName")]
        public string SvmUsername { get; set; }

        [RegValue("SVMPatch", "SvmPassword", LogValue = false)]
        public string SvmPassword { get; set; }

        [RegValue("SVMPatch", "SvmToken", LogValue = false)]
        public string SvmToken { get; set; }

        [RegValue("SVMPatch", "WsusPkgFileCleanup")]
        [DefaultValue(true)]
        public bool WsusPkgFileCleanup { get; set; } = true;

        [RegValue("SVMPatch", "WsusServer")]
        public Uri WsusServerUri { get; set; }

        [RegValue("SVMPatch", "WsusTargetGroups")]
        public string[] WsusTargetGroups { get; set; }

        [RegValue("SVMPatch", "TimestampUrl")]
        public string TimestampUrl { get; set; }

        [RegValue("SVMPatch", "SvmCertificate")]
        public string ServerCertificateFile { get; set; }

        /// <summary>
        /// LogValue = false keeps this value out of the settings dump written by LogConfiguration.
        /// </summary>
        [RegValue("SVMPatch", "AccountAuthToken", LogValue = false)]
        public string AccountToken { get; set; }

        [RegValue("SVMPatch", "RefreshToken", LogValue = false)]
        public string RefreshToken { get; set; }

        [RegValue("SVMPatch", "TempToken", LogValue = false)]
        public string TempToken { get; set; }

        /// <summary>
        /// Unlike the other settings, this one is read from the GUID subkey instead of SVMPatch.
        /// </summary>
        [RegValue("GUID", "GUID")]
        public string MachineGuid { get; set; }

        [RegValue("SVMPatch", "LatestPatches")]
        public bool LatestPatches { get; set; } = false;

        [RegValue("SVMPatch", "StopTasksOnFailure")]
        [DefaultValue(false)]
        public bool StopTasksOnFailure { get; set; } = false;

        [RegValue("SVMPatch", "ExternalSigning")]
        [DefaultValue(false)]
        public bool ExternalSigning { get; set; } = false;

        /// <summary>
        /// Reports the stored flag only when distributing to WSUS; for any other DistributionTo it
        /// returns false even if ExternalSigning is true.
        /// </summary>
        public bool GetExternalSigning()
        {
            if (DistributionTo != DistributionSystemType.Wsus) { return false; }
            return ExternalSigning;
        }
        [RegValue("SVMPatch", "DaemonName")]
        public string DaemonName { get; set; }

        [RegValue("SVMPatch", "WsusConnectionName")]
        public string WsusConnectionName { get; set; }

        [RegValue("SVMPatch", "IntuneConnectionName")]
        public string IntuneConnectionName { get; set; }

        [RegValue("SVMPatch", "Ws1ConnectionName")]
        public string Ws1ConnectionName { get; set; }

        [RegValue("SVMPatch", "DaemonId")]
        public string DaemonId { get; set; }

        [RegValue("SVMPatch", "ClientId")]
        public string ClientId { get; set; }

        [RegValue("SVMPatch", "TenantId")]
        public string TenantId { get; set; }

        [RegValue("SVMPatch", "ClientSecret")]
        public string ClientSecret { get; set; }

        /// <summary>
        /// There is no initialiser, so before Load runs the property holds null despite the
        /// DefaultValue attribute.
        /// </summary>
        [RegValue("SVMPatch", "AppCategory")]
        [DefaultValue("Welrotec Packages")]
        public string AppCategory { get; set; }

        [RegValue("SVMPatch", "IntuneObjectId")]
        public string IntuneObjectId { get; set; }

        [RegValue("SVMPatch", "IntuneGroups")]
        public string IntuneGroups { get; set; }

        [RegValue("SVMPatch", "MaxDetectionRules")]
        public int MaxDetectionRules { get; set; }

        [RegValue("SVMPatch", "Ws1Server")]
        public Uri Ws1ServerUri { get; set; }

        [RegValue("SVMPatch", "Ws1AuthType")]
        [DefaultValue(AuthenticationType.Basic)]
        public AuthenticationType WS1AuthType { get; set; }

        [RegValue("SVMPatch", "Ws1UserName")]
        public string Ws1UserName { get; set; }

        [RegValue("SVMPatch", "Ws1Password")]
        public string Ws1Password { get; set; }

        [RegValue("SVMPatch", "Ws1Thumbprint")]
        public string Ws1Thumbprint { get; set; }

        [RegValue("SVMPatch", "Ws1TenantId")]
        public string Ws1TenantId { get; set; }

        [RegValue("SVMPatch", "Ws1OrgGroupId")]
        public string Ws1OrgGroupId { get; set; }

        /// <summary>
        /// Lowercase name of DistributionTo, so Wsus gives "wsus".
        /// </summary>
        public string DistributionSource
        {
            get { return DistributionTo.ToString().ToLower(); }
        }
        #endregion

        #region Polling Delay

        [RegValue("SVMPatch", "SvmPollPeriod")]
        [DefaultValue("00:10:00")]
        public TimeSpan SvmPollPeriod
        {
            get { return period; }
            // Out-of-range values are logged and replaced by the nearest bound. For example, 2
            // seconds is stored as 5 seconds and 2 days as 1 day; values inside the range are
            // stored unchanged.
            set
            {
                if (value < DaemonConstants.SvmMinPeriod)
                {
                    DaemonLogger.Log.ConfigOutOfRange(
                        "SvmPollPeriod", value.ToString(), DaemonConstants.SvmMinPeriod.ToString());
                    value = DaemonConstants.SvmMinPeriod;
                }
                if (value > DaemonConstants.SvmMaxPeriod)
                {
                    DaemonLogger.Log.ConfigOutOfRange(
                        "SvmPollPeriod", value.ToString(), DaemonConstants.SvmMaxPeriod.ToString());
                    value = DaemonConstants.SvmMaxPeriod;
                }
                period = value;
            }
        }

        [RegValue("SVMPatch", "SvmPollPeriodOverride")]
        public TimeSpan? SvmPollPeriodOverride
        {
            get { return periodOverride; }
            // Clamps the same way as SvmPollPeriod, but null passes through untouched, which is
            // how an override is cleared.
            set
            {
                if (value.HasValue && value.Value < DaemonConstants.SvmMinPeriod)
                {
                    DaemonLogger.Log.ConfigOutOfRange(
                        "SvmPollPeriodOverride", value.Value.ToString(), DaemonConstants.SvmMinPeriod.ToString());
                    value = DaemonConstants.SvmMinPeriod;
                }
                if (value.HasValue && value.Value > DaemonConstants.SvmMaxPeriod)
                {
                    DaemonLogger.Log.ConfigOutOfRange(
                        "SvmPollPeriodOverride", value.Value.ToString(), DaemonConstants.SvmMaxPeriod.ToString());
                    value = DaemonConstants.SvmMaxPeriod;
                }
                periodOverride = value;
            }
        }

        /// <summary>
        /// Tag naming who set the override. OverrideSvmPoll compares it to decide whether to
        /// accumulate a delay, Load compares it with the retry tag, and Load also parses it as a
        /// version to expire the override on upgrade.
        /// </summary>
        [RegValue("SVMPatch", "SvmPollOverrideReason")]
        public string SvmPollOverrideReason { get; set; }

        #endregion

        #region Last Polling

        /// <summary>
        /// MinValue marks a poll that has never happened.
        /// </summary>
        [RegValue("SVMPatch", "SvmLastPolled")]
        [DefaultValue("0001-01-01 00:00:00 +00:00")]
        public DateTimeOffset SvmLastPolled { get; set; } = DateTimeOffset.MinValue;

        [RegValue("SVMPatch", "SvmLastPollSuccess")]
        [DefaultValue("0001-01-01 00:00:00 +00:00")]
        public DateTimeOffset SvmLastPollSuccess { get; set; } = DateTimeOffset.MinValue;
        #endregion

        #region Logging

        [RegValue("SVMPatch", "LogMethod")]
        public DaemonLogMethod LogMethod { get; set; } = DaemonLogMethod.Etw;

        [RegValue("SVMPatch", "LogLevel")]
        public EventLevel LogLevel { get; set; } = EventLevel.Informational;

        /// <summary>
        /// Also decides the results of GetExternalSigning and DistributionSource.
        /// </summary>
        [RegValue("SVMPatch", "DistributionSystemType")]
        public DistributionSystemType DistributionTo { get; set; } = DistributionSystemType.Wsus;

        [RegValue("SVMPatch", "LogFile")]
        public string LogFile { get; set; } = DaemonConstants.DefaultLogFile;

        /// <summary>
        /// 16384 KB is 16 MiB.
        /// </summary>
        [RegValue("SVMPatch", "LogMaxKB")]
        public int LogMaxKB { get; set; } = 16384;

        [RegValue("SVMPatch", "LogBackup")]
        public string LogBackup { get; set; } = "-yyyyMMdd-HHmm";
        #endregion

        /// <summary>
        /// Assigning through the SvmPollPeriod setter makes period start at the 5-minute default
        /// instead of zero; a later Load may replace it.
        /// </summary>
        public DaemonConfig(IServiceProvider services = null)
        {
            Services = services;
            SvmPollPeriod = DaemonConstants.SvmDefaultPollDelay;
        }

        #region Load

        /// <summary>
        /// Builds an instance and fills it from the registry in one call.
        /// </summary>
        public static DaemonConfig Load(IServiceProvider services)
        {
            var config = new DaemonConfig(services);
            config.Load();
            return config;
        }

        /// <summary>
        /// Loads registry configuration values and clears outdated poll overrides.
        /// </summary>
        public virtual void Load()
        {
            // This must run before the override checks below, because they inspect the values just
            // read.
            RegSerializer.Load<DaemonConfig>(this);

            var delayOverride = SvmPollPeriodOverride;
            if (delayOverride.HasValue)
            {
                // An override tagged with the retry tag does not survive a reload: OverrideSvmPoll
                // removes it and saves the removal.
                if (SvmPollOverrideReason == Svm.SvmApi.RetryTag)
                {
                    OverrideSvmPoll(null, null);
                }
                else if (Version.TryParse(SvmPollOverrideReason, out Version delayVersion) &&
                    delayVersion < new Version(DaemonConstants.Version))
                {
                    DaemonLogger.Log.UpgradedVersion(SvmPollOverrideReason, DaemonConstants.Version, SvmPollPeriod.ToString());
                    SvmPollOverrideReason = null;
                    SvmPollPeriodOverride = null;

                    Save();
                }
            }
        }

        public void OverrideSvmPoll(string tag, TimeSpan? delay, TimeSpan? cumulativeMaxDelay = null)
        {
            // With an override tagged "A" active, a call tagged "B" is ignored. A null tag on
            // either side passes this check, so an untagged call replaces or clears whatever
            // override is active.
            if (SvmPollOverrideReason != null && tag != null && SvmPollOverrideReason != tag)
            {
                DaemonLogger.Log.Trace($"Ignoring mismatched delay tag '{tag}' (currently {SvmPollOverrideReason})");
                return;
            }

            TimeSpan? newDelay;
            if (delay.HasValue)
            {
                var newDelayValue = delay.Value;
                // A repeat of the same tag adds onto the current override. For example, an
                // existing 10 minutes plus a delay of 10 minutes gives 20, and a
                // cumulativeMaxDelay of 15 minutes then caps it at 15.
                if (SvmPollOverrideReason == tag && tag != null)
                {
                    newDelayValue += SvmPollPeriodOverride ?? default(TimeSpan);
                }
                if (cumulativeMaxDelay.HasValue && newDelayValue > cumulativeMaxDelay.Value)
                {
                    newDelayValue = cumulativeMaxDelay.Value;
                }
                newDelay = newDelayValue;
                DaemonLogger.Log.Trace($"Setting poll override {tag} of {SvmPollPeriodOverride}");
            }
            else
            {
                if (SvmPollPeriodOverride.HasValue)
                {
                    DaemonLogger.Log.Trace($"Removing poll override {SvmPollOverrideReason} of {SvmPollPeriodOverride}");
                }
                newDelay = null;
            }

            // The setter clamps again into the range of 5 seconds to 1 day, so the stored value
            // can differ from newDelay.
            SvmPollPeriodOverride = newDelay;
            // The reason is dropped whenever the override is cleared, keeping the two values
            // consistent.
            SvmPollOverrideReason = newDelay.HasValue ? tag : null;
            // Saving right away keeps the override across restarts, where Load then decides
            // whether to keep it.
            Save();
        }

        #endregion

        #region save

        /// <summary>
        /// Runs the registry write on the thread pool and returns the serializer's bool result;
        /// callers that need the write finished must await the task.
        /// </summary>
        public virtual Task<bool> Save()
        {
            return Task.Run(() => RegSerializer.Save(this));
        }

        #endregion

        public static void Init(IServiceProvider services)
        {
            // Loads from the registry and then saves the full set of values back, without waiting
            // for the write to complete.
            Load(services).Save();
        }

        public void LogConfiguration()
        {
            var config = new System.Collections.Generic.Dictionary<string, string>();
            // Collects each name/value pair the serializer reports into the dictionary, which is
            // then dumped as indented JSON together with the version.
            RegSerializer.LogValues(this, (name, value) => config.Add(name, value), false, true);

            DaemonLogger.Log.DumpConfiguration(DaemonConstants.Version, Newtonsoft.Json.JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.Indented));
        }
    }
}
