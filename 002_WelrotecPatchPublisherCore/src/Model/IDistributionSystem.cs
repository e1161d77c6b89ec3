/*
 * Describes a distribution system connection and its JSON shape. The type enum's Description
 * attributes give display names, and the interface maps each property to a snake_case JSON key.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model
{
    /// <summary>
    /// Values start at 1, so 0 (an unset value) matches no system type.
    /// </summary>
    public enum DistributionSystemType
    {
        [Description("Windows Server Update Services (WSUS)")]
        Wsus = 1,

        [Description("Microsoft Intune")]
        Intune = 2,

        [Description("VMware Workspace ONE")]
        Ws1 = 3,

        [Description("BigFix")]
        BigFix = 4,

        [Description("Config Manager")]
        SCCMConnection = 5,

        [Description("Tanium")]
        Tanium = 6
    }

    /// <summary>
    /// Only ConnectionName can be set through this interface. The other members are read-only.
    /// </summary>
    public interface IDistributionSystem
    {
        [JsonProperty("connection_name")]
        string ConnectionName { get; set; }

        [JsonProperty("plugin_id")]
        string PluginId { get; }

        /// <summary>
        /// The settings are kept as a single string, not as typed fields.
        /// </summary>
        [JsonProperty("connection_settings")]
        string ConnectionSettings { get; }

        [JsonProperty("distribution_type")]
        DistributionSystemType DistributionType { get; }
    }
}
