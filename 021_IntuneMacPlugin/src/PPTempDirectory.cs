/*
 * Hands out temporary working folders and recycles them. A PPTempDirectory takes a folder from the
 * shared FolderQueue when it is built and gives it back on Dispose, where the folder is emptied
 * and queued for reuse. A later PPTempDirectory gets a queued folder or a new random folder under
 * the configured temp location. Queued folders are deleted when the queue is finalized or when one
 * is found outside the current temp location.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using IntuneMacPlugin.Provider;

namespace IntuneMacPlugin
{
    public class FolderQueue
    {
        public FolderQueue()
        {
            _tempFolders = new ConcurrentQueue<string>();
            _paths = new List<string>();
        }

        private ConcurrentQueue<string> _tempFolders;
        /// <summary>
        /// Static, so all instances share it, and each FolderQueue constructor replaces it with an
        /// empty list. It records every folder that DequeueFolder creates.
        /// </summary>
        private static List<string> _paths;
        /// <summary>
        /// When false, returned folders are neither cleaned nor queued.
        /// </summary>
        public static bool IsCleanRequired = true;

        ~FolderQueue()
        {
            // On finalization, queued folders are deleted from disk.
            if (_tempFolders?.Count > 0)
            {
                Reset(_tempFolders.ToArray());
            }
        }

        public string DequeueFolder()
        {
            var directory = string.Empty;
            try
            {
                // Read from the registry on each call, so a changed temp location takes effect on
                // the next request.
                var tempLocation = RegistryHelper.GetTempLocation(true);
                // A queued folder outside the current location means the location has changed.
                // That folder and every other queued folder are deleted, and a new folder is made
                // below.
                if (_tempFolders.TryDequeue(out directory) && !directory.StartsWith(tempLocation))
                {
                    lock (_tempFolders)
                    {
                        var dirList = new List<string> {directory};
                        while (_tempFolders.TryDequeue(out var legacyDir))
                        {
                            dirList.Add(legacyDir);
                        }

                        Reset(dirList);
                        directory = string.Empty;
                    }
                }

                if (String.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                {
                    directory = Path.Combine(tempLocation, Path.GetRandomFileName());
                    Directory.CreateDirectory(directory);
                    // Demand throws if the code lacks read/write access to the folder. The catch
                    // below then returns the path already created, which has not yet been recorded
                    // in _paths.
                    var folderPermission = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, directory);
                    folderPermission.Demand();
                    _paths.Add(directory);
                }
            }
            catch (Exception e)
            {
                // Do not fail if the temporary folder is not configured.
                return directory;
            }

            return directory;
        }

        public void EnqueueFolder(string path)
        {
            // Only an existing folder that was fully emptied is queued, so each reused folder
            // starts empty.
            if (!String.IsNullOrEmpty(path) && Directory.Exists(path) && IsCleanRequired && CleanFolder(path))
            {
                _tempFolders.Enqueue(path);
            }
        }

        /// <summary>
        /// Deletes files, then subfolders; a subfolder that refuses deletion is emptied recursively
        /// and tried again. Returns false on the first failure, and true when the folder is missing
        /// or has been emptied.
        /// </summary>
        private bool CleanFolder(string path)
        {
            try
            {
                var directory = new DirectoryInfo(path);
                if (!directory.Exists) return true;
                if (!DeleteFiles(directory)) return false;
                
                foreach (var item in directory.GetDirectories("*", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        item.Delete(true);
                    }
                    catch (Exception ex)
                    {
                        if (!CleanFolder(item.FullName)) return false;
                        item.Delete(true);
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        private bool DeleteFiles(DirectoryInfo directory)
        {
            foreach (var file in directory.GetFiles())
            {
                try
                {
                    // Clears the read-only flag first, since deleting a read-only file fails.
                    File.SetAttributes(file.FullName, File.GetAttributes(file.FullName) & ~FileAttributes.ReadOnly);
                    file.Delete();
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Empties and deletes each folder in turn. The first failure returns false and leaves
        /// later folders untouched.
        /// </summary>
        public bool Reset(IEnumerable<string> paths)
        {
            foreach (var item in paths)
            {
                try
                {
                    CleanFolder(item);
                    Directory.Delete(item, true);
                }
                catch (Exception e)
                {
                    return false;
                }
            }

            return true;
        }

        public void CleanTemp()
        {
            // Every created folder that still exists and is not queued is emptied and queued,
            // whether or not emptying worked.
            foreach (var item in _paths.Where(item=> !_tempFolders.Contains(item) && Directory.Exists(item)))
            {
                CleanFolder(item);
                _tempFolders.Enqueue(item);
            }
        }
    }

    public class PPTempDirectory : IDisposable
    {
        public static FolderQueue Folders;
        /// <summary>
        /// A null instance converts to an empty string.
        /// </summary>
        public static implicit operator string(PPTempDirectory d) => d == null ? "" : d._path;
        private string _path = string.Empty;
        private bool disposed;
        public PPTempDirectory()
        {
            // Created on first use and shared by every instance.
            Folders = Folders ?? new FolderQueue();
            _path = Folders.DequeueFolder();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // The path is cleared after it is returned, so a second Dispose or the finalizer does
            // not queue it twice.
            if (!string.IsNullOrEmpty(_path))
            {
                Folders.EnqueueFolder(_path);
                _path = string.Empty;
            }

            disposed = true;
        }

        ~PPTempDirectory()
        {
            Dispose(false);
        }
    }
}
