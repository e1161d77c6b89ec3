/*
 * Holds a package request as XML under a "data" root or as JSON. XML uses PascalCase element
 * names, some different from the property, such as ProductName for product. JSON uses snake_case
 * or lower-case keys and leaves out null values. Every field is a string, including priority,
 * status and subscribe.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    [XmlRoot("data")]
    public class ByopPackageRequestContext
    {
        /// <summary>
        /// The property, the XML element and the JSON key all differ in form, so each name must be
        /// changed separately.
        /// </summary>
        [XmlElement("PackageRequestId")]
        [JsonProperty("package_request_id", NullValueHandling = NullValueHandling.Ignore)]
        public string packageRequestId { get; set; }

        /// <summary>
        /// XML names this ProductName while JSON uses "product"; the same pattern applies to vendor
        /// and version.
        /// </summary>
        [XmlElement("ProductName")]
        [JsonProperty("product", NullValueHandling = NullValueHandling.Ignore)]
        public string product { get; set; }

        [XmlElement("ProductVendor")]
        [JsonProperty("vendor", NullValueHandling = NullValueHandling.Ignore)]
        public string vendor { get; set; }

        [XmlElement("ProductVersion")]
        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string version { get; set; }

        /// <summary>
        /// A string, so no numeric ordering or range is enforced here.
        /// </summary>
        [XmlElement("Priority")]
        [JsonProperty("priority", NullValueHandling = NullValueHandling.Ignore)]
        public string priority { get; set; }

        [XmlElement("Source")]
        [JsonProperty("source", NullValueHandling = NullValueHandling.Ignore)]
        public string source { get; set; }

        [XmlElement("Status")]
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        [XmlElement("WorkflowId")]
        [JsonProperty("workflow_id", NullValueHandling = NullValueHandling.Ignore)]
        public string workflowId { get; set; }

        /// <summary>
        /// Text, not a bool; whatever value the caller sets is sent unchanged.
        /// </summary>
        [XmlElement("Subscribe")]
        [JsonProperty("subscribe", NullValueHandling = NullValueHandling.Ignore)]
        public string subscribe { get; set; }

        [XmlElement("CatalogPackageId")]
        [JsonProperty("catalog_package_id", NullValueHandling = NullValueHandling.Ignore)]
        public string catalogPackageId { get; set; }

        [XmlElement("PackageFeedId")]
        [JsonProperty("package_feed_id", NullValueHandling = NullValueHandling.Ignore)]
        public string packageFeedId { get; set; }
    }
}
