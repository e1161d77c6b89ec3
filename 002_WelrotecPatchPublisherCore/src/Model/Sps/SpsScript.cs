/*
 * A script and its language, as the JSON keys type and script.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    [JsonObject]
    public struct SpsScript
    {
        /// <summary>
        /// StringEnumConverter writes the member name, for example "ps1", instead of the number 1.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public SpsScriptType Type;

        [JsonProperty("script")]
        public string Script;
    }
}
