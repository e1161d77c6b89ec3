/*
 * Holds JSON models for package information and for a result shaped as success, error_code and
 * results. VpmPackageInfo adds two JsonIgnore members that code fills in after deserializing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch.Vpm
{
    public class VpmPackageInfo
    {
        [JsonProperty("package_info", NullValueHandling = NullValueHandling.Ignore)]
        public VpmPatchInfo PatchInfo { get; set; }

        /// <summary>
        /// Language entries are typed as object, so Newtonsoft.Json gives untyped values here, and
        /// callers must inspect each element's runtime type.
        /// </summary>
        [JsonProperty("available_package_languages", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> AvailablePackageLanguages { get; set; }

        [JsonProperty("connection_detail", NullValueHandling = NullValueHandling.Ignore)]
        public List<DaemonConnectionDetail> ConnectionDetail { get; set; }

        [JsonProperty("success", NullValueHandling = NullValueHandling.Ignore)]
        public bool Success { get; set; }

        /// <summary>
        /// PackageGuid and DefaultJsScriptTemplate are never read from or written to JSON. They
        /// hold only what code assigns.
        /// </summary>
        [JsonIgnore]
        public Guid PackageGuid { get; set; }

        [JsonIgnore]
        public string DefaultJsScriptTemplate { get; set; }
    }

    /// <summary>
    /// Has no JsonProperty attributes, so Newtonsoft.Json matches the property names to JSON keys,
    /// ignoring case when reading.
    /// </summary>
    public class Sha1
    {
        public bool success { get; set; }
        public int error_code { get; set; }
        public List<object> results { get; set; }
    }
}
