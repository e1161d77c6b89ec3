/*
 * Daemon-side cache contract: fetching, allocating, local copying and removal of IFileCacheEntry
 * items. Entries can be removed one at a time, by creation time or by category. The allocate
 * methods take a callback that fills the file.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Daemon.Cache
{
    public interface IFileCache
    {
        Task<IFileCacheEntry> GetFileAsync(FileCacheOptions options);
        IFileCacheEntry AllocateFile(FileCacheOptions options, Action<IFileCacheEntry> populate);
        Task<IFileCacheEntry> AllocateFileAsync(FileCacheOptions options, Func<IFileCacheEntry, Task> populate);
        void Remove(IFileCacheEntry entry);
        void RemoveEntriesCreatedBefore(DateTimeOffset threshold);
        void RemoveEntriesByCategory(Guid category);
        IFileCacheEntry CopyLocalFile(String localPath, FileCacheOptions options);
    }
}
