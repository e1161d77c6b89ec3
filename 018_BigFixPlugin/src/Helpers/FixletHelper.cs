/*
 * Builds the BigFix fixlet pieces from SVM task data: the title, the description, the relevance
 * clauses, the severity and the action script. It also reads fields from the server's XML replies.
 * CreateRelevanceRules combines up to four clauses. Each clause is built by string concatenation,
 * from registry Uninstall-key checks, file version checks, an architecture check and a disk space
 * check. The action script generators combine prefetch commands that the caller supplies with a
 * launch line and a restart directive. The restart directive is named from the same package title
 * that the fixlet uses. The FileUpload readers pull name, size, hashes and URL from an upload
 * reply so that GenerateUploadFilePrefetchCmd can build a prefetch line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using BigFixPlugin.Models;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix;

namespace BigFixPlugin.Helpers
{
    static class FixletHelper
    {
        #region SVM Task Data Extension Methods

        /// <summary>
        /// PackageName wins when it is set. Otherwise the title is built from its parts, and the
        /// publisher is left out when it is "Unknown Vendor". For example, "Unknown Vendor", "Tool"
        /// and "2.1" give "Tool 2.1". PackagePublisher is trimmed before the comparison.
        /// </summary>
        internal static string GetPackageTitle(this SvmTaskData svmTaskData)
        {
            if (string.IsNullOrEmpty(svmTaskData.PackageName))
            {
                if (svmTaskData.PackagePublisher.Trim() == "Unknown Vendor")
                    return String.Format("{0} {1}", svmTaskData.ProductName, svmTaskData.PatchedVersion);
                else
                    return String.Format("{0} {1} {2}", svmTaskData.PackagePublisher, svmTaskData.ProductName, svmTaskData.PatchedVersion);
            }

            return svmTaskData.PackageName;
        }

        internal static string GetPackageDescription(this SvmTaskData svmTaskData)
        {
            // When no description is given, it falls back to "This fixlet installs " followed by
            // the package title.
            return (string.IsNullOrEmpty(svmTaskData.PackageDescription) ?
                        String.Format("This fixlet installs {0}", svmTaskData.GetPackageTitle())
                        : svmTaskData.PackageDescription);
        }

        internal static IList<string> CreateRelevanceRules(this SvmTaskData svmTaskData, string mainExe, long iDownloadSize)
        {
            // The clauses keep this order, and empty ones are dropped. The architecture and disk
            // space clauses are never empty. The two version clauses are empty for package types
            // they do not handle, such as Custom.
            return new List<string>()
            {
                svmTaskData.CreateArchitectureRelevanceRule(),
                svmTaskData.CreateNotYetPatchedRelevanceRule(mainExe),
                svmTaskData.CreateOlderVersionPresentRelevanceRule(mainExe),
                CreateDiskSpaceRelevanceRule(iDownloadSize)
            }.Where(d => !string.IsNullOrEmpty(d)).ToList();
        }

        internal static string CreateArchitectureRelevanceRule(this SvmTaskData svmTaskData)
        {
            // "only32" maps to a 32-bit-only rule only for non-VPM packages. A VPM "only32"
            // package falls through to the default, which allows either architecture.
            switch (svmTaskData.Architecture)
            {
                case "only32" when svmTaskData.IsVpmPackage is false:
                    return "x32 of operating system";
                case "only64":
                    return "x64 of operating system";
                default:
                    return "(x32 of operating system) OR (x64 of operating system)";
            }
        }

        internal static string CreateNotYetPatchedRelevanceRule(this SvmTaskData svmTaskData, string mainExe)
        {
            // AgentDeployment is relevant only while its product-code key under the
            // Updates\Installed registry path is absent. Surrounding braces are trimmed from the
            // product code, so "{ABC}" becomes "ABC".
            if (svmTaskData.PackageType == SpsPackageType.AgentDeployment)
            {
                return "not exists keys \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Galmevik\\Updates\\Installed\\" + svmTaskData.ProductCode.Trim(new char[] { '{', '}' }) + "\" of " + svmTaskData.GetRegPkgArchRule() + "\n";
            }
            else if (svmTaskData.PackageType == SpsPackageType.Install)
            {
                var targetFile = svmTaskData.GetTargetFileName();

                // Install packages are relevant unless an Uninstall entry already matches: its
                // DisplayName contains ProductName, or its DisplayIcon contains the target file
                // name, and its DisplayVersion is at or above PatchedVersion.
                var strRelevance = "not exists keys whose((value \"DisplayName\" of it as string contains \""
                        + svmTaskData.ProductName + "\"";

                if (!string.IsNullOrEmpty(targetFile))
                {
                    strRelevance += " OR value \"DisplayIcon\" of it as string contains \""
                        + targetFile + "\"";
                }

                strRelevance += ") AND value \"DisplayVersion\" of it as string >= \""
                        + svmTaskData.PatchedVersion + "\") of keys \"HKLM\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\" of " + svmTaskData.GetRegPkgArchRule() + "\n";

                // Non-VPM packages with a product code must also lack the Updates\Installed key.
                // The extra clause is joined to the first one with AND.
                if (svmTaskData.IsVpmPackage is false && !string.IsNullOrEmpty(svmTaskData.ProductCode))
                {
                    strRelevance += " AND\n" + "not exists keys \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Galmevik\\Updates\\Installed\\" + svmTaskData.ProductCode.Trim(new char[] { '{', '}' }) + "\" of " + svmTaskData.GetRegPkgArchRule() + "\n";
                }
                return strRelevance;
            }

            return String.Empty;
        }

        internal static string CreateOlderVersionPresentRelevanceRule(this SvmTaskData svmTaskData, string mainExe)
        {
            // Always-installable packages get no "older version present" clause, so only the not-yet-patched rule
            // and the other rules gate them.
            if (svmTaskData.PackageType == SpsPackageType.Install && !svmTaskData.IsAlwaysInstallable)
            {
                var targetFile = svmTaskData.GetTargetFileName();

                // This is the mirror image of the not-yet-patched rule. It needs a matching
                // Uninstall entry whose DisplayVersion is below PatchedVersion.
                var strRelevance = "exists keys whose((value \"DisplayName\" of it as string contains \""
                        + svmTaskData.ProductName + "\"";

                if (!string.IsNullOrEmpty(targetFile))
                {
                    strRelevance += " OR value \"DisplayIcon\" of it as string contains \""
                        + targetFile + "\"";
                }
                strRelevance += ") AND value \"DisplayVersion\" of it as string < \""
                        + svmTaskData.PatchedVersion + "\") of keys \"HKLM\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\" of "
                        + svmTaskData.GetRegPkgArchRule() + "\n";

                string fileCreationStr = svmTaskData.CreateFileRelevanceRule();

                // When the package has file paths, the file version clauses are OR-ed in. An older
                // file on disk then makes the fixlet relevant even without a registry entry.
                if (!String.IsNullOrEmpty(fileCreationStr))
                    strRelevance += " OR\n" + fileCreationStr;

                return strRelevance;
            }
            else if (svmTaskData.PackageType == SpsPackageType.Uninstall)
            {
                // Uninstall packages rely only on the file version clauses. They are empty when
                // PackagePaths gives no usable paths.
                return svmTaskData.CreateFileRelevanceRule();
            }

            return String.Empty;
        }

        internal static string CreateFileRelevanceRule(this SvmTaskData svmTaskData)
        {
            // Paths are compared without regard to case, so the same path given twice, or reached
            // through two entries, yields one clause.
            HashSet<string> targetFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var fp in svmTaskData.PackagePaths)
            {
                // A path with no Csidls is used as written, quoted as a literal.
                if (fp.Csidls == null || fp.Csidls.Count() == 0)
                {
                    targetFiles.Add("\"" + fp.FilePath + "\"");
                    continue;
                }

                // Each recognised Csidl value adds one clause that prefixes the path with an
                // environment variable. Values not listed here add nothing, so a path whose Csidls
                // are all unrecognised produces no clause.
                foreach (var csidl in fp.Csidls) //Csidl values
                {
                    if (csidl == 26) //APPDATA
                        targetFiles.Add("(value of variable \"APPDATA\" of environment & \"" + fp.FilePath + "\")");
                    else if (csidl == 28) //LOCAL_APPDATA
                    {
                        targetFiles.Add("(value of variable \"LOCALAPPDATA\" of environment & \"" + fp.FilePath + "\")");
                    }
                    else if (csidl == 36) //WINDOWS
                    {
                        targetFiles.Add("(value of variable \"SYSTEMROOT\" of environment & \"" + fp.FilePath + "\")");
                    }
                    else if (csidl == 38) //PROGRAMFILES
                    {
                        targetFiles.Add("(value of variable \"ProgramFiles\" of environment & \"" + fp.FilePath + "\")");
                    }
                    else if (csidl == 40) //USERPROFILE
                    {
                        targetFiles.Add("(value of variable \"USERPROFILE\" of environment & \"" + fp.FilePath + "\")");
                    }
                    else if (csidl == 42)
                    {
                        targetFiles.Add("(value of variable \"ProgramFiles(x86)\" of environment & \"" + fp.FilePath + "\")");
                    }
                }
            }

            string fileRelevanceRule = "";

            foreach (var filePath in targetFiles)
            {
                if (!string.IsNullOrEmpty(fileRelevanceRule))
                    fileRelevanceRule += "\n OR \n";

                // Each clause needs the file to exist and its version to fall in the range from
                // MinimumVersion (inclusive) up to PatchedVersion (exclusive). For example, with
                // 1.0 and 2.0, a file at version 1.5 matches and one at 2.0 does not.
                fileRelevanceRule += "((exists file " + filePath + ") AND \n"
                    + String.Format("(version of file {0} >= \"{1}\") AND \n", filePath, svmTaskData.MinimumVersion)
                    + "(version of file " + filePath + " < \"" + svmTaskData.PatchedVersion + "\")"
                    + svmTaskData.GetFilePkgArchRule(filePath) + ")";
            }

            return fileRelevanceRule;
        }

        internal static string GetTargetFileName(this SvmTaskData svmTaskData)
        {
            // Returns the last path segment of the first non-empty FilePath; for example,
            // "App\\tool.exe" gives "tool.exe". It returns an empty string when PackagePaths has
            // no such entry.
            foreach (var fp in svmTaskData.PackagePaths)
            {
                if (!string.IsNullOrEmpty(fp.FilePath))
                    return Path.GetFileName(fp.FilePath);
            }

            return string.Empty;
        }

        internal static string GetFilePkgArchRule(this SvmTaskData svmTaskData, string rulePath)
        {
            // The search starts at index 1, so any match returns 1 or more and the "> 0" test only
            // checks that "Program Files\\" occurs. That skips a match at index 0, but every path
            // built above starts with a quote or a parenthesis. For a 32-bit-only package system
            // on a both-architecture package, a Program Files path then also requires a 32-bit OS.
            if (svmTaskData.PackageSystem == "only32" &&
                svmTaskData.Architecture == "both32and64" &&
                rulePath.IndexOf("Program Files\\", 1, StringComparison.OrdinalIgnoreCase) > 0)
            {
                return " AND (x32 of operating system)";
            }

            return string.Empty;
        }

        internal static string GetRegPkgArchRule(this SvmTaskData svmTaskData)
        {
            // Returns the same constant for every package. It checks both the 32-bit and the
            // 64-bit registry views.
            return "(x32 registries ; x64 registries)";
        }

        internal static string CreateDiskSpaceRelevanceRule(long iMediaSize)
        {
            // The required free space on drive C: is four times the download size; for example, a
            // size of 1000 gives "free space of drive \"c:\" > 4000". The value is used as given,
            // with no unit conversion.
            return "free space of drive \"c:\" > " + (iMediaSize * 4).ToString();
        }

        internal static string GetPriority(this SvmTaskData svmTaskData)
        {
            // AgentDeployment is always "Normal". Other types map Criticality 1 to 5 onto
            // Critical, Important, Moderate, Low and Normal, and any other value gives
            // "Undefined".
            if (svmTaskData.PackageType == SpsPackageType.AgentDeployment)
                return "Normal";

            return svmTaskData.Criticality == 1 ? "Critical" :
                        svmTaskData.Criticality == 2 ? "Important" :
                        svmTaskData.Criticality == 3 ? "Moderate" :
                        svmTaskData.Criticality == 4 ? "Low" :
                        svmTaskData.Criticality == 5 ? "Normal" :
                        "Undefined";
        }

        internal static string GenerateSpsActionScript(this SvmTaskData svmTaskData, string SPSexe, string sPreFetch_SPSexe, string sPreFetch_AppChkVBS, bool bLogging)
        {
            string sLaunch = "wait \"__Download\\" + SPSexe + "\"";
            string sMakeLogFolder = "";

            if (bLogging)
            {
                // The log file takes its name from the SPS executable without its extension; for
                // example, "Setup.exe" logs to Setup.log in that folder. The script creates the
                // folders one level at a time, parent first, before the launch line runs.
                string logFilename = @"C:\ProgramData\BigFix\Welrotec\" + Path.GetFileNameWithoutExtension(SPSexe) + ".log";
                sLaunch += " -d \"" + logFilename + "\" -v";
                sMakeLogFolder = "// Create a folder for the log file.\nif {not exists folder \"C:\\ProgramData\\BigFix\"}\n    folder create \"C:\\ProgramData\\BigFix\"\nendif\nif {not exists folder \"C:\\ProgramData\\BigFix\\Welrotec\"}\n    folder create \"C:\\ProgramData\\BigFix\\Welrotec\"\nendif\n\n";
            }

            // Order matters: both prefetch commands come first, then the log folders, the launch
            // and the restart directive. The "wait" launch blocks until the program exits, so the
            // restart directive comes after the install.
            return "// Download the update program files.\n"
                    + sPreFetch_AppChkVBS + "\n"
                    + sPreFetch_SPSexe + "\n\n"
                    + sMakeLogFolder
                    + "// Launch the update program.\n"
                    + sLaunch + "\n\n"
                    + svmTaskData.GenerateRebootActionScript() + "\n\n";
        }

        internal static string GenerateVpmActionScript(this SvmTaskData svmTaskData, string sMainProgram, string sPreFetch)
        {
            string sLaunch;

            // MSI files go through msiexec. When no install arguments are given, they default to a
            // quiet, no-restart install. Other programs run with the given arguments, or with
            // none.
            if (sMainProgram.EndsWith(".msi", StringComparison.OrdinalIgnoreCase))
            {
                sLaunch = "wait msiexec.exe /i \"__Download\\" + sMainProgram + "\"";
                sLaunch +=
                        !string.IsNullOrEmpty(svmTaskData.InstallCommandArgs)
                            ? " " + svmTaskData.InstallCommandArgs
                            : " /q /norestart";
            }
            else
            {
                sLaunch = "wait \"__Download\\" + sMainProgram + "\"";
                if (!string.IsNullOrEmpty(svmTaskData.InstallCommandArgs))
                    sLaunch += " " + svmTaskData.InstallCommandArgs;
            }

            return "// Download the update program file.\n"
                    + sPreFetch + "\n\n"
                    + "// Launch the update program.\n"
                    + sLaunch + "\n\n"
                    + svmTaskData.GenerateRebootActionScript() + "\n\n";
        }

        internal static string GenerateRebootActionScript(this SvmTaskData svmTaskData)
        {
            // When RebootRequired is true, the directive states that a restart is required. When
            // it is false, it only states that a restart may be required.
            return !svmTaskData.RebootRequired
                        ? "// Check whether the machine needs to be restarted.\n"
                        + "action may require restart \"" + GetCleanName(svmTaskData.GetPackageTitle()) + "\""
                        : "// Update the restart status for the computer.\n"
                        + "action requires restart \"" + GetCleanName(svmTaskData.GetPackageTitle()) + "\"";
        }

        #endregion

        #region FileUpload Method Extensions

        internal static string GenerateUploadFilePrefetchCmd(this XDocument xmlData)
        {

            // Builds a prefetch line from the upload reply, with fields in this order: name, sha1,
            // size, URL, sha256. A missing element gives null, which string.Format writes as an
            // empty string.
            return string.Format("prefetch \"{0}\" sha1:{1} size:{2} {3} sha256:{4}",
                    xmlData.GetFileUploadName(), // File Name
                    xmlData.GetFileUploadSha1(), // SHA1
                    xmlData.GetFileUploadSize(), // Size
                    xmlData.GetFileUploadUrl(), // URL
                    xmlData.GetFileUploadSha256()); // SHA-256
        }
        internal static string GetFileUploadName(this XDocument xmlData)
        {
            // The XPath is relative to the document node, so it matches a BESAPI root element.
            // Only the text after the last "/" of Name is kept; for example, "a/b/setup.exe" gives
            // "setup.exe". A null document gives null.
            XElement fileNameNode = xmlData?.XPathSelectElement("BESAPI/FileUpload/Name");
            return fileNameNode?.Value.Split('/').Last();
        }
        internal static string GetFileUploadUrl(this XDocument xmlData)
        {
            XElement urlNode = xmlData?.XPathSelectElement("BESAPI/FileUpload/URL");
            return urlNode?.Value;
        }

        internal static string GetFileUploadSize(this XDocument xmlData)
        {
            XElement sizeNode = xmlData?.XPathSelectElement("BESAPI/FileUpload/Size");
            return sizeNode?.Value;
        }

        internal static string GetFileUploadSha1(this XDocument xmlData)
        {
            XElement sha1Node = xmlData?.XPathSelectElement("BESAPI/FileUpload/SHA1");
            return sha1Node?.Value;
        }

        internal static string GetFileUploadSha256(this XDocument xmlData)
        {
            XElement sha256Node = xmlData?.XPathSelectElement("BESAPI/FileUpload/SHA256");
            return sha256Node?.Value;
        }
        internal static string GetFixletID(this XDocument xmlData)
        {
            // Reads the ID that the server assigns to the fixlet in its reply. It returns null
            // when the element is missing.
            XElement fixletIdNode = xmlData?.XPathSelectElement("BESAPI/Fixlet/ID");
            return fixletIdNode?.Value;
        }

        internal static bool WelrotecSiteExists(this XDocument xmlData) 
        {
            // True only when a custom site named exactly "Welrotec" (case-sensitive) is listed.
            return xmlData.XPathSelectElements("/BESAPI/CustomSite/Name").Where(d => d.Value == "Welrotec")?.Any() ?? false;
        }

        #endregion

        internal static string GetCleanName(string Name)
        {
            // Forwards to BigFixHelper.GetCleanName. This keeps the restart directive names
            // consistent with that helper.
            return BigFixHelper.GetCleanName(Name);
        }
    }
}
