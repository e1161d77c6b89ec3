/*
 * Holds one monitored directory's settings as exchanged with AdminStudio, readable and writable as
 * XML under a "data" root or as JSON. Each property uses the same name as its XML element and its
 * JSON key. Every JSON property is left out when its value is null. All values are strings,
 * including yes/no fields such as the authentication flags and IsAutomated, so callers parse them
 * themselves. Both the main path and an optional alternate directory carry their own
 * authentication mode, username and password.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Welrotec.PatchPublisher.Core.Contexts.AdminStudio
{
    [XmlRoot("data")]
    public class MonitoredDirectoryContext
    {
        /// <summary>
        /// The XML element and JSON key match the property name exactly, so renaming the property
        /// does not change the wire format.
        /// </summary>
        [XmlElement("MonitoredDirectoryId")]
        [JsonProperty("MonitoredDirectoryId", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryId { get; set; }

        [XmlElement("MonitoredDirectoryName")]
        [JsonProperty("MonitoredDirectoryName", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryName { get; set; }

        [XmlElement("MonitoredGroupPath")]
        [JsonProperty("MonitoredGroupPath", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredGroupPath { get; set; }

        [XmlElement("MonitoredDirectoryPath")]
        [JsonProperty("MonitoredDirectoryPath", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryPath { get; set; }

        /// <summary>
        /// Held as a string, not a bool, so whatever text the other side sends is kept as is and no
        /// parse happens here.
        /// </summary>
        [XmlElement("MonitoredDirectoryWindowsAuthentication")]
        [JsonProperty("MonitoredDirectoryWindowsAuthentication", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryWindowsAuthentication { get; set; }

        [XmlElement("MonitoredDirectoryUsername")]
        [JsonProperty("MonitoredDirectoryUsername", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryUsername { get; set; }
        
        /// <summary>
        /// Stored as received; nothing in this type encrypts or hides it.
        /// </summary>
        [XmlElement("MonitoredDirectoryPassword")]
        [JsonProperty("MonitoredDirectoryPassword", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryPassword { get; set; }

        [XmlElement("WorkflowId")]
        [JsonProperty("WorkflowId", NullValueHandling = NullValueHandling.Ignore)]
        public string WorkflowId { get; set; }

        /// <summary>
        /// AlternateDirectory and MonitoredDirectoryAlternateDirectory are two separate fields with
        /// separate elements and keys, and both are serialized independently.
        /// </summary>
        [XmlElement("AlternateDirectory")]
        [JsonProperty("AlternateDirectory", NullValueHandling = NullValueHandling.Ignore)]
        public string AlternateDirectory { get; set; }

        [XmlElement("MonitoredDirectoryAlternateDirectory")]
        [JsonProperty("MonitoredDirectoryAlternateDirectory", NullValueHandling = NullValueHandling.Ignore)]
        public string MonitoredDirectoryAlternateDirectory { get; set; }

        [XmlElement("AlternateDirectoryWindowsAuthentication")]
        [JsonProperty("AlternateDirectoryWindowsAuthentication", NullValueHandling = NullValueHandling.Ignore)]
        public string AlternateDirectoryWindowsAuthentication { get; set; }

        [XmlElement("AlternateDirectoryUsername")]
        [JsonProperty("AlternateDirectoryUsername", NullValueHandling = NullValueHandling.Ignore)]
        public string AlternateDirectoryUsername { get; set; }

        [XmlElement("AlternateDirectoryPassword")]
        [JsonProperty("AlternateDirectoryPassword", NullValueHandling = NullValueHandling.Ignore)]
        public string AlternateDirectoryPassword { get; set; }

        /// <summary>
        /// A string like the other flags, so callers compare text rather than test a boolean.
        /// </summary>
        [XmlElement("IsAutomated")]
        [JsonProperty("IsAutomated", NullValueHandling = NullValueHandling.Ignore)]
        public string IsAutomated { get; set; }
        /// <summary>
        /// JsonIgnore keeps IsEnabled out of JSON only; it has no XmlIgnore, so XmlSerializer still
        /// writes it as an IsEnabled element.
        /// </summary>
        [JsonIgnore]
        public bool IsEnabled { get; set; }
    }
}
