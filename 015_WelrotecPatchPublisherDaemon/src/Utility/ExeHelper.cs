/*
 * Identifies what kind of installer an executable is and unpacks it. GetExePackageType reads the
 * first mebibyte and searches it with a lazily built Trie of lowercase keywords. It maps the
 * phrase id it finds to an ExeType through the Description attributes. ExtractSuitPackageFiles
 * then picks an extractor per ExeType: running the installer or a helper tool through RunExe,
 * calling a library by reflection, or carving an embedded zip out of the file. Otherwise it falls
 * back to generic extraction with ArchiveFile. Extractors report failure by returning false and
 * logging, not by throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Welrotec.PatchPublisher._7zLib;

namespace Welrotec.PatchPublisher.Daemon.Utility
{
    public class ExeHelper
    {
        /// <summary>
        /// Built once by InitializeSearchData and shared by all calls through this static field.
        /// </summary>
        private static Trie trieKeywords;

        /// <summary>
        /// GetEnumFromDescription searches these Description texts, so editing one can change which
        /// member a detected keyword maps to.
        /// </summary>
        public enum ExeType
        {
            [Description("WiseScript Installer")]
            WiseScript = 0,
            [Description("Inno Setup Installer")]
            InnoSetup = 1,
            [Description("Nullsoft Installer")]
            Nullsoft = 2,
            [Description("WiX Burn Installer")]
            WixBurn = 3,
            [Description("Advanced Installer")]
            AdvancedInstaller = 4,
            [Description("Legacy Installer")]
            LegacyInstaller = 5,
            [Description("InstallShield Installer")]
            InstallShield = 6,
            [Description("InstallShield Suite Installer")]
            SuiteInstallShield = 7,
            [Description("InstallScript Installer")]
            InstallScript = 8,
            [Description("InstallAnywhere Installer")]
            InstallAnywhere = 9
        }

        /// <summary>
        /// Bundle is what ExtractWixBurnExe passes to the Unbind method it reaches by reflection.
        /// </summary>
        public enum OutputType
        {
            Unknown = 0,
            Bundle = 1,
            Module = 2,
            Patch = 3,
            PatchCreation = 4,
            Product = 5,
            Transform = 6
        }

        public enum FileSet
        {
            Import = 0,
            Test = 1,
            All = 2
        }

        /// <summary>
        /// Default no-op progress callback used when the caller supplies none.
        /// </summary>
        public static void ExtractMessageCallback(string fileName, int status)
        {
        }

        /// <summary>
        /// Extracts only files whose extension is in extensions, or every non-directory item when
        /// the list is null or empty. Each key is lowercased and stripped of invalid file-name
        /// characters before its extension is taken, so entries must be lowercase with a leading
        /// dot: on Windows "Setup\Data.MSI" becomes "setupdata.msi" and matches ".msi". Returns
        /// false for an invalid archive or a throwing extraction.
        /// </summary>
        public static bool ExtractFiles(string file, string targetDirectory, List<string> extensions, ArchiveFile.ExtractMessageCallbackDelegate messageDelegate = null)
        {
            using (ArchiveFile archive = new ArchiveFile(file, messageDelegate ?? ExtractMessageCallback, 0, false))
            {
                if (archive.IsValid)
                {
                    List<string> fileList;

                    // If an extensions list is not provided then add all the files in the archive
                    if (extensions == null || extensions.Count == 0)
                    {
                        fileList =
                            archive.Items.Where(item => !item.Value.IsDirectory)
                                   .Select(item => item.Value.FileName)
                                   .ToList();
                    }
                    else
                    {
                        // Only add the file to be extracted if the file extension is in the extension list
                        // and if an extensions list is provided
                        fileList =
                            archive.Items.Where(
                                item => extensions.Contains(Path.GetExtension(GetCleanPath(item.Key.ToLower()))) && !item.Value.IsDirectory)
                                   .Select(item => item.Value.FileName)
                                   .ToList();
                    }

                    // No matching file still counts as success: nothing is extracted and true is
                    // returned.
                    if (fileList.Count() > 0)
                    {
                        try
                        {
                            archive.ExtractItems(fileList, targetDirectory);
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Extracts the Suite Installer package.
        /// </summary>
        /// <param name="file">Full path to the package file</param>
        /// <param name="targetDirectory">Folder to extract to</param>
        public static bool ExtractSuitPackageFiles(string file, string targetDirectory,  ExeType exeType)
        {
            // Any exception from an extractor is logged and turned into false.
            try
            {
                // Cases that return directly judge success by exit code alone. Cases that break
                // when their extractor fails, and installer types with no case, fall through to
                // generic archive extraction.
                switch (exeType)
                {
                    case ExeType.SuiteInstallShield:
                        // The quoted installer path and its arguments form one command string, and
                        // the run may last up to RunExe's wait limit of 1000000 ms.
                        return RunExe(string.Format("\"{0}\" /silent /stage_only ISRootStagePath=\"{1}\"", file, targetDirectory), 1000000) == 0;
                    case ExeType.WixBurn:
                        if (ExtractWixBurnExe(file, targetDirectory))
                        {
                            return true;
                        }
                        break;
                    case ExeType.InnoSetup:
                        if (ExtractInnoSetupExe(file, targetDirectory))
                        {
                            return true;
                        }
                        break;
                    case ExeType.WiseScript:
                        string extractArgument = "/s /x " + targetDirectory;
                        // The installer itself is run with the extraction arguments and an empty
                        // working directory; exit code 0 counts as success.
                        return RunExe(file, 1000000, arguments: extractArgument) == 0;
                    case ExeType.InstallAnywhere:
                        if(ExtractInstallAnywhereExe(file, targetDirectory))
                        {
                            return true;
                        }
                        break;
                    case ExeType.AdvancedInstaller:
                        return RunExe(string.Format("\"{0}\" /extract \"{1}\"", file, targetDirectory), 1000000) == 0;
                }
                
                // Two string arguments select the zipVersion overload with its defaults.
                return ExtractFiles(file, targetDirectory);

            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(string.Format("Failed to extract the Suite Exe. {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Extracts the files from the InstallAnywhere Setup
        /// </summary>
        /// <param name="filePath">Path of the setup file.</param>
        /// <param name="targetDirectory">Directory to store the extracted files.</param>
        /// <returns>True if extraction succeeds, False otherwise.</returns>
        public static bool ExtractInstallAnywhereExe(string filePath, string targetDirectory)
        {
            // The carved package is written inside the target folder through a backslash-joined
            // path.
            string packageEmbedded = targetDirectory + @"\IAPackage.zip";

            try
            {
                int offSet;
                byte[] buffer;
                string executeZipPath;
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The whole installer is read into memory so the marker search and the
                    // carve-out use one buffer.
                    buffer = new byte[stream.Length];
                    stream.Seek(0, SeekOrigin.Begin);
                    if (stream.Read(buffer, 0, buffer.Length) <= 0)
                    {
                        return false;
                    }
                    offSet = GetBufferOffSet(stream, buffer);
                    // -1 means the marker was not found, so nothing is written.
                    if (offSet == -1)
                    {
                        return false;
                    }
                }
                // CreateNew throws when IAPackage.zip already exists, and the catch turns that
                // into false.
                using (var stream = new FileStream(packageEmbedded, FileMode.CreateNew))
                {
                    using (var writer = new BinaryWriter(stream))
                    {
                        writer.Write(buffer, offSet, buffer.Length - offSet);
                    }
                }

                // Unpacks in stages: the carved package into the target, then
                // InstallerData\Execute.zip into an ExecuteZip subfolder. Only if that archive
                // exists does Disk1\InstData\Resource1.zip follow, back into the target.
                // ZipFile.ExtractToDirectory throws on files that already exist, which also ends
                // in false.
                ZipFile.ExtractToDirectory(packageEmbedded, targetDirectory);
                executeZipPath = targetDirectory + @"\InstallerData\Execute.zip";
                if (File.Exists(executeZipPath))
                {
                    ZipFile.ExtractToDirectory(executeZipPath, targetDirectory+@"\ExecuteZip");
                    var resource1Zip = targetDirectory + @"\InstallerData\Disk1\InstData\Resource1.zip";
                    if(File.Exists(resource1Zip))
                    {
                        ZipFile.ExtractToDirectory(resource1Zip, targetDirectory);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the offset where the client files are appended.
        /// </summary>
        /// <param name="stream">Stream of the setup Exe.</param>
        /// <param name="buffer">Buffer of the setup Exe.</param>
        /// <returns>returns the Offset of the client files.</returns>
        private static int GetBufferOffSet(FileStream stream, byte[] buffer)
        {
            byte[] searchData = Encoding.UTF8.GetBytes(@"Windows\install.exe");
            // Byte-by-byte search for the first occurrence of the marker: a match starting at
            // index 5000 yields offset 6024, from which the caller copies to the end of the
            // buffer.
            for (int i = 0; i <= buffer.Length - searchData.Length; i++)
            {
                if (buffer[i] == searchData[0])
                {
                    int j = 1;
                    while (j < searchData.Length && buffer[i + j] == searchData[j])
                    {
                        j++;
                    }

                    if (j == searchData.Length) // Match found
                    {
                        return i + 1024; //1024 is the padding added before installer files.
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// zipVersion 0 uses ArchiveFile's two-argument constructor; any other value passes
        /// zipVersion and isSubArchiveExtractionRequired on. Only an exception produces false.
        /// </summary>
        public static bool ExtractFiles(string filePath, string targetDirectory, int zipVersion = 0, bool isSubArchiveExtractionRequired = false)
        {

            try
            {
                var archiveFile = zipVersion == 0
                                     ? new ArchiveFile(filePath, ExtractMessageCallback)
                                     : new ArchiveFile(filePath, ExtractMessageCallback, zipVersion,
                                                       isSubArchiveExtractionRequired);
                using (archiveFile)
                {
                    if (archiveFile.IsValid)
                    {
                        archiveFile.ExtractAll(targetDirectory);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(string.Format("Failed to extract the package. {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Extracts the WixBurn Package
        /// </summary>
        public static bool ExtractWixBurnExe(string file, string targetDirectory)
        {
            // Wix.dll is expected in the folder of the executing assembly; if it is missing,
            // ValidateToolPath logs that and the method ends.
            string dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Wix.dll");
            if (!ValidateToolPath(dllPath))
            {
                return false;
            }

            try
            {
                // If the type is absent, unbindType is null and the next call throws; the catch
                // logs that and returns false.
                Type unbindType = Assembly.LoadFile(dllPath).GetType("Microsoft.Tools.WindowsInstallerXml.Unbinder");
                MethodInfo method = unbindType.GetMethod("Unbind");

                object obj = Activator.CreateInstance(unbindType);
                // Arguments go positionally: the file, the Bundle output type and the target
                // folder.
                method.Invoke(obj, new object[] { file, OutputType.Bundle, targetDirectory});
                return true;
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(string.Format("Failed to extract the WixBurn Suite Exe. {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Extracts the InnoSetup Package
        /// </summary>
        public static bool ExtractInnoSetupExe(string file, string targetDirectory)
        {
            // The tool is expected beside the executing assembly, like Wix.dll.
            string innoExtractionTool = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "innounp.exe");
            if (!ValidateToolPath(innoExtractionTool))
            {
                return false;
            }
            
            try
            {
                // The target folder is appended to the -d switch without a space; a nonzero exit
                // code is thrown so the catch logs it like any other failure.
                if (RunExe(string.Format("\"{0}\" \"{1}\" -x -d\"{2}\"", innoExtractionTool, file, targetDirectory), 1000000) != 0)
                {
                    throw new ArgumentException("Failed to extract Inno Setup Installer");
                }

                return true;

            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(string.Format("Failed to extract the Inno Setup Suite Exe. {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Extract Wise Script package files
        /// </summary>
        public static bool ExtractWiseScriptExe(string file, string targetDirectory)
        {
            // Works in two steps: the helper tool unpacks into targetDirectory, then, only if it
            // exited 0, 00000000.BAT in that folder runs with the folder as working directory. A
            // nonzero code from either step is thrown, logged and returned as false.
            int exitCode = 0;
            string wiseScriptExtractionTool = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "E_WISE_W.exe");
            if (!ValidateToolPath(wiseScriptExtractionTool))
            {
                return false;
            }

            try
            {
                // The third argument is the working directory; an empty string keeps the default.
                exitCode = RunExe(string.Format("\"{0}\" \"{1}\" \"{2}\"", wiseScriptExtractionTool, file, targetDirectory), 1000000, string.Empty);
                if (exitCode == 0)
                {
                    exitCode = RunExe(string.Format("\"{0}\"", Path.Combine(targetDirectory, "00000000.BAT")), 1000000, targetDirectory);
                }
                if (exitCode != 0)
                {
                    throw new Exception(string.Format("Failed to extract Wise Script Suite Exe:{0}", file));
                }
                return true;
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Logs the missing tool's file name and full path; returns true only when the file exists.
        /// </summary>
        public static bool ValidateToolPath(string toolPath)
        {
            if (!File.Exists(toolPath))
            {
                DaemonLogger.Log.Error(string.Format("Unable to find {0} at location {1}",Path.GetFileName(toolPath), toolPath));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes every character from Path.GetInvalidFileNameChars, which on Windows includes
        /// both path separators, so a nested path collapses into one name.
        /// </summary>
        public static string GetCleanPath(string path)
        {
            return Path.GetInvalidFileNameChars().Aggregate(path, (current, c) => current.Replace(c.ToString(), string.Empty));
        }

        /// <summary>
        /// Success means the process wrote nothing to standard error; the exit code is not
        /// consulted. Any stderr text comes back in failureMessage with false, and a start failure
        /// is logged and reported the same way.
        /// </summary>
        public static bool RunExe(string sExe, out string failureMessage, string arguments = "", bool bShellExecute = false)
        {
            failureMessage = string.Empty;
            var startinfo = new ProcessStartInfo
            {
                CreateNoWindow = true,
                UseShellExecute = bShellExecute,
                FileName = sExe,
                WindowStyle = ProcessWindowStyle.Normal,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            try
            {
                var process = Process.Start(startinfo);
                // Standard error is read asynchronously while standard output is drained
                // synchronously, so neither redirected pipe can fill and stall the child while the
                // other is read; the stdout text is discarded.
                var errorTask = process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                var error = errorTask.Result;

                if (!string.IsNullOrEmpty(error))
                {
                    failureMessage = error;
                    return string.IsNullOrEmpty(failureMessage);
                }
                return true;
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(ex.Message);
                failureMessage = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Starts the process and polls every 20 s, so even one that exits at once is reported only
        /// after the first tick. nWait is in milliseconds: with 1000000, the 50th tick reaches
        /// exactly 1000000, which is not greater, so the kill comes after the 51st, at 1020000 ms.
        /// Returns the exit code, a fixed code after a kill, or 5 when starting throws.
        /// </summary>
        public static int RunExe(string sExe, int nWait, string workingDirectory = "", string arguments = "", bool bShellExecute = false)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo
                                             {
                                                 CreateNoWindow = true,
                                                 UseShellExecute = bShellExecute,
                                                 FileName = sExe,
                                                 WindowStyle = ProcessWindowStyle.Hidden,
                                                 Arguments = arguments,
                                             };
            // An empty workingDirectory keeps ProcessStartInfo's default.
            startinfo.WorkingDirectory = workingDirectory.Length > 0 ? workingDirectory : startinfo.WorkingDirectory;

            try
            {
                var process  = Process.Start(startinfo);
                var timePassed = 0;
                var tickTime = 20000;
                var processTimeOut = false;
                while (!processTimeOut)
                {
                    System.Threading.Thread.Sleep(tickTime);
                    timePassed += tickTime;
                    if (process.HasExited)
                    {
                        return process.ExitCode;
                    }
                    if (timePassed > nWait)
                    {
                        processTimeOut = true;
                    }
                }

                process.Kill();
                return 0x5b4;
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(ex.Message);
            }
            return 5;
        }

        /// <summary>
        /// Only the first 1 MiB is inspected; an empty file or a read error yields LegacyInstaller.
        /// </summary>
        public static ExeType GetExePackageType(string fileName)
        {
            const int chunkSize = 1048576;//Equal to 1024 * 1024 OR 2^20
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var buffer = new byte[chunkSize];
                    stream.Seek(0, SeekOrigin.Begin);
                    int bytesRead;
                    if ((bytesRead = stream.Read(buffer, 0, chunkSize)) > 0)
                    {
                        return ProcessChunk(buffer, bytesRead);
                    }

                }
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(string.Format("Unable to Identify the exe type. {0}", ex));
                return ExeType.LegacyInstaller;
            }
            return ExeType.LegacyInstaller;
        }

        private static ExeType ProcessChunk(byte[] buffer, int bytesRead)
        {
            try
            {
                InitializeSearchData();
                // The buffer is decoded as UTF-8 and scanned for the first keyword it contains. No
                // match gives a null phrase id, which GetEnumFromDescription turns into
                // LegacyInstaller.
                return GetEnumFromDescription(trieKeywords.Search(Encoding.UTF8.GetString(buffer)), ExeType.LegacyInstaller);
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.Error(string.Format("Error while identifying the exe type : {0}", ex));
                return ExeType.LegacyInstaller;
            }
        }

        #region Data Initialization

        /// <summary>
        /// Builds the shared trie on first use only. Keys must be lowercase because Trie.Search
        /// lowercases the scanned text but not the keys. Each value is a phrase id that is later
        /// matched against the ExeType descriptions.
        /// </summary>
        public static Trie InitializeSearchData()
        {
            if (trieKeywords == null)
            {
                trieKeywords = new Trie();
                trieKeywords.Insert("installshield", DaemonConstants.InstallShieldInstaller);
                trieKeywords.Insert("installscript", DaemonConstants.InstallScriptInstaller);
                trieKeywords.Insert("nullsoft install system", DaemonConstants.NullsoftInstaller);
                trieKeywords.Insert("wise0132.dll", DaemonConstants.WiseScriptInstaller);
                trieKeywords.Insert("wixburn", DaemonConstants.WiXBurnInstaller);
                trieKeywords.Insert("inno setup", DaemonConstants.InnoSetupInstaller);
                trieKeywords.Insert("installanywhere", DaemonConstants.InstallAnywhereInstaller);
                trieKeywords.Insert("http://www.advancedinstaller.com0", DaemonConstants.Advanced);
            }
            return trieKeywords;
        }


        /// <summary>
        /// Scans the type's public fields in declaration order and returns the first whose
        /// Description contains the given text, ignoring case. Containment, not equality, decides,
        /// so a text found in several descriptions resolves to the earliest member. Null or empty
        /// text, or no match, returns defaultValue; fields without the attribute are skipped.
        /// </summary>
        public static T GetEnumFromDescription<T>(string description, T defaultValue = default(T))
        {
            if (!string.IsNullOrEmpty(description))
            {
                var enumType = typeof (T);

                foreach (var field in enumType.GetFields())
                {
                    var attrib =
                        field.GetCustomAttributes(typeof (DescriptionAttribute), false) as DescriptionAttribute[];
                    if (attrib != null && attrib.Length > 0 &&
                        attrib[0].Description.IndexOf(description, 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        return (T) Enum.Parse(enumType, field.Name);
                    }
                }
            }
            return defaultValue;
        }
        #endregion

    }
}
