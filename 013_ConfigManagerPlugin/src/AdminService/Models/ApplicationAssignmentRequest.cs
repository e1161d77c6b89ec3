using Newtonsoft.Json;
using System;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents the SMS_ApplicationAssignment model exposed by SCCM AdminService
    /// This model is used to create and modify application deployments
    /// </summary>
    public class ApplicationAssignmentRequest
    {
        /// <summary>
        /// Name of the application to be deployed
        /// </summary>
        [JsonProperty("ApplicationName")]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Unique ID of the assigned configuration item
        /// Format: "ScopeName/ApplicationName/DeploymentTypeName"
        /// </summary>
        [JsonProperty("AssignedCI_UniqueID")]
        public string AssignedCI_UniqueID { get; set; }

        /// <summary>
        /// Array of assigned configuration item IDs
        /// </summary>
        [JsonProperty("AssignedCIs")]
        public int[] AssignedCIs { get; set; }

        /// <summary>
        /// Name of the application assignment
        /// </summary>
        [JsonProperty("AssignmentName")]
        public string AssignmentName { get; set; }

        /// <summary>
        /// Name of the target collection (used when TargetCollectionID is not available)
        /// </summary>
        [JsonProperty("CollectionName")]
        public string CollectionName { get; set; }

        /// <summary>
        /// ID of the target collection where the application will be deployed
        /// </summary>
        [JsonProperty("TargetCollectionID")]
        public string TargetCollectionID { get; set; }

        /// <summary>
        /// Type of deployment (0=Required, 2=Available)
        /// </summary>
        [JsonProperty("OfferTypeID")]
        public int OfferTypeID { get; set; }

        /// <summary>
        /// Desired configuration state (0=None, 1=Install, 2=Uninstall)
        /// </summary>
        [JsonProperty("DesiredConfigType")]
        public int DesiredConfigType { get; set; }

        /// <summary>
        /// Start time for the deployment
        /// </summary>
        [JsonProperty("StartTime")]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Deadline for enforcement (when required deployment will be enforced)
        /// </summary>
        [JsonProperty("EnforcementDeadline", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? EnforcementDeadline { get; set; }

        /// <summary>
        /// Whether to use GMT times for scheduling
        /// </summary>
        [JsonProperty("UseGMTTimes")]
        public bool UseGMTTimes { get; set; } = true;

        /// <summary>
        /// Whether to notify users about the deployment
        /// </summary>
        [JsonProperty("NotifyUser")]
        public bool NotifyUser { get; set; } = true;

        /// <summary>
        /// Locale ID for the assignment (1033 for English)
        /// </summary>
        [JsonProperty("LocaleID")]
        public int LocaleID { get; set; } = 1033;

        /// <summary>
        /// Whether to override maintenance windows
        /// </summary>
        [JsonProperty("OverrideServiceWindows")]
        public bool OverrideServiceWindows { get; set; } = false;

        /// <summary>
        /// Whether to reboot the computer if outside of maintenance window
        /// </summary>
        [JsonProperty("RebootOutsideOfServiceWindows")]
        public bool RebootOutsideOfServiceWindows { get; set; } = false;

        /// <summary>
        /// Whether Wake On LAN is enabled
        /// </summary>
        [JsonProperty("WoLEnabled")]
        public bool WoLEnabled { get; set; } = false;

        /// <summary>
        /// Bitmask of deployment options
        /// </summary>
        [JsonProperty("OfferFlags")]
        public int OfferFlags { get; set; } = 0;

        /// <summary>
        /// Whether the deployment requires approval (typically false for scripts)
        /// </summary>
        [JsonProperty("RequireApproval")]
        public bool RequireApproval { get; set; } = false;
        
        /// <summary>
        /// Suppress reboot action. Valid values are:
        /// 0: No suppression
        /// 1: Suppresses all reboot notifications
        /// 2: Suppresses only server reboot notifications
        /// 3: Suppresses only workstation reboot notifications
        /// 4: Suppresses only endpoint protection reboot notifications
        /// </summary>
        [JsonProperty("SuppressReboot")]
        public int SuppressReboot { get; set; } = 0;
    }
}
