/*
 * JSON pair recording a product version and its last modified date, both kept as strings.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Upgrade
{
    public class UpgradeSettings
    {
        [JsonProperty("product_version")]
        public string UpgradeProductVersion { get; set; }

        [JsonProperty("last_modified_date")]
        public string LastModifiedDate { get; set; }
    }
}
