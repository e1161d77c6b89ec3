/*
 * File system operations behind an interface. They cover locating the executing assembly, finding
 * files by name or filter, reading and writing text and JSON, combining paths, and copying files
 * or whole directory trees, synchronously or asynchronously.
 */
using System.Collections.Generic;
using System.IO;

namespace Welrotec.PatchPublisher.Core.Infra
{
    public interface IFileService
    {
        string GetExecutingAssemblyPath();
        string GetFileByName(string location, string name);
        IEnumerable<string> GetFilesByType(string location, string filter);

        /// <summary>
        /// The default retryCount of 0 is built into each caller at compile time. Changing the
        /// default needs callers to be recompiled.
        /// </summary>
        void WriteJsonToDisk(string filePath, string content, int retryCount = 0);
        string ReadSettingsJsonFromDisk();

        string ReadFileFromDisk(string path);

        string CombinePath(string workingDirectory, string filePath);
        /// <summary>
        /// When a caller omits overwrite it gets true, so an existing destination file may be
        /// replaced. The same holds for CreateStructureAndCopy.
        /// </summary>
        void CopyFile(string sourcePath, string destinationPath, bool overwrite = true);
        void CreateStructureAndCopy(string sourcePath, string destinationPath, bool overwrite = true);
        System.Threading.Tasks.Task CopyFileAsync(string sourcePath, string destinationPath);
        System.Threading.Tasks.Task PerformDirectoryCopy(string sourceDirName, string destDirName);
        DirectoryInfo GetDirectoryInfo(string path);
        bool CheckAndCreateDirectory(string path);
        bool IsFileEncrypted();
    }
}
