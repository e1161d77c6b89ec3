/*
 * JSON record of a file waiting to be signed: its id, its task, the intermediate output path, the
 * final folder and the archive contents it carries. The public constructor starts the content list
 * with one entry built from a cache entry. The private constructor lets Json.NET rebuild the
 * read-only properties when reading the record back.
 */
using Welrotec.PatchPublisher.Core.Model.Signing;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Cache;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Infra.Signing;

namespace Welrotec.PatchPublisher.Controller.Signing
{
    [JsonObject]
    public class UnsignedFileInfo : IPendingSignedFile
    {
        [JsonProperty("id")]
        public string Id { get; }

        [JsonProperty("task_id")]
        public string TaskId { get; }

        [JsonProperty("out")]
        public string IntermediatePath { get; }

        [JsonProperty("contents")]
        public List<ArchiveContentInfo> Content { get; }

        [JsonProperty("in")]
        public string FinalDir { get; }

        /// <summary>
        /// When false, the flag is left out of the written JSON because of
        /// `DefaultValueHandling.Ignore`, and reads back as false.
        /// </summary>
        [JsonProperty("ping", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool NotifiedServer { get; set; }

        public UnsignedFileInfo(string id, string intermFile, string finalDir, IFileCacheEntry file)
            : this(id, file.TaskId, intermFile, finalDir, new List<ArchiveContentInfo>())
        {
            // The task id comes from the cache entry, so a record made this way always starts with
            // exactly one content item from that same file.
            Content.Add(new ArchiveContentInfo(file));
        }

        [JsonConstructor]
        private UnsignedFileInfo(string id, string task_id, string intermediatePath, string finalDir,
            List<ArchiveContentInfo> content)
        {
            Id = id;
            TaskId = task_id;
            IntermediatePath = intermediatePath;
            Content = content;
            FinalDir = finalDir;
        }
    }
}
