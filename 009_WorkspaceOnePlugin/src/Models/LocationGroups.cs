/*
 * Newtonsoft.Json models for a paged list of location groups. The root carries Page, PageSize and
 * Total along with the groups. Each group's fields are read as strings except Id, which is an
 * object holding an integer Value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

#pragma warning disable S1104
namespace WorkspaceOnePlugin.Models
{
    public class LocationGroupsRoot
    {
        [JsonProperty("Page")]
        public int Page;

        [JsonProperty("PageSize")]
        public int PageSize;

        [JsonProperty("Total")]
        public int Total;

        /// <summary>
        /// Starts as an empty list, and a JSON null is ignored during deserialization, so a null in
        /// the reply does not leave the list null.
        /// </summary>
        [JsonProperty("LocationGroups", NullValueHandling = NullValueHandling.Ignore)]
        public IList<LocationGroup> LocationGroups { get; set; } = new List<LocationGroup>();
    }

    public class LocationGroup
    {
        [JsonProperty("Name")]
        public string Name;

        [JsonProperty("GroupId")]
        public string GroupId;

        [JsonProperty("LocationGroupType")]
        public string LocationGroupType;

        [JsonProperty("Country")]
        public string Country;

        [JsonProperty("Locate")]
        public string Locate;

        [JsonProperty("CreatedOn")]
        public string CreatedOn;

        [JsonProperty("Users")]
        public string Users;

        [JsonProperty("Admins")]
        public string Admins;

        [JsonProperty("Devices")]
        public string Devices;

        [JsonProperty("Id")]
        public LocationGroupId Id;
    }

    public class LocationGroupId
    {
        [JsonProperty("Value")]
        public int Value;
    }
}
