/*
 * Handles file-system work for the rest of the program: finding files under a folder, deleting and
 * copying files and directory trees, writing XML and text, and reading and writing the settings
 * file. Settings are written encrypted with a fixed salt through the Encrypt extension. When read,
 * they are test-decrypted first, so plain settings text still loads. Most methods log failures and
 * return false or an empty string. WriteJsonToDisk rethrows its errors, and the directory copy
 * throws when the source is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Infra
{
    public class FileService : Core.Infra.IFileService
    {
        /// <summary>
        /// Static, so settings writes from any FileService instance in this process do not overlap.
        /// </summary>
        private static readonly object FileLock = new object();

        /// <summary>
        /// The salt given to both Encrypt and Decrypt; reading and writing must use the same value.
        /// </summary>
        private const string JsonSalt = "PatchPublisherSettings";

        public string GetExecutingAssemblyPath()
        {
            // Path.Combine with a single argument returns it unchanged, so the result is the
            // folder that holds the executing assembly.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        public string GetFileByName(string location, string name)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(location);
            if (!directoryInfo.Exists)
            {
                return string.Empty;
            }
            // Searches every subfolder. When several files match, the first one returned wins; a
            // missing folder or no match gives an empty string.
            var result = directoryInfo.GetFiles(name, SearchOption.AllDirectories);
            return result.Length > 0 ? result.First().FullName : string.Empty;
        }

        public IEnumerable<string> GetFilesByType(string location, string filter)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(location);
            if (!directoryInfo.Exists)
            {
                return new List<string>();
            }
            // A missing folder gives an empty list instead of throwing. FullName values are
            // produced lazily as the caller enumerates.
            return directoryInfo.GetFiles(filter, SearchOption.AllDirectories).Select(x => x.FullName);
        }

        public bool DeleteDirectory(string path)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                // Read-only attributes are cleared on the folder and on every file below it,
                // because Directory.Delete fails on read-only files.
                directoryInfo.Attributes = FileAttributes.Normal;

                foreach (FileInfo file in directoryInfo.GetFiles("*.*", SearchOption.AllDirectories))
                {
                    file.Attributes = FileAttributes.Normal;
                }

                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error(ex.ToString());
                return false;
            }
        }

        public bool WriteXmlToDiskFromXDocument(string filePath, XDocument content, bool overWrite = true)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // The declaration is built separately and inserted before the root, so the saved
                // file starts with a UTF-8 XML declaration. Save replaces any existing file.
                var declaration = doc.CreateXmlDeclaration("1.0", null, null);
                declaration.Encoding = "UTF-8";

                using (var read = content.CreateReader())
                {
                    doc.Load(read);
                }
                var root = doc.DocumentElement;
                doc.InsertBefore(declaration, root);

                doc.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error(ex.Message);
                return false;
            }
        }

        public void WriteJsonToDisk(string filePath, string content, int retryCount = 0)
        {
            try
            {
                // A locked file gets one immediate retry on the first call. A second lock
                // detection throws IOException, which is logged and rethrown to the caller.
                if (File.Exists(filePath) && IsFileLocked(filePath))
                {
                    if (retryCount == 0)
                    {
                        WriteJsonToDisk(filePath, content, retryCount: 1);
                    }
                    else
                    {
                        throw new IOException("Unable to write to file " + filePath + ". File is being used by another process.");
                    }
                }

                string encryptedJson = content.Encrypt(JsonSalt);
                lock (FileLock)
                {
                    using (StreamWriter file = new StreamWriter(filePath))
                    {
                        file.Write(encryptedJson);
                    }
                }

            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Probes by opening the file for reading with no sharing allowed. Any IOException,
        /// including one for a missing file, counts as locked.
        /// </summary>
        private bool IsFileLocked(string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        public string ReadSettingsJsonFromDisk()
        {
            try
            {
                FileService fileService = new FileService();
                // Creates an empty settings file on first run, so the open below succeeds and an
                // empty string is returned.
                if (!File.Exists(AppLocator.SettingsLocation))
                {
                    File.Create(AppLocator.SettingsLocation).Dispose();
                }

                using (var reader = new StreamReader(File.Open(AppLocator.SettingsLocation, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    var text = reader.ReadToEnd();
                    if (string.IsNullOrEmpty(text))
                    {
                        return text;
                    }

                    // IsFileEncrypted reads the file a second time and test-decrypts it. Text that
                    // fails that test is returned exactly as read.
                    var isEncrypted = fileService.IsFileEncrypted();
                    return isEncrypted ? text.Decrypt(JsonSalt) : text;
                }

            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error while reading settings. {ex}");
                return string.Empty;
            }
        }

        public string ReadFileFromDisk(string path)
        {
            try
            {
                using (var reader = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file, is logged and returns an empty string, so
                // callers cannot tell a missing file from an empty one.
                Logging.Logging.Logger.Error($"Error while reading file {path}. {ex}");
                return string.Empty;
            }
        }

        public string CombinePath(string workingDirectory, string filePath)
        {
            DirectoryInfo hierarchyLevel = new DirectoryInfo(workingDirectory);
            // DirectoryInfo.ToString gives back the path as passed, so this acts like
            // Path.Combine; a rooted filePath replaces workingDirectory.
            return Path.Combine(hierarchyLevel.ToString(), filePath);
        }

        public void CopyFile(string sourcePath, string destinationPath, bool overwrite = true)
        {
            try
            {
                if (!File.Exists(sourcePath))
                {
                    return;
                }

                // A missing source returns without touching the destination. Errors are logged and
                // not thrown.
                if (File.Exists(destinationPath))
                {
                    File.Delete(destinationPath);
                }
                File.Copy(sourcePath, destinationPath, overwrite);
            }
            catch (IOException ioExp)
            {
                Logging.Logging.Logger.Error(ioExp.Message);
            }
            catch (Exception exp)
            {
                Logging.Logging.Logger.Error(exp.Message);
            }
        }

        public void CreateStructureAndCopy(string sourcePath, string destinationPath, bool overwrite = true)
        {
            // Creates missing parent folders first. If that fails, CheckAndCreateDirectory logs
            // it, and the copy then fails and logs as well.
            if (!Directory.Exists(Path.GetDirectoryName(destinationPath)))
                CheckAndCreateDirectory(Path.GetDirectoryName(destinationPath));

            CopyFile(sourcePath, destinationPath, overwrite);
        }

        public bool WriteToFile(string filePath, string content, bool overWrite = true)
        {
            TextWriter textWriter = null;
            bool status = true;
            try
            {
                // Encoding.UTF8 makes the writer emit a byte-order mark, and WriteLine adds a
                // trailing newline. The writer is closed in finally even when the write fails.
                textWriter = new StreamWriter(filePath, false, Encoding.UTF8);
                textWriter.WriteLine(content);
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error(ex.ToString());
                status = false;
            }
            finally
            {
                textWriter?.Close();
            }
            return status;
        }

        public async Task CopyFileAsync(string sourcePath, string destinationPath)
        {
            // An existing destination is left alone and nothing is copied.
            if (File.Exists(destinationPath))
            {
                return;
            }

            // A missing source throws before the destination is created; the source is only read.
            using (Stream source = File.Open(sourcePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Stream destination = File.Create(destinationPath))
                await source.CopyToAsync(destination);
        }

        public DirectoryInfo GetDirectoryInfo(string path)
        {
            return new DirectoryInfo(path);
        }

        public bool CheckAndCreateDirectory(string path)
        {
            try
            {
                if (!(Directory.Exists(path)))
                {
                    Directory.CreateDirectory(path);
                }
                return true;
            }
            catch (Exception exp)
            {
                Logging.Logging.Logger.Error($"Unable to create directory {path} due to {exp}");
                return false;
            }
        }

        public async Task PerformDirectoryCopy(string sourceDirectory, string destinationDirectory)
        {
            // Runs the recursive copy on a thread-pool thread. A missing source surfaces as
            // DirectoryNotFoundException from the awaited task.
            await Task.Run(() =>
            {
                CopyWorkingDirectoryToTempLocation(sourceDirectory, destinationDirectory);
            });
        }
        
        private void CopyWorkingDirectoryToTempLocation(string sourceDirName, string destDirName)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // Subfolders are listed before the destination is created, so a destination made
            // inside the source at this level is not copied into itself.
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            foreach (FileInfo file in dir.GetFiles())
            {
                string temppath = Path.Combine(destDirName, file.Name);

                // Existing destination files are kept, so repeated runs only add missing files.
                if (!File.Exists(temppath))
                {
                    file.CopyTo(temppath, false);
                }
            }

            foreach (DirectoryInfo subdir in dirs)
            {
                string temppath = Path.Combine(destDirName, subdir.Name);
                CopyWorkingDirectoryToTempLocation(subdir.FullName, temppath);
            }
        }

        public static Version GetCurrentVersion()
        {
            // Reads the file version from the assembly's version resource. The Version constructor
            // throws if that string is not in dotted numeric form.
            return new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
        }

        public bool IsFileEncrypted()
        {
            try
            {
                FileService fileService = new FileService();
                var json = fileService.ReadFileFromDisk(AppLocator.SettingsLocation);
                if (string.IsNullOrEmpty(json))
                {
                    return false;
                }
                // The decrypted text is discarded; only whether Decrypt throws matters. An empty
                // or unreadable file counts as not encrypted.
                json.Decrypt(JsonSalt);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
