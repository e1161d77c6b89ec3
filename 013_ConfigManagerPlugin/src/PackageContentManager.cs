using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using Welrotec.PatchPublisher.Logging;

namespace ConfigManagerPlugin
{
    /// <summary>
    /// Stages installer content on a network share under &lt;share&gt;\Welrotec-SVM\&lt;guid&gt;,
    /// logging in to the share first when both a username and a password are given.
    /// </summary>
    public class PackageContentManager
    {
        /// <summary>
        /// Matches the Win32 RESOURCETYPE_DISK value expected by WNetAddConnection2.
        /// </summary>
        private const int ResourceTypeDisk = 1;

        /// <summary>
        /// Field order and types must stay as they are: the native call reads this class as the
        /// NETRESOURCE structure, laid out in sequence with Unicode strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NetResource
        {
            public int Scope;
            public int ResourceType;
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        /// <summary>
        /// Returns 0 on success and a Win32 error code otherwise.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        /// <summary>
        /// Copies one file into &lt;share&gt;\Welrotec-SVM\&lt;guid&gt;\ and returns the full target
        /// path. vendor, product and version are accepted but not used here. An existing file of
        /// the same name is overwritten.
        /// </summary>
        public static string CopyPackageToShare(string sourceFilePath, string shareDirectory, string vendor, string product, string version, string username = null, string password = null)
        {
            try
            {
                // Validate source file exists
                if (!File.Exists(sourceFilePath))
                {
                    throw new FileNotFoundException($"Source file not found: {sourceFilePath}");
                }

                // Validate network share if credentials provided
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    // Runs only when both values are non-empty; a username without a password
                    // skips login and relies on the current process identity.
                    AuthenticateNetworkShare(shareDirectory, username, password);
                }

                // The GUID comes from the source path, so the same cached package maps to the same
                // share folder each time; when none is found a new random GUID is used and each
                // call gets a new folder.
                string guid = ExtractGuidFromPath(sourceFilePath);
                string targetFolder = Path.Combine(shareDirectory, "Welrotec-SVM", guid);
                Logger.Log.Info($"Target directory path: {targetFolder}");
                
                // Create the target directory with more detailed error handling
                if (!Directory.Exists(shareDirectory))
                {
                    // Checked only after login, because the share root may be unreachable until
                    // WNetAddConnection2 succeeds.
                    throw new DirectoryNotFoundException($"Network share root directory not accessible: {shareDirectory}");
                }
                
                var sccmRoot = Path.Combine(shareDirectory, "Welrotec-SVM");
                if (!Directory.Exists(sccmRoot))
                {
                    Logger.Log.Info($"Creating Welrotec-SVM directory: {sccmRoot}");
                    Directory.CreateDirectory(sccmRoot);
                }
                if (!Directory.Exists(targetFolder))
                {
                    Logger.Log.Info($"Creating GUID directory: {targetFolder}");
                    Directory.CreateDirectory(targetFolder);
                }
                
                // Verify the directory was created successfully before proceeding
                if (!Directory.Exists(targetFolder))
                    throw new DirectoryNotFoundException($"Failed to create or access target directory: {targetFolder}");

                // Copy the file to the package location
                string fileName = Path.GetFileName(sourceFilePath);
                string targetFile = Path.Combine(targetFolder, fileName);
                
                Logger.Log.Info($"Copying package from {sourceFilePath} to {targetFile}");
                File.Copy(sourceFilePath, targetFile, overwrite: true);
                
                Logger.Log.Info($"Package copied successfully to: {targetFile}");
                return targetFile; // Return the path to the main file
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error copying package to share: {ex.Message}");
                // Logs, then rethrows with the original stack trace kept.
                throw;
            }
        }


