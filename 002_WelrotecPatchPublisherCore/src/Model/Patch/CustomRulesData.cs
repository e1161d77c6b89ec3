using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    /// <summary>
    /// The custom scan rules to delete, posted as they stand (ids as ProductCustomRules reads them).
    /// </summary>
    public class CustomRulesData
    {
        public CustomRulesData(params string[] ruleIds)
        {
            RuleIds = ruleIds;
        }

        [JsonProperty("id")]
        public string[] RuleIds { get; set; }
    }
}
