/*
 * Signing and caching steps for published files. BuildCab turns a cache entry into a pending
 * signed file, the GetNewSignedFile methods return finished ones, and ServerNotified and
 * RemoveTemporaryFiles act on them afterwards.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Infra.Signing;

using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Infra
{
    public interface IFileSigner
    {
        IEnumerable<ISignedFile> GetNewSignedFiles();
        ISignedFile GetNewSignedFile(Guid category);
        void ServerNotified(ISignedFile signed);
        void RemoveTemporaryFiles(string identifier);
        /// <summary>
        /// Category here is a string, while the other members take a Guid.
        /// </summary>
        IFileCacheEntry CacheSignedFile(string localPath, string category, Guid? packageid, string filename);
        IPendingSignedFile BuildCab(IFileCacheEntry file, Guid category);
    }
}
