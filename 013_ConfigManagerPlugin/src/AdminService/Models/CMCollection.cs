using Newtonsoft.Json;

namespace ConfigManagerPlugin.AdminService.Models
{
    /// <summary>
    /// Represents an SCCM Collection returned by the AdminService API
    /// </summary>
    public class CMCollection
    {
        /// <summary>
        /// The collection ID (8-character string, e.g., "XYZ00001")
        /// </summary>
        [JsonProperty("CollectionID")]
        public string CollectionID { get; set; }
        
        /// <summary>
        /// The collection name
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }
        
        /// <summary>
        /// The type of collection (1 = UserCollection, 2 = DeviceCollection)
        /// </summary>
        [JsonProperty("CollectionType")]
        public int CollectionType { get; set; }
        
        /// <summary>
        /// The number of members in the collection
        /// </summary>
        [JsonProperty("MemberCount")]
        public int MemberCount { get; set; }
        
        /// <summary>
        /// Comment for the collection
        /// </summary>
        [JsonProperty("Comment")]
        public string Comment { get; set; }
        
        /// <summary>
        /// The time of the last member change
        /// </summary>
        [JsonProperty("LastMemberChangeTime")]
        public string LastMemberChangeTime { get; set; }
    }
}
