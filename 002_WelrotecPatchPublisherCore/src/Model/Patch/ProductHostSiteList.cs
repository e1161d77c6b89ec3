/*
 * Two JSON shapes for host groups: HostGroupData holds the full group record, and
 * ProductHostSiteList holds a site's id, name and directory container. Both leave null properties
 * out when serialized. Both override ToString to return only the name, so wherever either object
 * is turned into text, the group name is what appears.
 */
using Newtonsoft.Json;
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class HostGroupData
    {
        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }
        [JsonProperty("account_id", NullValueHandling = NullValueHandling.Ignore)]
        public string AccountId { get; set; }
        [JsonProperty("grouping_type", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupingType { get; set; }
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("group_type", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupType { get; set; }
        [JsonProperty("parent_id", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId { get; set; }
        [JsonProperty("ad_dn", NullValueHandling = NullValueHandling.Ignore)]
        public string AdDn { get; set; }
        [JsonProperty("tag", NullValueHandling = NullValueHandling.Ignore)]
        public string Tag { get; set; }

        /// <summary>
        /// Returns null when Name is missing, so text built from an unnamed group shows nothing
        /// rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public class ProductHostSiteList
    {
        [JsonProperty("group_id", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupId { get; set; }

        [JsonProperty("group_name", NullValueHandling = NullValueHandling.Ignore)]
        public string GroupName { get; set; }

        [JsonProperty("ad_container", NullValueHandling = NullValueHandling.Ignore)]
        public string AdContainer { get; set; }

        public override string ToString()
        {
            return GroupName;
        }
    }
}
