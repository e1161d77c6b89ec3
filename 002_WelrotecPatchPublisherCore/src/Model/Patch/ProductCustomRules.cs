/*
 * Maps one custom rule's id, name, path and file name to and from JSON; the C# property names
 * differ from the keys given in the attributes.
 */
using Newtonsoft.Json;
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ProductCustomRules
    {
        [JsonProperty("id")]
        public string CustomId { get; set; }

        [JsonProperty("name")]
        public string CustomRuleName { get; set; }

        [JsonProperty("path")]
        public string CustomPath { get; set; }

        [JsonProperty("filename")]
        public string CustomFilename { get; set; }
    }
}
