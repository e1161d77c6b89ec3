/*
 * Holds the base product fields that ProductSps inherits, each mapped to a snake_case JSON key;
 * versions stay strings, so any comparison is left to callers.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class Product
    {
        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("vendor_name")]
        public string VendorName { get; set; }

        [JsonProperty("patched_version")]
        public string PatchedVersion { get; set; }

        [JsonProperty("minimum_version")]
        public string MinimumVersion { get; set; }
        
    }
}
