/*
 * Maps one smart group from JSON and keeps every field, totalNum and editable included, as text;
 * null values are skipped both when serializing and when deserializing.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ProductSpsSmartGroup
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string SmartGroupId { get; set; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string SmartGroupName { get; set; }

        [JsonProperty("custom_columns", NullValueHandling = NullValueHandling.Ignore)]
        public string SmartGroupCustomColumns { get; set; }

        [JsonProperty("all_custom_columns", NullValueHandling = NullValueHandling.Ignore)]
        public string SmartGroupAllCustomColumns { get; set; }

        [JsonProperty("editable", NullValueHandling = NullValueHandling.Ignore)]
        public string SmartGroupEditable { get; set; }

        [JsonProperty("totalNum", NullValueHandling = NullValueHandling.Ignore)]
        public string SmartGroupTotalNum { get; set; }

        /// <summary>
        /// Returns SmartGroupName, so an instance converts to its name text, which is null when the
        /// name key was absent.
        /// </summary>
        public override string ToString()
        {
            return this.SmartGroupName;
        }
    }
}