        /// <summary>
        /// Logs in to a UNC share. Returns early, without logging in, if the share can already be
        /// reached. Every failure, including a bad path format, is rethrown as
        /// DirectoryNotFoundException with the inner message copied into its text.
        /// </summary>
        private static void AuthenticateNetworkShare(string sharePath, string username, string password)
        {
            try
            {
                Logger.Log.Info($"Authenticating to network share: {sharePath}");
                
                // Validate the share path format
                if (!sharePath.StartsWith(@"\\"))
                {
                    throw new ArgumentException($"Invalid network share path format. Expected UNC path (\\\\server\\share), got: {sharePath}");
                }

                // Check if we can access the share
                Logger.Log.Info($"Testing network connectivity to share: {sharePath}");
                
                // Check if share is already accessible before attempting authentication
                try
                {
                    // Access errors here are caught and logged so the credential login below still
                    // runs.
                    DirectoryInfo shareCheck = new DirectoryInfo(sharePath);
                    if (shareCheck.Exists)
                    {
                        Logger.Log.Info("Network share is accessible");
                        return;
                    }
                }
                catch (Exception testEx)
                {
                    Logger.Log.Info($"Share not accessible without credentials: {testEx.Message}");
                }
                
                // Extract server part from the share path for authentication
                string serverPath = sharePath.TrimEnd('\\', '/');
                
                Logger.Log.Info($"Attempting authentication with username: {username}");
                
                // Connect to the share with the given credentials
                var netResource = new NetResource
                {
                    ResourceType = ResourceTypeDisk,
                    RemoteName = serverPath
                };
                // Flags 0 and no local name, so no drive letter is mapped and the connection is
                // not kept across logons.
                int result = WNetAddConnection2(netResource, password, username, 0);
                
                // A successful login can still leave the path missing, for example a wrong
                // subfolder, so existence is checked again.
                if (result == 0)
                {
                    Logger.Log.Info("Network share authentication successful");
                    
                    // Now verify we can access the share
                    DirectoryInfo networkShare = new DirectoryInfo(sharePath);
                    if (networkShare.Exists)
                    {
                        Logger.Log.Info("Network share access verified");
                    }
                    else
                    {
                        throw new DirectoryNotFoundException($"Network share authenticated but still not accessible: {sharePath}");
                    }
                }
                else
                {
                    Logger.Log.Error($"Network share connection error code: {result}");
                    throw new Exception($"Network share connection failed with error code {result}.");
                }
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Failed to authenticate to network share '{sharePath}': {ex.Message}");
                throw new DirectoryNotFoundException($"Cannot access network share '{sharePath}'. Error: {ex.Message}");
            }
        }

        /// <summary>
        /// Replaces any character not allowed in a file name with '_'. Null or empty input gives
        /// "Unknown". Example: "A:B*C" becomes "A_B_C".
        /// </summary>
        private static string SanitizeFolderName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return "Unknown";
            
            // Remove invalid characters for Windows folder names
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
            {
                name = name.Replace(invalidChar, '_');
            }
            
            // Also replace colon
            name = name.Replace(':', '_');
            
            // Additional characters that might cause issues
            name = name.Replace('*', '_')
                      .Replace('?', '_')
                      .Replace('<', '_')
                      .Replace('>', '_')
                      .Replace('|', '_');
            
            return name;
        }

