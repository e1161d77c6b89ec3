/*
 * JSON body describing one custom scan rule's file: its path and size, version fields and file
 * metadata strings. Null fields are left out, and each key is the property name in lower case.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Contexts.Svm.Patch
{
    public class CustomRulesRequestContext
    {
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty("path", NullValueHandling = NullValueHandling.Ignore)]
        public string Path { get; set; }

        /// <summary>
        /// A string, so no numeric size check happens here.
        /// </summary>
        [JsonProperty("filesize", NullValueHandling = NullValueHandling.Ignore)]
        public string Filesize { get; set; }

        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string Version { get; set; }

        [JsonProperty("companyname", NullValueHandling = NullValueHandling.Ignore)]
        public string Companyname { get; set; }

        [JsonProperty("filedescription", NullValueHandling = NullValueHandling.Ignore)]
        public string Filedescription { get; set; }

        [JsonProperty("fileversion", NullValueHandling = NullValueHandling.Ignore)]
        public string Fileversion { get; set; }

        [JsonProperty("internalname", NullValueHandling = NullValueHandling.Ignore)]
        public string Internalname { get; set; }

        [JsonProperty("legalcopyright", NullValueHandling = NullValueHandling.Ignore)]
        public string Legalcopyright { get; set; }

        [JsonProperty("filename", NullValueHandling = NullValueHandling.Ignore)]
        public string Filename { get; set; }

        [JsonProperty("productname", NullValueHandling = NullValueHandling.Ignore)]
        public string Productname { get; set; }

        [JsonProperty("productversion", NullValueHandling = NullValueHandling.Ignore)]
        public string Productversion { get; set; }

        /// <summary>
        /// Left out of the JSON when null.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
    }
}
