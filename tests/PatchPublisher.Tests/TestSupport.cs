using System;
using System.Collections.Generic;
using System.IO;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;

namespace PatchPublisher.Tests
{
    /// <summary>Records the progress messages that a job reports.</summary>
    internal sealed class Progress : IProgress<ProgressData>
    {
        private readonly List<string> messages;
        public Progress(List<string> messages) => this.messages = messages;
        public void Report(ProgressData value) { lock (messages) messages.Add(value.Message); }
    }

    /// <summary>A package file as the daemon's file cache hands it over.</summary>
    internal sealed class PackageFile : IFileCacheEntry
    {
        public PackageFile(string path) => LocalPath = path;
        public string LocalPath { get; }
        public string OriginalName => Path.GetFileName(LocalPath);
        public Uri SourceUri => new Uri(LocalPath);
        public Guid? Category => null;
        public string TaskId => null;
        public bool IsSigned => false;
        public string Sha1Hash => null;
        public string Sha256Hash => null;
        public string Md5Hash => null;
        public DateTimeOffset CreateTime => DateTimeOffset.Now;
        public string SubFolder => null;
    }
}
