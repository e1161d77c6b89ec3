using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Security.Cryptography;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using System.Threading;
using System.Net.Http;
using Welrotec.PatchPublisher.Core.Utilities;

namespace Welrotec.PatchPublisher.Daemon.Cache
{
    [JsonObject]
    internal class DaemonFileCacheEntry : IFileCacheEntry
    {
        public Guid? Category { get; set; }

        public string TaskId { get; set; }

        public bool IsSigned { get; set; }

        public string LocalPath { get; set; }

        public string OriginalName { get; set; }

        public string Sha1Hash { get; set; }
        public string Sha256Hash { get; set; }
        public string Md5Hash { get; set; }
        
        public DateTimeOffset CreateTime { get; set; }
        

        public Uri SourceUri { get; set; }

        public string SubFolder { get; set; }

        [JsonIgnore]
        public string CacheKey => $"{Category}{SubFolder?.Insert(0, "*")}*{(SourceUri != null ? SourceUri.ToString() : OriginalName)}";

        [JsonIgnore]
        public bool WasDeleted { get; set; } = false;

        // Only used by JSON deserialization
        [JsonConstructor]
        private DaemonFileCacheEntry() { }

        // Create a client path
        private DaemonFileCacheEntry(string taskId, Guid? category, string originalName, Uri sourceUri = null, String subfolder = null)
        {
            Category = category;
            TaskId = taskId;
            OriginalName = originalName;
            SourceUri = sourceUri;

            // The path is built as root, then category, then subfolder, then file name. A file
            // name or subfolder holding ".." or a rooted path can move it, so it is checked below
            // before any folder is created.
            LocalPath = DaemonFileCache.CacheRoot;

            if (category.HasValue)
                LocalPath = Path.Combine(LocalPath, category.Value.ToString());

            if (!String.IsNullOrEmpty(subfolder))
                LocalPath = Path.Combine(LocalPath, subfolder);

            LocalPath = Path.Combine(LocalPath, originalName);

            // Throws before any directory is created, so a rejected name leaves nothing on disk.
            if (!IsWithinCacheRoot(LocalPath))
                throw new FileCacheException($"File name {originalName} resolves outside the cache folder.");

            CreateTime = DateTimeOffset.UtcNow;

            // When category is null, ToString gives an empty string and this creates the cache
            // root itself.
            Directory.CreateDirectory(Path.Combine(DaemonFileCache.CacheRoot, category.ToString()));
            if (!String.IsNullOrEmpty(subfolder))
                Directory.CreateDirectory(Path.Combine(DaemonFileCache.CacheRoot, category.ToString(), subfolder));

            SubFolder = subfolder;
        }

