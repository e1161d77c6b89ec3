/*
 * Describes one template as JSON: its ids, product and vendor names, version limits, architecture,
 * parameters, flags and timestamps, all as strings. The raw template XML arrives HTML-escaped in
 * xmlText. The Document property turns it into an XmlDocument on demand and is itself excluded
 * from JSON.
 */
using Newtonsoft.Json;
using System;
using System.Xml;
// ReSharper disable RedundantUsingDirective
using System.Xml.Serialization;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Template
{
    public class SpsTemplateInfo
    {
        [JsonProperty("template_id")]
        public string TemplateId { get; set; }

        [JsonProperty("account_id")]
        public string AccountId { get; set; }

        [JsonProperty("template_name")]
        public string TemplateName { get; set; }

        [JsonProperty("sps_packages_id")]
        public string SpsPackagesId { get; set; }

        [JsonProperty("xmlText")]
        public string XmlText { get; set; }

        [JsonProperty("package_type")]
        public string PackageType { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("vendor_name")]
        public string VendorName { get; set; }

        [JsonProperty("secure_version")]
        public string SecureVersion { get; set; }

        [JsonProperty("min_version")]
        public string MinVersion { get; set; }

        [JsonProperty("patched_version")]
        public string PatchedVersion { get; set; }

        [JsonProperty("architecture")]
        public string Architecture { get; set; }

        [JsonProperty("version_rule_id")]
        public string VersionRuleId { get; set; }

        [JsonProperty("sps_params")]
        public string SpsParams { get; set; }

        [JsonProperty("created_on")]
        public string CreatedOn { get; set; }

        [JsonProperty("updated_on")]
        public string UpdatedOn { get; set; }

        /// <summary>
        /// The is_active, is_autodeploy and disregard_arc flags are kept as strings, not bools, so
        /// any check on them compares text.
        /// </summary>
        [JsonProperty("is_active")]
        public string IsActive { get; set; }

        [JsonProperty("is_autodeploy")]
        public string IsAutodeploy { get; set; }

        [JsonProperty("disregard_arc")]
        public string DisregardArc { get; set; }

        [JsonProperty("auto_updated_on")]
        public string AutoUpdatedOn { get; set; }

        [JsonProperty("auto_update_message")]
        public string AutoUpdateMessage { get; set; }

        /// <summary>
        /// Parses XmlText on each read. For example, "&amp;lt;pkg
        /// name=&amp;quot;a&amp;quot;/&amp;gt;" becomes &lt;pkg name="a"/&gt; before parsing.
        /// JsonIgnore keeps the parsed document out of serialization, so only XmlText round-trips.
        /// </summary>
        [JsonIgnore]
        public XmlDocument Document
        {
            get
            {
                // A null or empty XmlText gives null rather than an empty document, so callers
                // must check the result.
                if (string.IsNullOrEmpty(XmlText))
                {
                    return null;
                }

                // A new XmlDocument is built on every get, so edits to a returned document are not
                // kept. If the unescaped text is not well-formed XML, LoadXml throws XmlException,
                // and the getter passes it on.
                var xmlDocument = new XmlDocument();
                // Replacements run in order. "&amp;" is decoded last, so "&amp;lt;" turns into
                // "&lt;" and stays escaped text. The first pass has already turned "<br />" into a
                // newline, so the last Replace finds nothing.
                xmlDocument.LoadXml(XmlText.Replace("<br />", Environment.NewLine)
                    .Replace("&quot;", "\"")
                    .Replace("&lt;", "<")
                    .Replace("&gt;", ">")
                    .Replace("&amp;", "&")
                    .Replace("<br />", ""));

                return xmlDocument;
            }
        }
    }
}
