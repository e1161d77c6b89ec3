/*
 * Read-only settings for one file to cache: either a named file with no source address, or a
 * download Uri whose file name may stay null. Both constructors store the task id, category, retry
 * count, initial retry delay and subfolder. They differ in which input is required and in the
 * default conflict policy, Allow for a named file and Rename for a download.
 */
using System;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Enum;

namespace Welrotec.PatchPublisher.Infra.Cache
{
    public struct FileCacheOptions
    {
        public readonly string FileName;
        public readonly Guid? Category;
        public readonly string TaskId;
        public readonly CacheConflict Conflict;
        public readonly Uri Uri;
        public readonly int MaxAttempts;
        public readonly TimeSpan InitialRetryDelay;
        public readonly string SubFolder;

        public FileCacheOptions(string taskId, Guid? category, string filename, CacheConflict conflict = CacheConflict.Allow, 
            int maxAttempts = 3, double initialRetryDelaySeconds = 0.5, string subfolder = null)
        {
            // Only this constructor demands a file name, and it leaves Uri null.
            FileName = filename ?? throw new ArgumentNullException(nameof(FileName));
            Uri = default;
            TaskId = taskId;
            Category = category;
            Conflict = conflict;
            MaxAttempts = maxAttempts;
            // The delay is given in seconds and may be fractional, so the default 0.5 becomes a
            // 500 ms TimeSpan.
            InitialRetryDelay = TimeSpan.FromSeconds(initialRetryDelaySeconds);
            SubFolder = subfolder;
        }

        public FileCacheOptions(Uri uri, string taskId, Guid? category, string filename = null, CacheConflict conflict = CacheConflict.Rename, 
            int maxAttempts = 3, double initialRetryDelaySeconds = 0.5, string subfolder=null)
        {
            // Here the Uri is mandatory, and FileName may remain null.
            Uri = uri ?? throw new ArgumentNullException(nameof(uri));
            FileName = filename;
            Category = category;
            TaskId = taskId;
            Conflict = conflict;
            MaxAttempts = maxAttempts;
            InitialRetryDelay = TimeSpan.FromSeconds(initialRetryDelaySeconds);
            SubFolder = subfolder;
        }
    }


}