        /// <summary>
        /// Walks up from the file's folder and returns the first folder name that parses as a GUID,
        /// without braces. Example: C:\Cache\{1234...}\x\setup.exe returns "1234...". Stops at the
        /// drive root or at a folder named "SVMPatch Cache". Never throws; falls back to a new
        /// GUID.
        /// </summary>
        private static string ExtractGuidFromPath(string filePath)
        {
            try
            {
                // Get the directory containing the file
                string directoryPath = Path.GetDirectoryName(filePath);
                
                // Log for debugging
                Logger.Log.Info($"Starting GUID extraction from path: {filePath}");
                Logger.Log.Info($"Initial directory: {directoryPath}");
                
                // Walk up the directory tree to find a GUID in path segments
                while (!string.IsNullOrEmpty(directoryPath))
                {
                    string dirName = Path.GetFileName(directoryPath);
                    Logger.Log.Info($"Attempting to extract GUID from directory: {dirName}");
                    
                    // Remove curly braces if present
                    string dirNameNoBraces = dirName.Trim('{', '}');
                    
                    // If the directory name is a valid GUID (with or without braces), return it
                    if (Guid.TryParse(dirNameNoBraces, out Guid parsedGuid))
                    {
                        Logger.Log.Info($"Successfully extracted GUID: {dirNameNoBraces}");
                        return dirNameNoBraces; // Return without curly braces
                    }
                    
                    // Stop at the root or at the cache folder
                    string parentDir = Path.GetDirectoryName(directoryPath);
                    // parentDir equal to directoryPath guards against looping at a root that
                    // returns itself.
                    if (parentDir == null || directoryPath.Equals(parentDir, StringComparison.OrdinalIgnoreCase) ||
                        dirName.Equals("SVMPatch Cache", StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                    directoryPath = parentDir;
                }
                
                // Fallback: generate a new GUID if we couldn't find one in the path
                Logger.Log.Error($"Could not parse GUID from path, generating new one. Original path: {filePath}");
                return Guid.NewGuid().ToString();
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error extracting GUID from path: {ex.Message}");
                return Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Builds &lt;share&gt;\Packages\&lt;vendor&gt;\&lt;product&gt;\&lt;version&gt; with each
        /// part cleaned, so null parts become "Unknown" rather than throwing.
        /// </summary>
        public static string GetContentLocation(string shareDirectory, string vendor, string product, string version)
        {
            // Sanitize folder names
            vendor = SanitizeFolderName(vendor);
            product = SanitizeFolderName(product);
            version = SanitizeFolderName(version);
            
            return Path.Combine(shareDirectory, "Packages", vendor, product, version);
        }

        /// <summary>
        /// Copies the contents of a local extracted folder to a network share.
        /// </summary>
        /// <param name="sourceFolder">Local path to the extracted folder containing the inner MSI/EXE files.</param>
        /// <param name="innerInstallerPath">Full local path of the inner installer (used to compute the relative path).</param>
        /// <param name="shareDirectory">Network share root directory.</param>
        /// <param name="username">Optional username for share authentication.</param>
        /// <param name="password">Optional password for share authentication.</param>
        /// <returns>Full share path of the inner installer.</returns>
        public static string CopyFolderContentsToShare(string sourceFolder, string innerInstallerPath, string shareDirectory, string username = null, string password = null)
        {
            try
            {
                if (!Directory.Exists(sourceFolder))
                    throw new DirectoryNotFoundException($"Source folder not found: {sourceFolder}");

                // Authenticate if credentials are provided
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    AuthenticateNetworkShare(shareDirectory, username, password);
                }
                
                // Use GUID as the folder name for the share (cleaner than package version info)
                string guid = Path.GetFileName(ExtractGuidFromPath(innerInstallerPath));
                string shareFolder = Path.Combine(shareDirectory, "Welrotec-SVM", guid);

                Logger.Log.Info($"[7z] Target share directory: {shareFolder}");

                // Verify the share root
                if (!Directory.Exists(shareDirectory))
                    throw new DirectoryNotFoundException($"Network share root not accessible: {shareDirectory}");

                var sccmRoot = Path.Combine(shareDirectory, "Welrotec-SVM");
                if (!Directory.Exists(sccmRoot))
                {
                    Logger.Log.Info($"Creating Welrotec-SVM directory: {sccmRoot}");
                    Directory.CreateDirectory(sccmRoot);
                }
                if (!Directory.Exists(shareFolder))
                {
                    Logger.Log.Info($"Creating GUID directory: {shareFolder}");
                    Directory.CreateDirectory(shareFolder);
                }

                // Extract and preserve the original local folder name
                string rawFolderName = Path.GetFileName(
                    sourceFolder.TrimEnd(Path.DirectorySeparatorChar));
                // Remove any leftover absolute-path remnants from the name
                rawFolderName = Path.GetFileName(rawFolderName)
                                    .TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                // Keeps the extracted folder's own name, giving
                // <share>\Welrotec-SVM\<guid>\<folder>\...
                string shareTargetFolder = Path.Combine(shareFolder, rawFolderName);
                if (!Directory.Exists(shareTargetFolder))
                    Directory.CreateDirectory(shareTargetFolder);

                Logger.Log.Info($"[7z] Copying extracted folder '{rawFolderName}' to share subfolder: {shareTargetFolder}");

                // Recursively copy the entire extracted content, preserving the top-level folder
                CopyDirectoryContents(sourceFolder, shareTargetFolder);

                // Compute the share path of inner installer, preserving the relative path from the extracted root
                string sourceFolderPrefix = sourceFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Keeps subfolders when the installer lies inside sourceFolder; otherwise only its
                // file name is used, and the returned path may point at a file that was never
                // copied. Example: source C:\x\pkg and installer C:\x\pkg\bin\a.msi give
                // bin\a.msi.
                string relativeInnerPath = innerInstallerPath.StartsWith(sourceFolderPrefix, StringComparison.OrdinalIgnoreCase)
                    ? innerInstallerPath.Substring(sourceFolderPrefix.Length)
                    : Path.GetFileName(innerInstallerPath);

                // Defensive: ensure safe relative path (no rooted prefix remnant)
                if (Path.IsPathRooted(relativeInnerPath))
                    relativeInnerPath = relativeInnerPath.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                // The installer's location on the share is computed, not checked to exist.
                var shareInnerPath = Path.Combine(shareTargetFolder, relativeInnerPath);
                Logger.Log.Info($"[7z] All extracted files copied. Inner installer at share: {shareInnerPath}");

                return shareInnerPath;
            }
            catch (Exception ex)
            {
                Logger.Log.Error($"Error copying extracted folder to share: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Recursive copy that overwrites files already present and never deletes extra files in
        /// the target. Recursion depth follows the folder depth.
        /// </summary>
        private static void CopyDirectoryContents(string sourceDir, string targetDir)
        {
            // Copy all files in the current directory
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                string targetFile = Path.Combine(targetDir, Path.GetFileName(file));
                File.Copy(file, targetFile, overwrite: true);
            }

            // Recursively copy all subdirectories
            foreach (string subDir in Directory.GetDirectories(sourceDir))
            {
                // Defensive: Path.Combine with a rooted second argument would discard targetDir entirely.
                // Use only the folder name to prevent this (e.g. if subDir is somehow rooted).
                string subDirName = Path.GetFileName(subDir);
                if (Path.IsPathRooted(subDirName))
                    subDirName = Path.GetFileName(subDirName);

                string targetSubDir = Path.Combine(targetDir, subDirName);
                if (!Directory.Exists(targetSubDir))
                {
                    Directory.CreateDirectory(targetSubDir);
                }
                CopyDirectoryContents(subDir, targetSubDir);
            }
        }

    }
}
