/*
 * Carries one security advisory as JSON through Json.NET. It groups vulnerability details, CVE
 * entries, descriptions, solutions, credits, change history, impact and location data, affected
 * platforms and references under the keys named in each attribute. Every property is marked
 * NullValueHandling.Ignore, so a property left null is left out of serialized output instead of
 * being written as null. A key missing on input leaves its property null. The class holds no
 * logic; the serializer or callers set all values.
 */
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Model.Patch.Advisory;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class AdvisoryInformation
    {
        /// <summary>
        /// The property names repeat the JSON keys in their own casing, but only the attribute
        /// string decides the wire name, so changing that string changes the JSON while renaming
        /// the property does not.
        /// </summary>
        [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
        public VulnerabilityInformation details { get; set; }

        [JsonProperty("vendors", NullValueHandling = NullValueHandling.Ignore)]
        public string vendors { get; set; }

        /// <summary>
        /// A JSON array of CVE objects; a missing key leaves the list null rather than empty, so
        /// readers must check for null before iterating.
        /// </summary>
        [JsonProperty("cve", NullValueHandling = NullValueHandling.Ignore)]
        public List<Cve> cve { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public Description description { get; set; }

        [JsonProperty("solution", NullValueHandling = NullValueHandling.Ignore)]
        public Solution solution { get; set; }

        [JsonProperty("credits", NullValueHandling = NullValueHandling.Ignore)]
        public Credits credits { get; set; }

        [JsonProperty("changelog", NullValueHandling = NullValueHandling.Ignore)]
        public Changelog changelog { get; set; }

        [JsonProperty("originalAdvisory", NullValueHandling = NullValueHandling.Ignore)]
        public OriginalAdvisory originalAdvisory { get; set; }

        [JsonProperty("ratingReason", NullValueHandling = NullValueHandling.Ignore)]
        public RatingReason ratingReason { get; set; }

        [JsonProperty("extendedDescription", NullValueHandling = NullValueHandling.Ignore)]
        public ExtendedDescription extendedDescription { get; set; }

        [JsonProperty("extendedSolution", NullValueHandling = NullValueHandling.Ignore)]
        public ExtendedSolution extendedSolution { get; set; }

        [JsonProperty("advisorySolutionStatusText", NullValueHandling = NullValueHandling.Ignore)]
        public string advisorySolutionStatusText { get; set; }

        [JsonProperty("advisoryCriticalityText", NullValueHandling = NullValueHandling.Ignore)]
        public string advisoryCriticalityText { get; set; }

        [JsonProperty("advisoryImpact", NullValueHandling = NullValueHandling.Ignore)]
        public List<AdvisoryImpact> advisoryImpact { get; set; }

        [JsonProperty("advisoryWhere", NullValueHandling = NullValueHandling.Ignore)]
        public AdvisoryWhere advisoryWhere { get; set; }

        /// <summary>
        /// A JSON array of arrays with untyped elements: each inner element is whatever runtime
        /// object Json.NET builds for that JSON value, so callers must test its type before use;
        /// affectedSoftware has the same shape.
        /// </summary>
        [JsonProperty("affectedOs", NullValueHandling = NullValueHandling.Ignore)]
        public List<List<object>> affectedOs { get; set; }

        [JsonProperty("affectedSoftware", NullValueHandling = NullValueHandling.Ignore)]
        public List<List<object>> affectedSoftware { get; set; }

        [JsonProperty("shortDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string shortDescription { get; set; }

        /// <summary>
        /// Kept as a string, not a number, so any comparison or arithmetic needs an explicit parse.
        /// </summary>
        [JsonProperty("threatScore", NullValueHandling = NullValueHandling.Ignore)]
        public string threatScore { get; set; }

        [JsonProperty("languages", NullValueHandling = NullValueHandling.Ignore)]
        public Languages languages { get; set; }

        [JsonProperty("exploit", NullValueHandling = NullValueHandling.Ignore)]
        public string exploit { get; set; }

        [JsonProperty("poc", NullValueHandling = NullValueHandling.Ignore)]
        public string poc { get; set; }

        [JsonProperty("deepLinks", NullValueHandling = NullValueHandling.Ignore)]
        public string deepLinks { get; set; }

        [JsonProperty("otherReferences", NullValueHandling = NullValueHandling.Ignore)]
        public OtherReferences otherReferences { get; set; }
    }
}
