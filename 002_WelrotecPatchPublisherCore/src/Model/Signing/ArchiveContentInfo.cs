/*
 * Immutable record of one archived file: its original name, SHA-1 and SHA-256 hashes and optional
 * source URI. It is copied from a file cache entry and written to and read from JSON.
 */
using System;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    [JsonObject]
    public struct ArchiveContentInfo
    {
        [JsonProperty("name")]
        public string Name { get; }
        [JsonProperty("sha1")]
        public string Sha1Hash { get; }
        [JsonProperty("sha2")]
        public string Sha256Hash { get; }
        /// <summary>
        /// Null is the default for Uri, so an entry without a source URI omits "uri" from the JSON.
        /// </summary>
        [JsonProperty("uri", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Uri SourceUri { get; }

        public ArchiveContentInfo(IFileCacheEntry entry)
            : this(entry.OriginalName, entry.Sha1Hash, entry.Sha256Hash, entry.SourceUri)
        {
        }

        /// <summary>
        /// The properties are get-only, so Json.NET rebuilds the struct through this constructor,
        /// matching parameters to properties by name.
        /// </summary>
        [JsonConstructor]
        private ArchiveContentInfo(string name, string sha1Hash, string sha256Hash, Uri sourceUri)
        {
            Name = name;
            Sha1Hash = sha1Hash;
            Sha256Hash = sha256Hash;
            SourceUri = sourceUri;
        }
    }
}
