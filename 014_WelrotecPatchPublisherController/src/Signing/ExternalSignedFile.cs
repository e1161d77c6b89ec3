/*
 * Holds a file path together with an Id and TaskId as an immutable ISignedFile; the public
 * constructor copies both ids from a pending entry and chains to the private one, which assigns
 * all three.
 */
using System;
using System.IO;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Infra.Signing;

using Microsoft.Deployment.Compression.Cab;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Controller.Signing
{
    /// <summary>
    /// Identifies a signed CAB by its path and the pending entry's Id and TaskId.
    /// </summary>
    public class ExternalSignedFile : ISignedFile
    {
        public string Path { get; }

        public string Id { get; }

        public string TaskId { get; }

        /// <summary>
        /// A null info throws before chaining because info.Id is read first; path is stored
        /// unchecked.
        /// </summary>
        public ExternalSignedFile(IPendingSignedFile info, string path) : this(path, info.Id, info.TaskId) { }
        private ExternalSignedFile(string path, string id, string task_id)
        {
            Path = path;
            Id = id;
            TaskId = task_id;
        }
    }
}
