using Newtonsoft.Json;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents an SCCM Distribution Point Group (SMS_DistributionPointGroup) returned by the AdminService API
    /// </summary>
    public class CMDistributionPointGroup
    {
        /// <summary>
        /// The group ID
        /// </summary>
        [JsonProperty("GroupID")]
        public string GroupID { get; set; }
        
        /// <summary>
        /// The name of the distribution point group
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }
        
        /// <summary>
        /// Description of the distribution point group
        /// </summary>
        [JsonProperty("Description")]
        public string Description { get; set; }
        
        /// <summary>
        /// The number of members in the group
        /// </summary>
        [JsonProperty("MemberCount")]
        public int MemberCount { get; set; }
    }
}
