using System;

namespace Welrotec.PatchPublisher.Core.Settings
{
    /// <summary>
    /// Settings related to Software Vulnerability Management (SVM)
    /// </summary>
    public interface ISvmSettings
    {
        #region SVM Fields

        /// <summary>
        /// Address of SVM Server
        /// </summary>
        Uri SvmServer { get; set; }

        /// <summary>
        /// Type of Software Vulnerability Manager this instance is connected to
        /// </summary>
        int SvmServerType { get; set; }

        /// <summary>
        /// API Token generated for SVM
        /// </summary>
        string SvmToken { get; set; }

        /// <summary>
        /// Username to authenticate with SVM server
        /// </summary>
        string SvmUser { get; set; }

        /// <summary>
        /// Password to authenticate with SVM server.
        /// <para>Secured and encrypted.</para>
        /// </summary>
        string SvmPassword { get; set; }


        /// <summary>
        /// Server URL for the proxy
        /// </summary>
        string ProxyHost { get; set; }

        /// <summary>
        /// Port number of the proxy
        /// </summary>
        int ProxyPort { get; set; }

        /// <summary>
        /// Username to connect to the proxy
        /// </summary>
        string ProxyUsername { get; set; }

        /// <summary>
        /// Password to connect to the proxy.
        /// <para>Secured and encrypted.</para>
        /// </summary>
        string ProxyPassword { get; set; }

        /// <summary>
        /// Address of Proxy Server
        /// </summary>
        string ProxyAddress { get; set; }

        #region SSO

        /// <summary>
        /// Auth token for logging into SVM account
        /// </summary>
        string AccountAuthToken { get; set; }

        /// <summary>
        /// Token value which can be used to re-authenticate
        /// </summary>
        string RefreshToken { get; set; }

        /// <summary>
        /// Temporary Token value which can be used to re-authenticate
        /// </summary>
        string TempToken { get; set; }


        /// <summary>
        /// Current Machine Guid  
        /// </summary>
        string MachineGuid { get; set; }

        /// <summary>
        /// User email for SSO login validation and Authentication
        /// </summary>
        string SsoEmail { get; set; }

        /// <summary>
        /// Whether to allow SDK act as SSO client
        /// </summary>
        bool IsSsoLogin { get; set; }

        #endregion

        /// <summary>
        /// Time duration to poll the SVM server for patches.
        /// </summary>
        /// <remarks>
        /// This is supposed to replace the Interval value in settings.
        /// </remarks>
        TimeSpan SvmPollPeriod { get; set; }

        /// <summary>
        /// Value to override the poll duration temporarily.
        /// <para/>
        /// Default is null, which indicates to use the default poll period.
        /// </summary>
        TimeSpan? SvmPollPeriodOverride { get; set; }

        /// <summary>
        /// Reason for the poll period override. Stored for debugging purposes.
        /// </summary>
        string SvmPollOverrideReason { get; set; }

        /// <summary>
        /// Method to be called by the daemon when it should poll given a optional minimum "delay".
        /// <para>
        /// If the daemon has not polled the SVM server in the last "delay" duration, then the daemon will poll the SVM server.
        /// </para>
        /// <para>
        /// The daemon will update the Last Poll time (returned by <see cref="SvmLastPolled" />).
        /// </para>
        /// </summary>
        void OverrideSvmPoll(string tag, TimeSpan? delay = null, TimeSpan? cumulativeMaxDelay = null);

        /// <summary>
        /// Time at which the SVM server was last polled
        /// </summary>
        DateTimeOffset SvmLastPolled { get; set; }

        /// <summary>
        /// Time of last successful poll from the SVM server
        /// </summary>
        DateTimeOffset SvmLastPollSuccess { get; set; }

        #endregion

        /// <summary>
        /// Links patch's latest version which can be installed to eligible client machines
        /// </summary>
        bool LatestPatches { get; set; }

        /// <summary>
        /// The distribution source type for a http/https based service type destination
        /// </summary>
        string DistributionSource { get; set; }
    }
}
