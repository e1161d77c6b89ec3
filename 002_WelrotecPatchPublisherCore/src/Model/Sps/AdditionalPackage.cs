/*
 * An extra package to download, stored as public fields under the JSON keys url, filename, sha1,
 * md5 and local_path.
 */
using Newtonsoft.Json;
using System;

namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    [JsonObject]
    public struct AdditionalPackage
    {
        /// <summary>
        /// This is a Uri, so the JSON value must parse as a URI.
        /// </summary>
        [JsonProperty("url")]
        public Uri PackageUri;

        [JsonProperty("filename")]
        public string PackageFilename;

        [JsonProperty("sha1")]
        public string PackageSha1Hash;

        [JsonProperty("md5")]
        public string PackageMd5Hash;

        [JsonProperty("local_path")]
        public string PackageLocalPath;
    }
}
