/*
 * Settings contract for the daemon. It covers the SVM API address and credentials, the polling
 * schedule, logging, signing, and the Wsus-, Intune- and Ws1-prefixed connection groups. Load,
 * Save and LogConfiguration act on the whole set.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics.Tracing;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Core;

namespace Welrotec.PatchPublisher.Daemon
{    
    public interface IDaemonConfig
    {
        Uri SvmApiUri { get; set; }        
        Uri WsusServerUri { get; set; }
        String WsusConnectionName { get; set; }
        string[] WsusTargetGroups { get; set; }
        Boolean WsusPkgFileCleanup { get; set; }

        String ServerCertificateFile { get; set; }

        String AccountToken { get; set; }

        DaemonLogMethod LogMethod { get; set; }
        EventLevel LogLevel { get; set; }
        String LogFile { get; set; }
        Int32 LogMaxKB { get; set; }
        String LogBackup { get; set; }

        String TimestampUrl { get; set; }
        bool LatestPatches { get; set; }
        bool StopTasksOnFailure { get; set; }

        Boolean ExternalSigning { get; set; }
        /// <summary>
        /// Paired with the ExternalSigning property above. It is a separate method, so its result
        /// need not be the raw stored value.
        /// </summary>
        Boolean GetExternalSigning();

        // Used for Token Authentication        
        String RefreshToken { get; set; }
        String TempToken { get; set; }

        // Used for authentication
        String MachineGuid { get; set; }        
        String DaemonName { get; set; }
        String DaemonId { get; set; }        
        String SvmToken { get; set; }

        String SvmUsername { get; set; }        
        String SvmPassword { get; set; }   
        
        //Polling
        TimeSpan SvmPollPeriod { get; set; }
        /// <summary>
        /// Nullable, so that no override can be told apart from one of zero length.
        /// </summary>
        TimeSpan? SvmPollPeriodOverride { get; set; }
        String SvmPollOverrideReason { get; set; }
        DateTimeOffset SvmLastPolled { get; set; }
        DateTimeOffset SvmLastPollSuccess { get; set; }

        String IntuneConnectionName { get; set; }
        string ClientId { get; set; }
        string TenantId { get; set; }
        string ClientSecret { get; set; }
        string AppCategory { get; set; }
        string IntuneObjectId { get; set; }
        string IntuneGroups { get; set; }
        Int32 MaxDetectionRules { get; set; }
        DistributionSystemType DistributionTo { get; set; }
        /// <summary>
        /// Get-only, unlike the setting around it, so it cannot be assigned through this interface.
        /// </summary>
        string DistributionSource { get;}

       
        Uri Ws1ServerUri { get; set; }
        AuthenticationType WS1AuthType { get; set; }
        String Ws1ConnectionName { get; set; }
        String Ws1UserName { get; set; }
        String Ws1Password { get; set; }                
        String Ws1Thumbprint { get; set; }
        String Ws1TenantId { get; set; }
        String Ws1OrgGroupId { get; set; }

        void Load();
        /// <summary>
        /// Asynchronous and returns a bool result, unlike Load.
        /// </summary>
        Task<bool> Save();
        void LogConfiguration();
        /// <summary>
        /// Takes a tag, an optional delay and an optional cap on the total delay.
        /// </summary>
        void OverrideSvmPoll(String tag, TimeSpan? delay, TimeSpan? cumulativeMaxDelay = null);
    }
}
