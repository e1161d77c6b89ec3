/*
 * Holds one "where" entry of an advisory as JSON. It matches AdvisoryImpact field for field, but
 * its type keys carry a where_ prefix where those carry impact_. lang_id and vuln_id use the same
 * key names in both classes, and every string property is left out of the output when null.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Advisory
{
    public class AdvisoryWhere
    { 
        [JsonProperty("where_type_id", NullValueHandling = NullValueHandling.Ignore)]
        public string where_type_id { get; set; }

        [JsonProperty("where_type_name", NullValueHandling = NullValueHandling.Ignore)]
        public string where_type_name { get; set; }

        [JsonProperty("lang_id", NullValueHandling = NullValueHandling.Ignore)]
        public string lang_id { get; set; }

        [JsonProperty("where_type_value", NullValueHandling = NullValueHandling.Ignore)]
        public string where_type_value { get; set; }

        [JsonProperty("where_type_info_id", NullValueHandling = NullValueHandling.Ignore)]
        public string where_type_info_id { get; set; }

        [JsonProperty("vuln_id", NullValueHandling = NullValueHandling.Ignore)]
        public string vuln_id { get; set; } 
    }

}