        private static bool IsWithinCacheRoot(string path)
        {
            // An empty cache root counts as the current directory. Adding one trailing separator
            // stops a sibling such as "cache2" from passing as a prefix of "cache".
            var root = Path.GetFullPath(String.IsNullOrEmpty(DaemonFileCache.CacheRoot) ? "." : DaemonFileCache.CacheRoot);
            root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Compared without regard to case, to match Windows paths.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        

        /// <summary>
        /// Saves a response that has already been received into the cache. A non-success status is
        /// logged and thrown before any file is made.
        /// </summary>
        public static async Task<DaemonFileCacheEntry> DownloadAsync(HttpResponseMessage response, FileCacheOptions options, CancellationToken cancel)
        {
            if (options.Uri == null)
                throw new ArgumentException("options.Uri must not be null");

            if (!response.IsSuccessStatusCode)
            {
                DaemonLogger.Log.FileDownloadError((int) response.StatusCode, options.Uri.ToString());
                throw new FileCacheException($"Error {(int) response.StatusCode} downloading {options.Uri}");
            }

            // Name order: the name given by the caller, then the Content-Disposition header, then
            // the last URI segment.
            string name = options.FileName ?? response.Content.Headers.ContentDisposition?.FileName ?? options.Uri.Segments.Last();
            // A missing Content-Length counts as 0, so it is never refused as too large. The limit
            // only applies when the server sends the length.
            var length = response.Content.Headers.ContentLength ?? 0;
            if (length > Int32.MaxValue)
            {
                DaemonLogger.Log.FileDownloadTooLarge(options.Uri.ToString(), length);
                throw new FileCacheException($"Url {options.Uri} too large to cache ({length} bytes).");
            }

            DaemonLogger.Log.FileDownloadBegins(name, length, options.Uri.ToString());

            var entry = new DaemonFileCacheEntry(options.TaskId, options.Category, name, options.Uri, options.SubFolder);

            var src = await response.Content.ReadAsStreamAsync();
            using (var dest = File.Open(entry.LocalPath, FileMode.Create))
            {
                // Buffer size for the copy: 3 MiB.
                const int sizeInMb = 3 * 1024 * 1024;

                await src.CopyToAsync(dest, sizeInMb, cancel);
            }

            DaemonLogger.Log.FileDownloadComplete(name, options.Uri.ToString());

            // Hashing and the signature check read the whole file, so they run off the calling
            // thread.
            await Task.Run(entry.InitCacheEntry);

            return entry;
        }

        /// <summary>
        /// Copies a file named by a local or UNC URI into the cache. The file name is always the
        /// last URI segment; options.FileName is not used here.
        /// </summary>
        public static async Task<DaemonFileCacheEntry> DownloadAsyncLocalFile(FileCacheOptions options, CancellationToken cancel)
        {
            Int64 filelength = 0;

            if (options.Uri == null)
                throw new ArgumentException("options.Uri must not be null");

          
            string name = options.Uri.Segments.Last();
            
            // If the file cannot be inspected, the error is logged and the length stays 0, so the
            // size check below passes.
            try
            {
                var fi = new FileInfo(options.Uri.LocalPath);
                if (fi.Exists)
                {
                    filelength = fi.Length;
                }
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.FileDownloadBegins("Error: "+ex.Message, filelength, options.Uri.LocalPath.ToString());
            }

            if (filelength > Int32.MaxValue)
            {
                DaemonLogger.Log.FileDownloadTooLarge(options.Uri.LocalPath.ToString(), filelength);
                throw new FileCacheException($"Url {options.Uri.LocalPath} too large to cache ({filelength} bytes).");
            }

            var entry = new DaemonFileCacheEntry(options.TaskId, options.Category, name, options.Uri, options.SubFolder);

            // When the source is missing or the copy fails, this only logs. Completion is still
            // logged and hashing is still attempted on the cache path.
            try
            {
                if (File.Exists(options.Uri.LocalPath))
                {                   
                    File.Copy(options.Uri.LocalPath, entry.LocalPath, true);
                    DaemonLogger.Log.FileDownloadStatus($"FILE COPY COMPLETE.",options.Uri.LocalPath,entry.LocalPath , filelength, options.Uri.LocalPath.ToString());
                }
                else
                {                   
                    DaemonLogger.Log.FileDownloadError(1, options.Uri.ToString());                   
                }
                    
             
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.FileDownloadBegins($" File COPY EXCEPTION. {ex.Message}", filelength, options.Uri.LocalPath.ToString());
            }

            DaemonLogger.Log.FileDownloadComplete(name, options.Uri.LocalPath.ToString());

            await Task.Run(entry.InitCacheEntry);

            return entry;
        }
        
        /// <summary>
        /// The caller fills the allocated file through populate. Hashes and the signature are then
        /// computed from what it wrote, so populate must have closed the file by the time it
        /// returns.
        /// </summary>
        internal static DaemonFileCacheEntry AllocateFile(FileCacheOptions options, Action<IFileCacheEntry> populate)
        {
            if (options.FileName == null)
                throw new ArgumentException("FileName must not be null");

            var entry = new DaemonFileCacheEntry(options.TaskId, options.Category, options.FileName, null, options.SubFolder);

            populate(entry);

            entry.InitCacheEntry();

            return entry;
        }

        internal static async Task<DaemonFileCacheEntry> AllocateFileAsync(FileCacheOptions options, Func<IFileCacheEntry, Task> populateAsync)
        {
            if (options.FileName == null)
                throw new ArgumentException("FileName must not be null");

            var entry = new DaemonFileCacheEntry(options.TaskId, options.Category, options.FileName, null, options.SubFolder);

            await populateAsync(entry);

            await Task.Run(entry.InitCacheEntry);

            return entry;
        }

        /// <summary>
        /// Reads the file three times, once per hash. IsSigned is true only when WinVerifyTrust
        /// returns Success; any other result, such as an untrusted root or an expired certificate,
        /// counts as unsigned.
        /// </summary>
        private void InitCacheEntry()
        {
            Sha1Hash = File.Open(LocalPath, FileMode.Open).GetSha1Hash();
            Sha256Hash = File.Open(LocalPath, FileMode.Open).GetSha256Hash();
            Md5Hash = File.Open(LocalPath, FileMode.Open).GetMd5Hash();

            var verifyResult = Interop.WinTrust.VerifyEmbeddedSignature(LocalPath);
            IsSigned = verifyResult == Interop.WinVerifyTrustResult.Success;
        }
    }
}
