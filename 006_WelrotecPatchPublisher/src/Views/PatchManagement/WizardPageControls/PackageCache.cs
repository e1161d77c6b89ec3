using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Infra.Cache;

namespace Welrotec.PatchPublisher.Views.PatchManagement.WizardPageControls
{
    /// <summary>
    /// How the wizard puts a file in the package cache: 004's FileCacheOptions without a task
    /// (the desktop program builds packages outside the service's tasks).
    /// </summary>
    public class PackageCacheOptions
    {
        public PackageCacheOptions(Guid? category, string filename, CacheConflict conflict = CacheConflict.Allow, int maxAttempts = 3, double initialRetryDelaySeconds = 0.5, string subfolder = null)
        {
            Options = new FileCacheOptions(null, category, filename, conflict, maxAttempts, initialRetryDelaySeconds, subfolder);
        }

        public PackageCacheOptions(Uri uri, Guid? category, string filename = null, CacheConflict conflict = CacheConflict.Rename, int maxAttempts = 3, double initialRetryDelaySeconds = 0.5, string subfolder = null)
        {
            Options = new FileCacheOptions(uri, null, category, filename, conflict, maxAttempts, initialRetryDelaySeconds, subfolder);
        }

        internal FileCacheOptions Options { get; }

        public string FileName => Options.FileName;

        public Guid? Category => Options.Category;

        public Uri Uri => Options.Uri;

        public CacheConflict Conflict => Options.Conflict;

        public int MaxAttempts => Options.MaxAttempts;

        public TimeSpan InitialRetryDelay => Options.InitialRetryDelay;

        public string SubFolder => Options.SubFolder;
    }

    /// <summary>A file in the package cache (below the package's GUID), as 004's FileCacheEntry keeps it.</summary>
    public class PackageCacheEntry
    {
        public PackageCacheEntry(Guid? category, string originalName, Uri sourceUri = null, string subfolder = null)
            : this(new FileCacheEntry(null, category, originalName, sourceUri, subfolder))
        {
        }

        private PackageCacheEntry(IFileCacheEntry entry)
        {
            Entry = entry;
        }

        internal IFileCacheEntry Entry { get; }

        public string LocalPath => Entry.LocalPath;

        public string OriginalName => Entry.OriginalName;

        public Uri SourceUri => Entry.SourceUri;

        /// <summary>Saves the body of the answer to the cache.</summary>
        public static async Task<PackageCacheEntry> DownloadAsync(HttpResponseMessage response, PackageCacheOptions options)
            => new PackageCacheEntry(await FileCacheEntry.DownloadAsync(response, options.Options, CancellationToken.None));

        /// <summary>Copies a file that the options' address names on this computer or a share to the cache.</summary>
        public static async Task<PackageCacheEntry> DownloadAsyncLocalFile(PackageCacheOptions options)
            => new PackageCacheEntry(await FileCacheEntry.DownloadAsyncLocalFile(options.Options, CancellationToken.None));
    }
}
