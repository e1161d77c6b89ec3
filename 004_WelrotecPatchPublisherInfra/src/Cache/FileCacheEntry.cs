/*
 * Places files into a path under the shared static CacheRoot, with a folder per category and an
 * optional subfolder, and records their SHA-1, SHA-256 and MD5 hashes and whether their embedded
 * signature verifies. Each factory (HTTP download, local copy, or allocation that a caller fills)
 * first runs the public constructor. The constructor builds LocalPath, rejects names that resolve
 * outside CacheRoot and creates the folders. The file is then written to LocalPath, and
 * InitCacheEntry reads it back to fill the hashes and IsSigned. Entries restored from JSON skip
 * the constructor, so they get no path check or folder creation.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Security.Cryptography;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Logging;
using System.Threading;
using System.Net.Http;
using Welrotec.PatchPublisher.Core.Utilities;

namespace Welrotec.PatchPublisher.Infra.Cache
{
    /// <summary>
    /// A file in the local file cache (downloaded, copied or built), with its hashes and whether it
    /// carries a trusted signature. Used by the SVM client, the controller and the daemon's cache.
    /// </summary>
    [JsonObject]
    public class FileCacheEntry : IFileCacheEntry
    {
        /// <summary>
        /// Folder under which entries are made; the daemon's cache points it at its own root.
        /// </summary>
        public static string CacheRoot { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Welrotec Software", "SVM Patch", "SVMPatch Cache");

        /// <summary>
        /// Null puts the file directly under CacheRoot and leaves the part of CacheKey before the
        /// first asterisk empty.
        /// </summary>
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

        /// <summary>
        /// Recomputed from Category, SubFolder and SourceUri, or OriginalName when SourceUri is
        /// null, so it is not serialized. For example, no category, SubFolder "x" and OriginalName
        /// "a.msi" with no SourceUri give "*x*a.msi"; without SubFolder it is just "*a.msi".
        /// </summary>
        [JsonIgnore]
        public string CacheKey => $"{Category}{SubFolder?.Insert(0, "*")}*{(SourceUri != null ? SourceUri.ToString() : OriginalName)}";

        /// <summary>
        /// Runtime-only flag that is not written to JSON, so a restored entry starts with it false.
        /// </summary>
        [JsonIgnore]
        public bool WasDeleted { get; set; } = false;

        // Only used by JSON deserialization
        [JsonConstructor]
        private FileCacheEntry() { }

        // Create a client path
        public FileCacheEntry(string taskId, Guid? category, string originalName, Uri sourceUri = null, String subfolder = null)
        {
            Category = category;
            TaskId = taskId;
            OriginalName = originalName;
            SourceUri = sourceUri;

            // LocalPath is built as CacheRoot, then the category GUID, then the subfolder if
            // given, then originalName. If originalName is rooted, Path.Combine returns it alone,
            // and the check below then rejects it.
            LocalPath = CacheRoot;

            if (category.HasValue)
                LocalPath = Path.Combine(LocalPath, category.Value.ToString());

            if (!String.IsNullOrEmpty(subfolder))
                LocalPath = Path.Combine(LocalPath, subfolder);

            LocalPath = Path.Combine(LocalPath, originalName);

            // Stops names such as "..\x" or absolute paths from escaping the cache, and does so
            // before any folder is created.
            if (!IsWithinCacheRoot(LocalPath))
                throw new FileCacheException($"File name {originalName} resolves outside the cache folder.");

            CreateTime = DateTimeOffset.UtcNow;

            // With a null category, category.ToString() is empty, so this just creates CacheRoot
            // itself.
            Directory.CreateDirectory(Path.Combine(CacheRoot, category.ToString()));
            if (!String.IsNullOrEmpty(subfolder))
                Directory.CreateDirectory(Path.Combine(CacheRoot, category.ToString(), subfolder));

            SubFolder = subfolder;
        }

        private static bool IsWithinCacheRoot(string path)
        {
            // Both sides are resolved to full paths. An empty CacheRoot stands for the current
            // directory.
            var root = Path.GetFullPath(String.IsNullOrEmpty(CacheRoot) ? "." : CacheRoot);
            // Appending one separator keeps a sibling such as "C:\CacheX" from matching the root
            // "C:\Cache". It also means a path equal to the root itself fails the check.
            root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        

        /// <summary>
        /// The caller passes a response it has already received. A non-success status is logged and
        /// thrown as FileCacheException before anything is written.
        /// </summary>
        public static async Task<FileCacheEntry> DownloadAsync(HttpResponseMessage response, FileCacheOptions options, CancellationToken cancel)
        {
            if (options.Uri == null)
                throw new ArgumentException("options.Uri must not be null");

            if (!response.IsSuccessStatusCode)
            {
                Logger.Log.Error($"File download error {(int) response.StatusCode} for {options.Uri}");
                throw new FileCacheException($"Error {(int) response.StatusCode} downloading {options.Uri}");
            }

            // The name comes from options.FileName first, then the Content-Disposition file name
            // with its surrounding quotes trimmed, then the last URI path segment.
            string name = options.FileName ?? response.Content.Headers.ContentDisposition?.FileName?.Trim('"') ?? options.Uri.Segments.Last();
            // A missing Content-Length counts as 0, so the limit below rejects only responses that
            // declare more than Int32.MaxValue bytes.
            var length = response.Content.Headers.ContentLength ?? 0;
            if (length > Int32.MaxValue)
            {
                Logger.Log.Error($"File at {options.Uri} too large to cache ({length} bytes)");
                throw new FileCacheException($"Url {options.Uri} too large to cache ({length} bytes).");
            }

            Logger.Log.Info($"File download begins: {name} ({length} bytes) from {options.Uri}");

            var entry = new FileCacheEntry(options.TaskId, options.Category, name, options.Uri, options.SubFolder);

            var src = await response.Content.ReadAsStreamAsync();
            // FileMode.Create overwrites any file already at LocalPath. The stream must be closed
            // before hashing, because InitCacheEntry reopens the file with File.Open, which allows
            // no sharing.
            using (var dest = File.Open(entry.LocalPath, FileMode.Create))
            {
                // 3 * 1024 * 1024 = 3,145,728 bytes per read.
                const int copyBufferSize = 3 * 1024 * 1024;

                await src.CopyToAsync(dest, copyBufferSize, cancel);
            }

            Logger.Log.Info($"File download complete: {name} from {options.Uri}");

            // The hashes and the signature check run on the thread pool once the write has
            // finished.
            await Task.Run(entry.InitCacheEntry);

            return entry;
        }

        public static async Task<FileCacheEntry> DownloadAsyncLocalFile(FileCacheOptions options, CancellationToken cancel)
        {
            Int64 filelength = 0;

            if (options.Uri == null)
                throw new ArgumentException("options.Uri must not be null");

          
            // Unlike DownloadAsync, the name comes only from the last URI segment;
            // options.FileName is not read here.
            string name = options.Uri.Segments.Last();
            
            try
            {
                // If the length cannot be read or the file does not exist, filelength stays 0 and
                // the size check passes.
                var fi = new FileInfo(options.Uri.LocalPath);
                if (fi.Exists)
                {
                    filelength = fi.Length;
                }
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Cannot inspect {options.Uri.LocalPath}: {ex.Message}");
            }

            if (filelength > Int32.MaxValue)
            {
                Logger.Log.Error($"File at {options.Uri.LocalPath} too large to cache ({filelength} bytes)");
                throw new FileCacheException($"Url {options.Uri.LocalPath} too large to cache ({filelength} bytes).");
            }

            var entry = new FileCacheEntry(options.TaskId, options.Category, name, options.Uri, options.SubFolder);

            try
            {
                if (File.Exists(options.Uri.LocalPath))
                {                   
                    // Overwrites any file already at LocalPath. A missing source or a failed copy
                    // is only logged, not thrown, and the method goes on to hashing.
                    File.Copy(options.Uri.LocalPath, entry.LocalPath, true);
                    Logger.Log.Info($"File copy complete: {options.Uri.LocalPath} to {entry.LocalPath} ({filelength} bytes)");
                }
                else
                {                   
                    Logger.Log.Error($"File to copy not found: {options.Uri}");
                }
                    
             
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"File copy of {options.Uri.LocalPath} failed: {ex.Message}");
            }

            Logger.Log.Info($"File download complete: {name} from {options.Uri.LocalPath}");

            await Task.Run(entry.InitCacheEntry);

            return entry;
        }
        
        /// <summary>
        /// populate must write the file to entry.LocalPath, because hashing starts only after it
        /// returns. FileName is required since there is no URI to take a name from.
        /// </summary>
        public static FileCacheEntry AllocateFile(FileCacheOptions options, Action<IFileCacheEntry> populate)
        {
            if (options.FileName == null)
                throw new ArgumentException("FileName must not be null");

            // SourceUri is null, so CacheKey ends with FileName.
            var entry = new FileCacheEntry(options.TaskId, options.Category, options.FileName, null, options.SubFolder);

            populate(entry);

            entry.InitCacheEntry();

            return entry;
        }

        /// <summary>
        /// Same as AllocateFile, but awaits the callback and hashes on the thread pool.
        /// </summary>
        public static async Task<FileCacheEntry> AllocateFileAsync(FileCacheOptions options, Func<IFileCacheEntry, Task> populateAsync)
        {
            if (options.FileName == null)
                throw new ArgumentException("FileName must not be null");

            var entry = new FileCacheEntry(options.TaskId, options.Category, options.FileName, null, options.SubFolder);

            await populateAsync(entry);

            await Task.Run(entry.InitCacheEntry);

            return entry;
        }

        /// <summary>
        /// Reads the file three times, once per hash. IsSigned is true only when
        /// VerifyEmbeddedSignature returns Success; any other result, including FileNotSigned,
        /// leaves it false.
        /// </summary>
        public void InitCacheEntry()
        {
            Sha1Hash = File.Open(LocalPath, FileMode.Open).GetSha1Hash();
            Sha256Hash = File.Open(LocalPath, FileMode.Open).GetSha256Hash();
            Md5Hash = File.Open(LocalPath, FileMode.Open).GetMd5Hash();

            var verifyResult = Interop.WinTrust.VerifyEmbeddedSignature(LocalPath);
            IsSigned = verifyResult == Interop.WinVerifyTrustResult.Success;
        }
    }
}
