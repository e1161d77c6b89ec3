using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Intune
{
    /// <summary>
    /// One group assignment of a package on one Intune connection, as it travels in the SVM JSON
    /// under "assignment_connections". Intent holds the ActionType value; GroupIncludeExclude is 1
    /// for an included group and 0 for an excluded one.
    /// </summary>
    public class IntuneAssignmentsModel
    {
        [JsonProperty("connection_id")]
        public int ConnectionId { get; set; }

        [JsonProperty("intent")]
        public int Intent { get; set; }

        [JsonProperty("group_id")]
        public string GroupId { get; set; }

        [JsonProperty("group_name")]
        public string GroupName { get; set; }

        [JsonProperty("group_category")]
        public int GroupCategory { get; set; }

        [JsonProperty("group_include_exclude")]
        public int GroupIncludeExclude { get; set; }
    }
}
