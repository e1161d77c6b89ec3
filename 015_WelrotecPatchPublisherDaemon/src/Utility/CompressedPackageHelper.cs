using System;
using System.IO;
using System.Linq;

namespace Welrotec.PatchPublisher.Daemon.Utility
{
    /// <summary>
    /// Helper class for compressed package operations with automatic extension detection
    /// </summary>
    public class CompressedPackageHelper
    {
       public static bool IsArchiveExtension(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return false;

            // The match is on the suffix only, ignoring case. A name like "x.ZIP" counts, while
            // ".tar.gz" and similar names do not.
            return filename.EndsWith(".7z", StringComparison.OrdinalIgnoreCase) ||
                   filename.EndsWith(".zip", StringComparison.OrdinalIgnoreCase);
        }

        public static string GetArchivePrefix(string filename)
        {
            // Anything that is not .zip, including null, maps to "7z".
            if (filename?.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) == true)
                return "zip";

            return "7z";
        }

        /// <summary>
        /// Map a package file to its ExeHelper.ExeType. Currently always returns LegacyInstaller.
        /// </summary>
        public static ExeHelper.ExeType GetExeType(string filePath)
        {
            return ExeHelper.ExeType.LegacyInstaller;
        }

        /// <summary>
        /// Extract a compressed package with automatic format detection.
        /// Extracts .7z and .zip archive files; delegates legacy executable formats to ExeHelper.
        /// </summary>
        /// <param name="filePath">Path to the compressed package file</param>
        /// <param name="targetDirectory">Directory to extract to</param>
        /// <returns>True if extraction was successful</returns>
        public static bool ExtractCompressedPackage(string filePath, string targetDirectory)
        {
            // Unlike ExtractArchive, this method never creates the target directory. A missing
            // directory is reported and returns false.
            if (!Directory.Exists(targetDirectory))
            {
                DaemonLogger.Log.Error($"Target  Path is missing'{targetDirectory}'");
                return false;
            }

            try
            {
                // If filePath has no extension, GetExtension returns an empty string, so the path
                // takes the executable branch. A null path makes extension null, which throws and
                // is caught below as a failure.
                var extension = Path.GetExtension(filePath);
                if (extension.Equals(".7z", StringComparison.OrdinalIgnoreCase) ||
                    extension.Equals(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    // Success means a non-null installer path. ExtractArchive falls back to the
                    // directory path, so this is true whenever any files were extracted.
                    return ExtractArchive(filePath, targetDirectory) != null;
                }
                else
                {
                    return ExeHelper.ExtractSuitPackageFiles(filePath, targetDirectory, GetExeType(filePath));
                }
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error($"Extraction failed with an exception: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Extract an archive into the target directory and return the primary installer.
        /// </summary>
        public static string ExtractArchive(string filePath, string targetDirectory)
        {
            try
            {
                if (!Directory.Exists(targetDirectory))
                    Directory.CreateDirectory(targetDirectory);

                if (!ExeHelper.ExtractFiles(filePath, targetDirectory))
                {
                    DaemonLogger.Log.Error($"Archive extraction failed for '{filePath}' — ExtractFiles returned false. Archive may be invalid or unsupported.");
                    return null;
                }

                // The check covers the whole tree. Files already in the directory count, so a
                // reused target can pass this check even when nothing new was written.
                if (!Directory.EnumerateFiles(targetDirectory, "*", SearchOption.AllDirectories).Any())
                {
                    DaemonLogger.Log.Error($"Archive '{filePath}' opened successfully but no files were extracted to '{targetDirectory}'.");
                    return null;
                }

                // This method never returns null once files exist; with no installer candidate,
                // FindPrimaryInstaller returns the directory itself.
                return FindPrimaryInstaller(targetDirectory);
            }
            catch (IOException ioEx)
            {
                DaemonLogger.Log.Error($"Archive extraction failed for '{filePath}' due to I/O error: {ioEx.Message}");
                return null;
            }
            catch (UnauthorizedAccessException uaEx)
            {
                DaemonLogger.Log.Error($"Archive extraction failed for '{filePath}' due to insufficient permissions: {uaEx.Message}");
                return null;
            }
            catch (System.Security.SecurityException secEx)
            {
                DaemonLogger.Log.Error($"Archive extraction failed for '{filePath}' due to security restrictions: {secEx.Message}");
                return null;
            }
            catch (Exception ex)
            {
                // Log other unexpected exceptions
                DaemonLogger.Log.Error($"Archive extraction failed for '{filePath}' due to unexpected error: {ex.ToString()}");
                return null;
            }
        }

        /// <summary>
        /// Extract a .7z archive. Delegates to ExtractArchive.
        /// </summary>
        public static string Extract7zArchive(string filePath, string targetDirectory)
        {
            return ExtractArchive(filePath, targetDirectory);
        }

        /// <summary>
        /// Locate the primary installer inside an extracted archive directory, searching all subdirectories.
        /// A setup/install EXE wins when MSIs are also present; otherwise MSIs are preferred over EXEs.
        /// Uninstallers are ignored. Returns extractDir if no candidate is found.
        /// </summary>
        public static string FindPrimaryInstaller(string extractDir)
        {
            // Both searches cover all subdirectories, and their order is whatever the file system
            // returns. "First" below means first in that enumeration order.
            var msis = Directory.GetFiles(extractDir, "*.msi", SearchOption.AllDirectories);

            // Filter out uninstallers before considering EXEs
            var exes = Directory.GetFiles(extractDir, "*.exe", SearchOption.AllDirectories)
                .Where(f => !Path.GetFileName(f).StartsWith("uninstall", StringComparison.OrdinalIgnoreCase)
                         && !Path.GetFileName(f).StartsWith("uninst", StringComparison.OrdinalIgnoreCase))
                .ToArray();

            // Prefer exact setup.exe/install.exe by filename first among EXEs
            if (msis.Length > 0 && exes.Length > 0)
            {
                // A setup or install EXE beats the MSIs only when both kinds are present, because
                // such an EXE usually wraps the MSI. For example, setup.exe with app.msi yields
                // setup.exe.
                var exactSetup = exes.FirstOrDefault(f =>
                    Path.GetFileNameWithoutExtension(f).Equals("setup", StringComparison.OrdinalIgnoreCase) ||
                    Path.GetFileNameWithoutExtension(f).Equals("install", StringComparison.OrdinalIgnoreCase));
                if (exactSetup != null) return exactSetup;
            }

            // MSI preferred when exactly one exists anywhere in the tree
            if (msis.Length == 1)
                return msis[0];

            // If multiple MSIs, prefer exact setup/install by name before falling back to first
            if (msis.Length > 0)
                return msis.FirstOrDefault(f =>
                    Path.GetFileNameWithoutExtension(f).Equals("setup", StringComparison.OrdinalIgnoreCase) ||
                    Path.GetFileNameWithoutExtension(f).Equals("install", StringComparison.OrdinalIgnoreCase))
                    ?? msis[0];

            // No MSI — a single EXE wins.
            if (exes.Length == 1)
                return exes[0];

            // Multiple EXEs — prefer exact setup/install by name, otherwise the first one.
            if (exes.Length > 0)
                return exes.FirstOrDefault(f =>
                    Path.GetFileNameWithoutExtension(f).Equals("setup", StringComparison.OrdinalIgnoreCase) ||
                    Path.GetFileNameWithoutExtension(f).Equals("install", StringComparison.OrdinalIgnoreCase))
                    ?? exes[0];

            // No MSI or EXE was found, so the directory path is returned instead of null. Callers
            // must check whether the result is a file.
            return extractDir;
        }
    }
}
