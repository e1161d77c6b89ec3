/*
 * Runs a packaging executable expected beside this assembly to turn a setup file and its folder
 * into an .intunewin package, then optionally renames the result. ConvertPackage picks the input
 * and output folders, builds the command line and hands it to RunConversionProcess.
 * RunConversionProcess polls the child process until it exits or a time limit passes. The returned
 * package path can then be given to RenameSpsIntuneFile. Errors at each level are rethrown as a
 * plain Exception that keeps only the inner message.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace IntuneWinConverter
{
    public class Converter
    {

        /// <summary>
        /// Three layouts decide the folders. With no root and no extract file, the primary file's
        /// directory is the input. With an extract file, that path is the input and setupFile
        /// replaces primaryFile. With a root, the root is the input and primaryFile is made
        /// relative to it.
        /// </summary>
        public string ConvertPackage(string primaryFile, string extractFile, string setupFile, string rootSourceFolder = null)
        {
            try
            {
                string inputFolder;
                string outputFolder;
                if (rootSourceFolder == null)
                {
                    if (string.IsNullOrEmpty(extractFile))
                    {
                        // If no extractFile is provided, use the directory of the primaryFile
                        inputFolder = Path.GetDirectoryName(primaryFile);
                        outputFolder = Path.Combine(inputFolder, "Output");
                    }
                    else
                    {
                        // Use the full path of the extractFile as the input folder
                        inputFolder = Path.GetFullPath(extractFile);
                        primaryFile = setupFile;
                        outputFolder = Path.Combine(Path.GetDirectoryName(extractFile), "Output");
                    }
                }
                else
                {
                    inputFolder = rootSourceFolder;
                    // GetDirectoryName drops the last path segment, so a root of C:\src gives
                    // C:\Output, while C:\src\ gives C:\src\Output.
                    outputFolder = Path.Combine(Path.GetDirectoryName(rootSourceFolder), "Output");
                    // Ensure the output directory exists
                    if (!Directory.Exists(outputFolder))
                    {
                        Directory.CreateDirectory(outputFolder);
                    }

                    // Normalize the source folder path to end with a single separator
                    string cleanedSourceFolder = inputFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

                    // If primaryFile starts with source folder (after normalization), strip that part
                    if (primaryFile.StartsWith(cleanedSourceFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        primaryFile = primaryFile.Substring(cleanedSourceFolder.Length);
                    }
                }


                var arguments = "-c " + "\"" + inputFolder + "\"" + " -s " + "\"" + primaryFile + "\"" + " -o " + "\"" + outputFolder + "\"" + " -q";

                var filePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "IntuneWinAppUtil.exe");

                // The wait limit is in milliseconds; with 20-second polls it allows about 17
                // minutes.
                int conversionResult = RunConversionProcess(filePath, 1000000, "", arguments);

                if (conversionResult != 0)
                {
                    throw new ArgumentException("Failed to convert to intunewin. Return Code: " + conversionResult);
                }

                // The name is rebuilt from the setup file, so C:\pkg\setup.msi yields
                // C:\pkg\Output\setup.intunewin; the file's existence is not checked.
                return Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(primaryFile) + ".intunewin");
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to Convert to Intune Win Package. " + ex.Message);
            }
        }

        /// <summary>
        /// Starts sExe with a hidden window and checks it every 20 seconds, returning its exit code
        /// once it has finished. The first check comes only after a full interval, so even a fast
        /// run takes 20 seconds.
        /// </summary>
        public static int RunConversionProcess(string sExe, int nWait, string workingDirectory = "", string arguments = "")
        {
           
            ProcessStartInfo oInfo = new ProcessStartInfo()
            {
                CreateNoWindow = false,
                FileName = sExe,
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = arguments
            };
            // An empty workingDirectory keeps the default from ProcessStartInfo.
            oInfo.WorkingDirectory = (workingDirectory.Length > 0) ? workingDirectory : oInfo.WorkingDirectory;
            try
            {
                System.Diagnostics.Process proc = System.Diagnostics.Process.Start(oInfo);
                int elapsedMs = 0;
                int pollIntervalMs = 20000;
                bool bExit = false;

                // Timeout trace: with nWait 1,000,000, elapsed equals 1,000,000 after 50 polls,
                // which is not greater, so a 51st poll at 1,020,000 ends the loop; the process is
                // then killed and the timeout constant is returned.
                while (!bExit)
                {
                    Thread.Sleep(pollIntervalMs);
                    elapsedMs += pollIntervalMs;
                    if (proc.HasExited)
                    {
                        return proc.ExitCode;
                    }
                    else if (elapsedMs > nWait)
                    {
                        bExit = true;
                    }
                }
                proc.Kill();
                return Constants.OPERATION_TIMEOUT_PERIOD_EXPIRED_CODE;

            }
            catch(Exception ex)
            {
                throw new Exception("Failed RunConversionProcess. " + ex.Message);
            }
        }

        /// <summary>
        /// Renames the file in its own folder to the given base name while keeping the extension,
        /// e.g. C:\out\setup.intunewin with App1 becomes C:\out\App1.intunewin. An empty name or a
        /// missing source file returns an empty string.
        /// </summary>
        public string RenameSpsIntuneFile(string sourceFile, string fileNameTobeRenamed)
        {
            if (string.IsNullOrEmpty(fileNameTobeRenamed))
            {
                return String.Empty;
            }

            string destinationFile;

            var fi = new FileInfo(sourceFile);

            if (fi.Exists)
            {
                try
                {
                    string destinationFileName = fileNameTobeRenamed + Path.GetExtension(sourceFile);
                    string destinationFilePath = Path.Combine(Path.GetDirectoryName(sourceFile), destinationFileName);

                    // The target name is already the file's own name, so there is nothing to move.
                    if (string.Equals(Path.GetFullPath(destinationFilePath), fi.FullName, StringComparison.OrdinalIgnoreCase))
                    {
                        return destinationFilePath;
                    }

                    // Any existing file at the target is deleted first so that the move does not
                    // fail on a name clash.
                    if (File.Exists(destinationFilePath))
                    {
                        File.Delete(destinationFilePath);
                    }

                    fi.MoveTo(destinationFilePath);

                    destinationFile = destinationFilePath;

                }
                catch (Exception ex)
                {
                    throw new Exception("Failed to rename Package. " + ex.Message);
                }
            }
            else
            {
                return String.Empty;
            }

            return destinationFile;
        }
    }
}
