/*
 * Maps a package response: a success flag, package info, the available languages and a nested Sha1
 * object with its own success flag, error code and untyped results, which Newtonsoft fills with
 * JToken values. PackageGuid and DefaultJsScriptTemplate are JsonIgnore and must be set in code.
 */
using System;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class SpsPackageInfo
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("package_info")]
        public SpsPatchInfo PatchInfo { get; set; }

        [JsonProperty("available_package_languages")]
        public List<PatchLanguage> Languages { get; set; }

        [JsonProperty("sha1")]
        public Sha1 sha1 { get; set; }
        
        [JsonIgnore]
        public Guid PackageGuid { get; set; }

        [JsonIgnore]
        public string DefaultJsScriptTemplate { get; set; }
    }

    public class Sha1 {
        public bool success { get; set; }

        public int error_code { get; set; }

        public List<object> results { get; set; }
    }
}
