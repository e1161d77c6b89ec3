/*
 * Keeps a persistent index of cached files, local or downloaded, in a dictionary keyed by cache
 * key, written back as a JSON list through PersistConfig after every change. The constructor loads
 * that list and drops entries whose files are gone. AllocateFile, AllocateFileAsync and
 * GetFileAsync first ask CheckCache, whose conflict setting chooses between throwing, reusing or
 * replacing. They then build the entry through FileCacheEntry and record it with AddCacheEntry.
 * The root is static and shared with FileCacheEntry, so the last constructed instance sets it for
 * all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using System.Threading;

namespace Welrotec.PatchPublisher.Daemon.Cache
{
    internal class DaemonFileCache : PersistConfig, IFileCache
    {
        /// <summary>
        /// Prefix test in GetFileAsync; "https" also starts with it.
        /// </summary>
        private const string Http = "http";

        // The entries are made under FileCacheEntry.CacheRoot; this cache keeps it at its own root.
        public static string CacheRoot { get => FileCacheEntry.CacheRoot; set => FileCacheEntry.CacheRoot = value; }
        /// <summary>
        /// The initializer assigns CacheRoot as a side effect, so the default root is
        /// DaemonConstants.SvmCacheDir before any instance exists.
        /// </summary>
        protected static string CacheJson = Path.Combine(CacheRoot = DaemonConstants.SvmCacheDir, "cache.json");

        private IServiceProvider Services;
        private HttpClient Client;

        private readonly IPatchPublisherSettings _settings;
        /// <summary>
        /// Holds the last HTTP response obtained by GetFileAsync.
        /// </summary>
        public HttpResponseMessage response;
        public DaemonFileCache(IServiceProvider services) : this(services, null)
        {
        }

        /// <summary>
        /// In-memory view of cache.json keyed by CacheKey; every change goes through SaveCache,
        /// which rewrites the whole list.
        /// </summary>
        private Dictionary<string, FileCacheEntry> CachedEntries = new Dictionary<string, FileCacheEntry>();

        /// <summary>
        /// Order matters: the base class gets the cache.json path first, the static CacheRoot and
        /// CacheJson are then overwritten for every instance, and LoadCache runs last because it
        /// reads through the base class. A null root keeps the current one.
        /// </summary>
        protected DaemonFileCache(IServiceProvider services, string alternateRoot)
            : base(Path.Combine(alternateRoot ?? CacheRoot, "cache.json"), "[]")
        {
            CacheRoot = alternateRoot ?? CacheRoot;
            CacheJson = ConfigFile;

            Services = services;
            _settings = Services.GetService<IPatchPublisherSettings>();

            // If the settings yield no handler, a default HttpClient is used; the user agent
            // header is added either way.
            var handler = Services.GetServiceAs<HttpMessageHandler>().GetHttpMessageHandler(_settings);
            Client = handler != null ? new HttpClient(handler) : new HttpClient();
            Client.DefaultRequestHeaders.Add("User-Agent", DaemonConstants.UserAgent);

            LoadCache();
        }

        /// <summary>
        /// Deletes each file, then tries to delete its folder; a folder still holding other files
        /// throws IOException, which is swallowed, so only emptied folders disappear. Ends by
        /// saving an empty list.
        /// </summary>
        internal void RemoveAll()
        {
            foreach (var file in AllCachedFiles)
            {
                if (File.Exists(file.LocalPath))
                {
                    File.Delete(file.LocalPath);
                }

                var categoryDir = Path.GetDirectoryName(file.LocalPath);
                UtilityFunctions.Catching<IOException>(() => Directory.Delete(categoryDir));
            }

            CachedEntries.Clear();
            SaveCache();
        }

        /// <summary>
        /// Entries whose file no longer exists are skipped and counted for the log, and they vanish
        /// from cache.json at the next save. Two stored entries with the same CacheKey make
        /// Dictionary.Add throw and abort construction.
        /// </summary>
        private void LoadCache()
        {
            var missing = 0;
            foreach (var file in LoadConfig<List<FileCacheEntry>>())
            {
                if (!File.Exists(file.LocalPath))
                {
                    missing++;
                    continue;
                }

                CachedEntries.Add(file.CacheKey, file);
            }

            DaemonLogger.Log.LoadedFileCache(CachedEntries.Count, missing);
        }

        private void SaveCache()
        {
            SaveConfig(AllCachedFiles);
        }

        private IEnumerable<FileCacheEntry> AllCachedFiles => CachedEntries.Values;

        #region Local files

        /// <summary>
        /// On a Reuse hit the existing entry is returned and populate never runs; otherwise
        /// FileCacheEntry.AllocateFile builds the entry with populate, and only then is it recorded
        /// and saved.
        /// </summary>
        public IFileCacheEntry AllocateFile(FileCacheOptions options, Action<IFileCacheEntry> populate)
        {
            if (options.FileName == null)
                throw new ArgumentException("FileName must not be null");

            var cached = CheckCache(options);
            if (cached != null) return cached;

            var file = FileCacheEntry.AllocateFile(options, populate);

            AddCacheEntry(file);

            return file;
        }

        /// <summary>
        /// Same flow as AllocateFile; the dictionary is touched only after populateAsync has
        /// finished.
        /// </summary>
        public async Task<IFileCacheEntry> AllocateFileAsync(FileCacheOptions options, Func<IFileCacheEntry, Task> populateAsync)
        {
            if (options.FileName == null)
                throw new ArgumentException("FileName must not be null");

            var cached = CheckCache(options);
            if (cached != null) return cached;

            var file = await FileCacheEntry.AllocateFileAsync(options, populateAsync);

            AddCacheEntry(file);

            return file;
        }

        private FileCacheEntry CheckCache(FileCacheOptions options)
        {
            // The key is Category, then '*' and SubFolder when given, then '*' and the Uri or,
            // without one, FileName: category C, sub folder x and file a.msi give "C*x*a.msi";
            // without a sub folder, "C*a.msi".
            var key = string.Format("{0}{1}*{2}", options.Category, options.SubFolder?.Insert(0, @"*"), options.Uri?.ToString() ?? options.FileName);
            FileCacheEntry cached;
            // Only a hit consults Conflict: Exception throws, Reuse returns the hit, and Replace
            // deletes it and falls through to null so the caller creates a fresh entry. Any other
            // value also returns null, and the new entry later overwrites the slot.
            if (CachedEntries.TryGetValue(key, out cached))
            {
                if (options.Conflict == CacheConflict.Exception)
                    throw new FileCacheException("File '" + options.FileName + "' already cached.");

                if (options.Conflict == CacheConflict.Reuse)
                    return cached;

                if (options.Conflict == CacheConflict.Replace)
                    Remove(cached);
            }

            return null;
        }
        #endregion

        #region Downloaded files

        /// <summary>
        /// A Uri starting with "http" is fetched over HTTP with retries; any other Uri goes once
        /// through DownloadAsyncLocalFile. With MaxAttempts at zero or below the loop never runs
        /// and null is returned.
        /// </summary>
        public async Task<IFileCacheEntry> GetFileAsync(FileCacheOptions options)
        {
            if (options.Uri == null)
                throw new ArgumentException("options.Uri must not be null");

            var cancel = Services.GetService<CancellationToken>();

            var entry = CheckCache(options);
            if (entry == null)
            {
                var attemptDelay = options.InitialRetryDelay;

                for (int i = 1; i <= options.MaxAttempts; i++)
                {
                    if (options.Uri.ToString().StartsWith(Http))
                    {
                        // Only headers are awaited here; the body is read by
                        // FileCacheEntry.DownloadAsync.
                        response = await Client.GetAsync(options.Uri, HttpCompletionOption.ResponseHeadersRead, cancel);
                        
                        // A failed status is retried until the final attempt, whose response goes
                        // to DownloadAsync whatever its status. With InitialRetryDelay 5 s and
                        // three attempts: attempt 1 fails, 5 is logged and 10 s waited; attempt 2
                        // fails, 10 is logged and 20 s waited; attempt 3 is downloaded.
                        if (!response.IsSuccessStatusCode && i < options.MaxAttempts)
                        {
                            DaemonLogger.Log.FileDownloadRetry((int)attemptDelay.TotalSeconds, options.Uri.ToString());

                            attemptDelay = attemptDelay.Add(attemptDelay);
                            await Task.Delay(attemptDelay);
                            continue;
                        }

                        entry = await FileCacheEntry.DownloadAsync(response, options, cancel);

                        // A null entry ends the loop without caching or retrying.
                        if (entry == null)
                            break;

                        AddCacheEntry(entry);
                        break;
                    }

                    entry = await FileCacheEntry.DownloadAsyncLocalFile(options, cancel);

                    if (entry == null)
                        break;

                    AddCacheEntry(entry);
                    break;
                }
            }
            return entry;
        }

        /// <summary>
        /// The indexer, not Add, lets a replacement with the same key overwrite the old entry. The
        /// log message depends on whether the entry has a SourceUri and whether it is signed.
        /// </summary>
        private void AddCacheEntry(FileCacheEntry entry)
        {
            CachedEntries[entry.CacheKey] = entry;
            if (entry.SourceUri != null)
            {
                if (entry.IsSigned)
                {
                    DaemonLogger.Log.FileDownloadCached(entry.OriginalName, entry.LocalPath, "signed", entry.Sha1Hash);
                }
                else
                {
                    DaemonLogger.Log.UnsignedFileDownloadCached(entry.OriginalName, entry.LocalPath, entry.Sha1Hash);
                }
            }
            else
            {
                if (entry.IsSigned)
                {
                    DaemonLogger.Log.FileCreateCached(entry.OriginalName, entry.LocalPath, "signed", entry.Sha1Hash);
                }
                else
                {
                    DaemonLogger.Log.UnsignedFileCreateCached(entry.OriginalName, entry.LocalPath, entry.Sha1Hash);
                }
            }
            SaveCache();
        }

        #endregion

        #region Removal

        /// <summary>
        /// WasDeleted makes repeated calls no-ops, so an entry is never processed twice. An entry
        /// of another IFileCacheEntry type fails the cast.
        /// </summary>
        public void Remove(IFileCacheEntry entry)
        {
            var daemonEntry = (FileCacheEntry)entry;

            if (daemonEntry.WasDeleted) return;
            daemonEntry.WasDeleted = true;

            if (entry == null) return;
            if (string.IsNullOrWhiteSpace(entry.LocalPath)) return;

            File.Delete(entry.LocalPath);

            // Attempt to delete category directory if it's empty
            var parent = Path.GetDirectoryName(entry.LocalPath);

            // The folder is removed only when nothing else is left in it; an IOException from that
            // attempt is ignored.
            if (!Directory.EnumerateFileSystemEntries(parent).Any())
            {
                UtilityFunctions.Catching<IOException>(() => Directory.Delete(parent));
            }

            // The dictionary and cache.json change only after File.Delete succeeds, so a throwing
            // delete leaves the entry listed.
            CachedEntries.Remove(daemonEntry.CacheKey);
            SaveCache();
        }

        public void RemoveEntriesCreatedBefore(DateTimeOffset threshold)
        {
            // ToList takes a snapshot because Remove deletes from CachedEntries, and enumerating
            // the live Values while removing would throw InvalidOperationException.
            var removeList = CachedEntries.Values.Where(e => e.CreateTime < threshold).ToList();
            if (removeList.Count > 0)
            {
                foreach (var entry in removeList)
                    Remove(entry);
                SaveCache();
            }
        }

        public void RemoveEntriesByCategory(Guid category)
        {
            // Matches entries of that category, and also entries whose original name is the Guid's
            // default text form followed by ".sdp".
            var removeList = CachedEntries.Values.Where(e => 
                e.Category == category || 
                e.OriginalName == $"{category}.sdp"
                ).ToList();
            if (removeList.Count > 0)
            {
                foreach (var entry in removeList)
                    Remove(entry);
                SaveCache();
            }
        }
        #endregion

        public IFileCacheEntry CopyLocalFile(string localPath, FileCacheOptions options)
        {
            // Overwrites any file at the allocated path; when the cache reuses an existing entry,
            // no copy is made.
            return AllocateFile(options, e => File.Copy(localPath, e.LocalPath, true));
        }
    }
}
