/*
 * Describes a file held in a local cache. Each entry records where it came from, where it now
 * lives, its SHA-1, SHA-256 and MD5 hashes, whether it is signed, and when it was created.
 */
using System;

namespace Welrotec.PatchPublisher.Core.Cache
{
    public interface IFileCacheEntry
    {
        Uri SourceUri { get; }
        Guid? Category { get; }
        string TaskId { get; }

        string LocalPath { get; }

        bool IsSigned { get; }

        string Sha1Hash { get; }
        string Sha256Hash { get; }
        string Md5Hash { get; }

        string OriginalName { get; }

        DateTimeOffset CreateTime { get; }

        string SubFolder { get; }
    }
}
