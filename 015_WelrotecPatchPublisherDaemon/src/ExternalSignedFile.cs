using System;
using System.IO;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Infra;

using Microsoft.Deployment.Compression.Cab;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Daemon
{
    /// <summary>
    /// Identifies a signed CAB by its path and the pending entry's Id and TaskId.
    /// </summary>
    public class ExternalSignedFile : ISignedFile
    {
        public string Path { get; }

        public string Id { get; }

        public string TaskId { get; }

        public ExternalSignedFile(IPendingSignedFile info, string path) : this(path, info.Id, info.TaskId) { }
        private ExternalSignedFile(string path, string id, string task_id)
        {
            Path = path;
            Id = id;
            TaskId = task_id;
        }
    }

    /// <summary>
    /// The JSON names "name", "sha1", "sha2" and "uri" are the persisted format in signer.json;
    /// renaming them breaks loading saved entries.
    /// </summary>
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
        /// A null source URI is left out of the JSON.
        /// </summary>
        [JsonProperty("uri", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Uri SourceUri { get; }

        public ArchiveContentInfo(IFileCacheEntry entry)
            : this(entry.OriginalName, entry.Sha1Hash, entry.Sha256Hash, entry.SourceUri)
        {
        }

        /// <summary>
        /// The properties are get-only, so Json.NET needs this constructor to fill them when
        /// loading.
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
