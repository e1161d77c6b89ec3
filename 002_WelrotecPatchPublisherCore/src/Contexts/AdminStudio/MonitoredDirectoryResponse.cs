/*
 * Holds the reply to a monitored directory request: a success flag, a message, the directory id
 * and optionally the full directory settings in Data. The XML element names are PascalCase while
 * the JSON keys are lower case or snake case, so the two formats use different field names.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Welrotec.PatchPublisher.Core.Contexts.AdminStudio
{
    [XmlRoot("response")]
    public class MonitoredDirectoryResponse
    {
        /// <summary>
        /// Success is a bool and never null, so the null-ignore setting never drops it and JSON
        /// always carries it.
        /// </summary>
        [XmlElement("Success")]
        [JsonProperty("success", NullValueHandling = NullValueHandling.Ignore)]
        public bool Success { get; set; }

        [XmlElement("Message")]
        [JsonProperty("message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; }

        [XmlElement("MonitoredDirectoryId")]
        [JsonProperty("monitored_directory_id", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryId { get; set; }

        /// <summary>
        /// When Data is nested here, MonitoredDirectoryContext's XmlRoot does not apply and the
        /// element is named Data.
        /// </summary>
        [XmlElement("Data")]
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public MonitoredDirectoryContext Data { get; set; }
    }
}
