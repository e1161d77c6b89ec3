/*
 * Turns one package record (SvmData) into a Configuration Manager application object whose
 * SDMPackageXML describes one deployment type. BuildApplication is the entry point: it creates one
 * GUID and hands it to BuildSDMPackageXML, which calls BuildInstallCommand,
 * GetUninstallCommandLine and BuildDetectionMethod before writing the XML by hand. Detection is a
 * generated PowerShell script: BuildDetectionMethod resolves the file paths, DetermineScriptType
 * picks one of seven templates from package type, VpmId, ProductSource, paths and the
 * always-installable flag, and GenerateScriptFromTemplate dispatches to the matching builder.
 * Values pass through EscapePowerShellString before entering a script and through EscapeXml or
 * SecurityElement.Escape before entering the XML. Apart from the read-only CSIDL table, the class
 * keeps no shared state.
 */
using ConfigManagerPlugin.AdminService.Models;
using ConfigManagerPlugin.Converter;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

namespace ConfigManagerPlugin
{
    /// <summary>
    /// Every member is static and no per-call data is stored on the class, so separate calls share
    /// only the read-only FilePathDictionary.
    /// </summary>
    public class ApplicationBuilder
    {
        /// <summary>
        /// Maps the integer keys found in PackagePath.Csidls to PowerShell environment-variable
        /// expressions. The values go into detection paths without PowerShell escaping, so the
        /// generated script expands them at run time inside the double-quoted $paths entries. The
        /// ProgramFiles(x86) entry uses the ${env:...} form because parentheses are not allowed in
        /// a bare PowerShell variable name. Keys missing from this table resolve to an empty string
        /// through GetPathVariable.
        /// </summary>
        private static readonly Dictionary<int, string> FilePathDictionary = new Dictionary<int, string>
        {
             {26, "$env:APPDATA"},
            {28, "$env:LOCALAPPDATA"},
            {36, "$env:SystemRoot"},
            {38, "$env:ProgramFiles"},
            {40, "$env:USERPROFILE"},
            {42, "${env:ProgramFiles(x86)}"}
        };
        /// <summary>
        /// Produces the application object whose ModelName and embedded XML share one new GUID. For
        /// example, siteId ABC and GUID g give ModelName ScopeId_ABC/Application_g and an XML
        /// Application element with AuthoringScopeId ScopeId_ABC and LogicalName Application_g.
        /// Each call makes new GUIDs, so building twice from the same SvmData gives two distinct
        /// applications.
        /// </summary>
        public static CMApplication BuildApplication(SvmData svmData, string siteId, string contentPath)
        {
            // These four fields are the ones copied into the object below; a null value is logged
            // as the text NULL rather than as an empty string.
            Logger.Log.Info("=== Building SCCM Application ===");
            Logger.Log.Info($"ProductName (product_name): {svmData.ProductName ?? "NULL"}");
            Logger.Log.Info($"DisplayName (package_name): {svmData.DisplayName ?? "NULL"}");
            Logger.Log.Info($"Publisher (vendor_name): {svmData.Publisher ?? "NULL"}");
            Logger.Log.Info($"ApplicationVersion (special_version): {svmData.ApplicationVersion ?? "NULL"}");

            // This is only a warning: a null or empty DisplayName is still accepted, a null one is
            // replaced by a fallback below, and the build carries on.
            if (string.IsNullOrEmpty(svmData.DisplayName))
            {
                Logger.Log.Info("WARNING: DisplayName (package_name) is null or empty! SCCM will show fallback name.");
            }

            // This value becomes CI_UniqueID and the tail of ModelName, and it is passed to
            // BuildSDMPackageXML as the XML Application logical name. All three must stay equal.
            var applicationId = Guid.NewGuid().ToString();
            var modelName = $"ScopeId_{siteId}/Application_{applicationId}";
            // The null fallbacks here apply only to the object's properties. BuildSDMPackageXML
            // reads the raw SvmData fields, so a null DisplayName leaves the XML Title elements
            // empty while LocalizedDisplayName reads Unknown Application. Likewise a null
            // ApplicationVersion gives 1.0.0 here but an empty XML Version. SDMPackageXML is
            // computed inside the initializer, so any exception from command or script building
            // aborts the whole call.
            var application = new CMApplication
            {
                CI_UniqueID = applicationId,
                ModelName = modelName,
                LocalizedDisplayName = svmData.DisplayName ?? "Unknown Application", // Map DisplayName (PackageName) to SCCM display name
                LocalizedDescription = $"Published via PatchPublisher - {svmData.DisplayName}",
                Manufacturer = svmData.Publisher ?? "Unknown Manufacturer",
                SoftwareVersion = svmData.ApplicationVersion ?? "1.0.0", // Map ApplicationVersion (SpecialVersion) to SCCM
                IsEnabled = true,
                SDMPackageXML = BuildSDMPackageXML(svmData, contentPath, siteId, applicationId)
            };

            // These log lines show the properties after the fallbacks were applied, unlike the raw
            // fields logged at the start.
            Logger.Log.Info($"Built application with LocalizedDisplayName: {application.LocalizedDisplayName}");
            Logger.Log.Info($"CI_UniqueID: {application.CI_UniqueID}");
            Logger.Log.Info("=== Application Build Complete ===");

            return application;
        }

        /// <summary>
        /// Builds InstallCommandLine for SCCM Deployment Type
        /// Priority: Use Protocol INSTALL_COMMAND parameter
        /// Fallback: Extract from EXE or build MSI command
        /// </summary>
        public static string BuildInstallCommand(SvmData svmData, string contentPath)
        {
            // The extension of the content path, used by the EXE and MSI branches below. The SPS
            // and 7z checks run first, so those packages get their own command forms whatever this
            // extension is. With InstallCommandLine /S, an SPS package gives sps.exe /S. A
            // 7z-extracted EXE at C:\c\setup.exe gives the full path in quotes followed by /S, and
            // TrimEnd drops the trailing space when the arguments are empty.
            var packageExtension = Path.GetExtension(contentPath);


            // Handle SPS packages - use universal sps.exe wrapper with protocol install command
            if (svmData.IsSpsPackage)
            {
                // SPS packages use a universal sps.exe wrapper that needs to be called with Protocol install command
                return $"sps.exe {svmData.InstallCommandLine}";
            }

            // Handle 7z packages that had their executable extracted - use the extracted executable path
            if (svmData.Is7zPackage && !string.IsNullOrEmpty(svmData.ExtractedFilepath))
            {
                // For 7z packages with extracted executable, build command using the extracted path
                if (Path.GetExtension(contentPath).Equals(".msi", StringComparison.OrdinalIgnoreCase))
                {
                    // MSI from 7z
                    return $"msiexec /i \"{contentPath}\" /q {svmData.InstallCommandLine}".TrimEnd();
                }
                else
                {
                    // EXE from 7z - use the original content path only
                    return $"\"{contentPath}\" {svmData.InstallCommandLine}".TrimEnd();
                }
            }

            // Plain EXE case: the content path ends in .exe, no additional packages are attached,
            // and ApplicationName is set but is not a .sfx.exe name. Only the file name is quoted,
            // not the full path: content D:\pkg\tool.exe with arguments /quiet gives "tool.exe"
            // /quiet. An EXE with additional packages, or with no ApplicationName, skips this
            // branch; it can then only match the .sfx.exe branch or fall through to the raw
            // InstallCommandLine.
            if (packageExtension.Equals(".exe", StringComparison.OrdinalIgnoreCase)
                && svmData.AdditionalPackages.Count == 0 && !string.IsNullOrEmpty(svmData.ApplicationName)
                && !svmData.ApplicationName.EndsWith(".sfx.exe", StringComparison.OrdinalIgnoreCase))
            {
                // EXE package - use Protocol install command directly
                return $"\"{Path.GetFileName(contentPath)}\" {svmData.InstallCommandLine}";
            }
            else if (packageExtension.Equals(".exe", StringComparison.OrdinalIgnoreCase)
                     && !string.IsNullOrEmpty(svmData.ExtractedFilepath) && !string.IsNullOrEmpty(svmData.ApplicationName)
                     && svmData.ApplicationName.EndsWith(".sfx.exe", StringComparison.OrdinalIgnoreCase))
            {
                //.sfx.exe => Extracted using specific extracted path
                var extractedPath = svmData.ExtractedFilepath.TrimStart('\\').Replace("extracted\\", "").Replace("\\\\", "\\");
                // For a .sfx.exe package the command runs the extracted file instead of the
                // archive. The path above is made relative by stripping leading backslashes,
                // removing every extracted\ segment and collapsing doubled backslashes, so
                // \extracted\bin\setup.exe becomes bin\setup.exe. The MSI branch below, like the
                // plain EXE branch, quotes only the file name and always puts /q before the
                // protocol arguments.
                return $"\"{extractedPath}\" {svmData.InstallCommandLine}";
            }

            else if (packageExtension.Equals(".msi", StringComparison.OrdinalIgnoreCase))
            {
                // MSI package - build msiexec command
                return $"msiexec /i \"{Path.GetFileName(contentPath)}\" /q {svmData.InstallCommandLine}";
            }

            // Fallback to generic command line
            return svmData.InstallCommandLine;
        }

        /// <summary>
        /// Builds an uninstall command from the product code alone, without any content-path
        /// context, so a record without a product code gets an empty string. BuildSDMPackageXML
        /// uses GetUninstallCommandLine rather than this method.
        /// </summary>
        public static string BuildUninstallCommand(SvmData svmData)
        {
            // A null record gives an empty command rather than an exception.
            if (svmData == null)
            {
                return string.Empty;
            }

            // Case 1: MSI package with product code
            if (!string.IsNullOrEmpty(svmData.ProductCode))
            {
                // In the interpolated string, {{ and }} are literal braces around the value, so
                // ProductCode ABC becomes msiexec /x {ABC} /quiet /norestart. The code is inserted
                // as stored, with no trimming.
                return $"msiexec /x {{{svmData.ProductCode}}} /quiet /norestart";
            }
            // Case 2: No uninstall information available
            return string.Empty;
        }

        /// <summary>
        /// Chooses the uninstall command that is embedded in the XML. An empty result makes
        /// BuildSDMPackageXML leave out both the UninstallAction block and the UninstallCommandLine
        /// element.
        /// </summary>
        private static string GetUninstallCommandLine(SvmData svmData, string contentPath, string installCommandLine)
        {
            // The msiexec form needs both an .msi content path and a product code. An MSI without
            // a code falls through to the protocol uninstall string, and an EXE that has a code
            // still uses that string.
            if (Path.GetExtension(contentPath).Equals(".msi", StringComparison.OrdinalIgnoreCase) &&
                   !string.IsNullOrEmpty(svmData.ProductCode))
            {
                // Stripping the braces first means a stored code with or without braces ends up
                // with exactly one pair: {ABC} and ABC both give msiexec /x {ABC} /q /norestart.
                var productCode = svmData.ProductCode.Trim('{', '}');
                return $"msiexec /x {{{productCode}}} /q /norestart";
            }
            else if (!string.IsNullOrEmpty(svmData.UninstallCommandLine))
            {
                // Replace uninstall string variables before returning
                return ReplaceUninstallStringVariables(svmData.UninstallCommandLine);
            }
            else
            {
                // With neither source available, the empty string tells the XML builder to leave
                // out all uninstall data.
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces uninstall string variables with environment variables
        /// Variables that pass through unchanged: {INSTALLDIR}, {APPPATH}, {ROLLBACK}
        /// </summary>
        private static string ReplaceUninstallStringVariables(string uninstallString)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(uninstallString))
            {
                return uninstallString;
            }

            // Dictionary of variables to replace
            var replacements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "{ProgramFilesX64}", "%ProgramFiles%" },
                { "{ProgramFilesX86}", "%ProgramFiles(x86)%" },
                { "{LocalAppData}", "%LocalAppData%" },
                { "{UserProfile}", "%UserProfile%" },
                { "{SystemDrive}", "%SystemDrive%" },
                { "{WindowsFolder}", "%SystemRoot%" }
            };

            // Replace variables
            foreach (var replacement in replacements)
            {
                uninstallString = uninstallString.Replace(replacement.Key, replacement.Value);
            }

            return uninstallString;
        }

        /// <summary>
        /// Builds PowerShell detection method based on version range and file paths
        /// </summary>
        public static string BuildDetectionMethod(SvmData svmData)
        {
            // ApplicationVersion is the upper bound of the detection range and MinInstalledVersion
            // the lower bound. Both default to 1.0.0 and are PowerShell-escaped because every
            // template places them inside double-quoted script strings.
            var maximumVersion = EscapePowerShellString(svmData.ApplicationVersion ?? "1.0.0");
            var minimumVersion = EscapePowerShellString(svmData.MinInstalledVersion ?? "1.0.0");

            // Get paths from package paths
            var pathsList = new List<string>();
            // Each package path yields one entry per CSIDL key, or exactly one entry when it has
            // none. A record with no package paths yields an empty array, which
            // DetermineScriptType treats as having no path.
            foreach (var packagePath in svmData.PackagePaths)
            {
                // Check if this package path has CSIDLs (Windows special folder constants)
                if (packagePath.Csidls.Any())
                {
                    // Replace each CSIDL value with corresponding environment variable and combine with file path
                    foreach (var key in packagePath.Csidls)
                    {
                        // An unknown key returns an empty string, so the combined path then starts
                        // with a backslash.
                        var envValue = GetPathVariable(key);
                        // Only the file path is escaped; the environment expression stays
                        // unescaped so PowerShell expands it. Replacing a doubled backslash with
                        // one removes the duplicate separator when FilePath already starts with a
                        // backslash. Key 26 with FilePath \Vendor\app.exe gives
                        // $env:APPDATA\\Vendor\app.exe before the replace and
                        // $env:APPDATA\Vendor\app.exe after it.
                        var combinedPath = (envValue + "\\" + EscapePowerShellString(packagePath.FilePath)).Replace("\\\\", "\\");

                        // A path with two CSIDL keys adds two entries, one under each folder, and
                        // the script tests each of them.
                        pathsList.Add(combinedPath);
                    }
                }
                else
                {
                    // No CSIDL values, use existing behavior
                    pathsList.Add(EscapePowerShellString(packagePath.FilePath));
                }
            }

            var paths = pathsList.ToArray();

            // The logged list is exactly the set of strings that will be written into the script's
            // $paths array.
            Logger.Log.Info($"Detection paths built: {string.Join(", ", paths)}");

            // The escaped version strings are passed on unchanged; every template writes them into
            // $minimum_version and $maximum_version.
            return BuildPowerShellDetectionScript(svmData, paths, minimumVersion, maximumVersion);
        }

        /// <summary>
        /// Builds complete SDM package XML matching the specification format, under the
        /// application's own scope and logical name
        /// </summary>
        private static string BuildSDMPackageXML(SvmData svmData, string contentPath, string siteId, string applicationId)
        {
            // The command and script values are computed before any XML is written, so a failure
            // in any of them throws before the builder starts.
            var installCommandLine = ApplicationBuilder.BuildInstallCommand(svmData, contentPath);
            var uninstallCommandLine = ApplicationBuilder.GetUninstallCommandLine(svmData, contentPath, installCommandLine);
            // The detection script is built once and embedded twice below: in the DetectAction
            // ScriptBody argument and in CustomData.
            var detectionScript = ApplicationBuilder.BuildDetectionMethod(svmData);
            // ext decides between Script and MSI technology in every later branch. Only an .exe
            // extension selects Script, so any other value, including a .7z or .zip that could not
            // be resolved, selects MSI. With no ApplicationName the package is treated as .exe.
            string ext = string.IsNullOrEmpty(svmData.ApplicationName) ? ".exe" : Path.GetExtension(svmData.ApplicationName);

            // For 7z packages, use the extracted file's extension to determine file type
            if ((ext.Equals(".7z", StringComparison.OrdinalIgnoreCase) || ext.Equals(".zip", StringComparison.OrdinalIgnoreCase))
                && !string.IsNullOrEmpty(svmData.ExtractedFilepath))
            {
                // An archive whose file was extracted takes the extracted file's type: app.7z with
                // ExtractedFilepath \bin\setup.msi gives .msi and therefore MSI technology.
                ext = Path.GetExtension(svmData.ExtractedFilepath);
            }

            // Logs the final ext after any archive override; this is the value every technology
            // test below uses.
            Logger.Log.Info($"BuildSDMPackageXML - ApplicationName: {svmData.ApplicationName ?? "NULL"}, Extension: {ext}");

            Logger.Log.Info($"BuildSDMPackageXML - uninstallCmd: {uninstallCommandLine}, Extension: {ext}");

            // Reuses the GUID from BuildApplication, so the XML Application LogicalName matches
            // the object's ModelName and CI_UniqueID.
            var appLogicalName = applicationId;
            // The deployment type GUID appears twice, in the Application's DeploymentTypes
            // reference and on the DeploymentType element itself, and both places carry this same
            // value.
            var deploymentTypeLogicalName = Guid.NewGuid().ToString();
            // One content ID ties the Contents entry to the InstallAction, UninstallAction and
            // CustomData InstallContent references.
            var contentId = $"Content_{Guid.NewGuid()}";
            string fileName, location;
            // Get file info for the detector file - FileChecker XML schema
            // Determine actual file and location based on package type
            if (svmData.Is7zPackage && !string.IsNullOrEmpty(svmData.ExtractedFilepath))
            {
                // For 7z packages, point to the extracted file and its directory
                // Normalize path separators and trim directory/file parts for relativity
                var normalizedExtractedPath = svmData.ExtractedFilepath.TrimStart('\\', '/').Replace('/', '\\');
                // Starting from the full content path, the loop climbs one directory for each
                // segment of the relative extracted path. Example: content
                // D:\pkgs\app\bin\setup.exe with ExtractedFilepath \bin\setup.exe gives the
                // segments bin and setup.exe, so depth is 2. The parent goes to D:\pkgs\app\bin
                // and then to D:\pkgs\app, so Location becomes D:\pkgs\app and the File Name is
                // bin\setup.exe.
                var parent = contentPath;
                // parent it by the depth of normalizedExtractedPath, e.g., "setup.exe" -> one level up
                var depth = normalizedExtractedPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Length;
                for (int i = 0; i < depth; i++)
                {
                    // Path.GetDirectoryName returns null at a root or for null input, so once the
                    // walk passes the root every later step stays null.
                    parent = Path.GetDirectoryName(parent);
                }
                // A null parent falls back to the content path's own folder and then to the fixed
                // share path.
                location = parent ?? Path.GetDirectoryName(contentPath) ?? @"\\\\cm-server.example\\ConfigMgrSoftware\\Packages";
                // File Name keeps the relative path with its subfolders, so Location plus Name
                // lead back to the extracted file.
                fileName = normalizedExtractedPath;
            }
            else
            {
                // For regular packages, use the content path directly
                fileName = Path.GetFileName(contentPath) ?? "package.exe";
                // For regular packages, Name is the bare file name and Location is its folder:
                // D:\pkgs\tool.msi gives tool.msi and D:\pkgs.
                location = Path.GetDirectoryName(contentPath) ?? @"\\cm-server.example\ConfigMgrSoftware\Packages";
            }

            // The size stays 0 when the file is absent, because File.Exists returns false without
            // throwing. The fixed size in the catch is used only when checking or reading the file
            // raises an exception.
            var fileSize = 0L;
            try
            {
                if (File.Exists(contentPath))
                {
                    var fileInfo = new FileInfo(contentPath);
                    fileSize = fileInfo.Length;
                }
            }
            catch
            {
                // Default size if file doesn't exist or can't be accessed
                fileSize = 64569344; // Sample size from reference
            }

            // Escape PowerShell script for XML embedding - keep original $ variables as in reference
            var escapedScript = SecurityElement.Escape(detectionScript);

            // Build the complete SDM package XML matching the exact reference format
            var xml = new StringBuilder();
            xml.AppendLine("<?xml version=\"1.0\" encoding=\"utf-16\"?>");
            xml.AppendLine("<AppMgmtDigest xmlns=\"http://schemas.microsoft.com/SystemCenterConfigurationManager/2009/AppMgmtDigest\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");

            // Application section with DisplayInfo and DeploymentTypes
            xml.AppendLine($"  <Application AuthoringScopeId=\"ScopeId_{siteId}\" LogicalName=\"Application_{appLogicalName}\" Version=\"1\">");
            // Display metadata is written from the raw SvmData fields through EscapeXml, so null
            // fields become empty elements rather than the fallbacks used for the CMApplication
            // properties.
            xml.AppendLine("    <DisplayInfo DefaultLanguage=\"en-US\">");
            xml.AppendLine("      <Info Language=\"en-US\">");
            xml.AppendLine($"        <Title>{EscapeXml(svmData.DisplayName)}</Title>");
            xml.AppendLine($"        <Publisher>{EscapeXml(svmData.Publisher)}</Publisher>");
            xml.AppendLine($"        <Version>{EscapeXml(svmData.ApplicationVersion)}</Version>");
            xml.AppendLine("      </Info>");
            xml.AppendLine("    </DisplayInfo>");
            xml.AppendLine("    <DeploymentTypes>");
            // This references the single deployment type with the same scope and logical name as
            // the DeploymentType element written after the Application element closes.
            xml.AppendLine($"      <DeploymentType AuthoringScopeId=\"ScopeId_{siteId}\" LogicalName=\"DeploymentType_{deploymentTypeLogicalName}\" Version=\"1\"/>");
            xml.AppendLine("    </DeploymentTypes>");
            // The ResourceId values are fixed literals, written the same way for every
            // application.
            xml.AppendLine($"    <Title ResourceId=\"Res_325572684\">{EscapeXml(svmData.DisplayName)}</Title>");
            xml.AppendLine($"    <Description ResourceId=\"Res_433148528\">{EscapeXml(svmData.DisplayName)} application</Description>");
            xml.AppendLine($"    <Publisher ResourceId=\"Res_94768958\">{EscapeXml(svmData.Publisher)}</Publisher>");
            xml.AppendLine($"    <SoftwareVersion ResourceId=\"Res_246985076\">{EscapeXml(svmData.ApplicationVersion)}</SoftwareVersion>");
            xml.AppendLine("    <CustomId ResourceId=\"Res_1052382620\"/>");
            xml.AppendLine("    <Owners>");
            // The owner and the contact are the fixed logon name Administrator for every
            // application.
            xml.AppendLine("      <User Qualifier=\"LogonName\" Id=\"Administrator\"/>");
            xml.AppendLine("    </Owners>");
            xml.AppendLine("    <Contacts>");
            xml.AppendLine("      <User Qualifier=\"LogonName\" Id=\"Administrator\"/>");
            xml.AppendLine("    </Contacts>");
            xml.AppendLine("  </Application>");

            // DeploymentType section with complete Installer structure
            xml.AppendLine($"  <DeploymentType AuthoringScopeId=\"ScopeId_{siteId}\" LogicalName=\"DeploymentType_{deploymentTypeLogicalName}\" Version=\"1\">");
            // The deployment type title reuses DisplayName, and its description element is written
            // empty.
            xml.AppendLine($"    <Title ResourceId=\"Res_1350150648\">{EscapeXml(svmData.DisplayName)}</Title>");
            xml.AppendLine("    <Description ResourceId=\"Res_99696661\"/>");

            // The same ext test is repeated for the DeploymentTechnology and Technology elements,
            // the Installer attribute, and the install and uninstall providers. Changing the rule
            // means changing each of these checks together.
            if (ext.Equals(".exe", StringComparison.OrdinalIgnoreCase))
            {
                xml.AppendLine("    <DeploymentTechnology>GLOBAL/ScriptDeploymentTechnology</DeploymentTechnology>");
                xml.AppendLine("    <Technology>Script</Technology>");
            }
            else
            {
                xml.AppendLine("    <DeploymentTechnology>GLOBAL/MSIDeploymentTechnology</DeploymentTechnology>");
                xml.AppendLine("    <Technology>MSI</Technology>");
            }
            // Hosting is Native for both technologies.
            xml.AppendLine("    <Hosting>Native</Hosting>");

            // Installer section - Script technology for EXE, MSI technology otherwise
            if (ext.Equals(".exe", StringComparison.OrdinalIgnoreCase))
            {
                xml.AppendLine("    <Installer Technology=\"Script\">");
            }
            else
            {
                xml.AppendLine("    <Installer Technology=\"MSI\">");
            }
            // The installer runs in the user context and needs a logged-on user; the install and
            // uninstall Args repeat this as ExecutionContext User and RequiresLogOn True.
            xml.AppendLine("      <ExecutionContext>User</ExecutionContext>");
            xml.AppendLine("      <RequiresLogOn>true</RequiresLogOn>");
            xml.AppendLine("      <Contents>");
            // The content is declared once here; the actions refer to it only by ContentId.
            xml.AppendLine($"        <Content ContentId=\"{contentId}\" Version=\"1\">");
            // The file name and location are XML-escaped, so characters such as "&" in a path
            // do not break the XML.
            xml.AppendLine($"          <File Name=\"{EscapeXml(fileName)}\" Size=\"{fileSize}\"/>");
            // Location comes from the branch above: the content file's folder, or, for extracted
            // archives, the folder as many levels above the content path as the extracted path has
            // segments.
            xml.AppendLine($"          <Location>{EscapeXml(location)}</Location>");
            // The content delivery options are the same for every package.
            xml.AppendLine("          <PeerCache>true</PeerCache>");
            xml.AppendLine("          <OnFastNetwork>Download</OnFastNetwork>");
            xml.AppendLine("          <OnSlowNetwork>DoNothing</OnSlowNetwork>");
            xml.AppendLine("        </Content>");
            xml.AppendLine("      </Contents>");
            // Detection is always script based, whatever ext is, and RunAs32Bit false is set for
            // it the same way as for the actions.
            xml.AppendLine("      <DetectAction>");
            xml.AppendLine("        <Provider>Script</Provider>");
            xml.AppendLine("        <Args>");
            xml.AppendLine("          <Arg Name=\"ExecutionContext\" Type=\"String\">User</Arg>");
            xml.AppendLine("          <Arg Name=\"ScriptType\" Type=\"Int32\">0</Arg>");
            // escapedScript went through SecurityElement.Escape, which replaces <, >, &, and the
            // double and single quotes, so quoted strings and redirections in the script cannot
            // end the element early.
            xml.AppendLine($"          <Arg Name=\"ScriptBody\" Type=\"String\">{escapedScript}</Arg>");
            xml.AppendLine("          <Arg Name=\"RunAs32Bit\" Type=\"Boolean\">false</Arg>");
            xml.AppendLine("        </Args>");
            xml.AppendLine("      </DetectAction>");
            xml.AppendLine("      <InstallAction>");
            // The provider follows the technology chosen by ext.
            if (ext.Equals(".exe", StringComparison.OrdinalIgnoreCase))
            {
                xml.AppendLine("        <Provider>Script</Provider>");
            }
            else
            {
                xml.AppendLine("        <Provider>MSI</Provider>");
            }
            xml.AppendLine("        <Args>");
            // The command from BuildInstallCommand is XML-escaped here, so the quotes around file
            // names become &quot;.
            xml.AppendLine($"          <Arg Name=\"InstallCommandLine\" Type=\"String\">{EscapeXml(installCommandLine)}</Arg>");
            xml.AppendLine("          <Arg Name=\"WorkingDirectory\" Type=\"String\"/>");
            xml.AppendLine("          <Arg Name=\"ExecutionContext\" Type=\"String\">User</Arg>");
            xml.AppendLine("          <Arg Name=\"RequiresLogOn\" Type=\"String\">True</Arg>");
            xml.AppendLine("          <Arg Name=\"RequiresElevatedRights\" Type=\"Boolean\">false</Arg>");
            xml.AppendLine("          <Arg Name=\"RequiresUserInteraction\" Type=\"Boolean\">true</Arg>");
            xml.AppendLine("          <Arg Name=\"RequiresReboot\" Type=\"Boolean\">false</Arg>");
            xml.AppendLine("          <Arg Name=\"UserInteractionMode\" Type=\"String\">Hidden</Arg>");
            xml.AppendLine("          <Arg Name=\"PostInstallBehavior\" Type=\"String\">BasedOnExitCode</Arg>");
            xml.AppendLine("          <Arg Name=\"ExecuteTime\" Type=\"Int32\">0</Arg>");
            // The time limit and the exit-code lists are fixed. The lists match the ExitCode
            // classes written in CustomData: 0 and 1707 are success, 3010 is a soft reboot, 1641 a
            // hard reboot and 1618 a fast retry.
            xml.AppendLine("          <Arg Name=\"MaxExecuteTime\" Type=\"Int32\">120</Arg>");
            xml.AppendLine("          <Arg Name=\"RunAs32Bit\" Type=\"Boolean\">false</Arg>");
            xml.AppendLine("          <Arg Name=\"SuccessExitCodes\" Type=\"Int32[]\">");
            xml.AppendLine("            <Item>0</Item>");
            xml.AppendLine("            <Item>1707</Item>");
            xml.AppendLine("          </Arg>");
            xml.AppendLine("          <Arg Name=\"RebootExitCodes\" Type=\"Int32[]\">");
            xml.AppendLine("            <Item>3010</Item>");
            xml.AppendLine("          </Arg>");
            xml.AppendLine("          <Arg Name=\"HardRebootExitCodes\" Type=\"Int32[]\">");
            xml.AppendLine("            <Item>1641</Item>");
            xml.AppendLine("          </Arg>");
            xml.AppendLine("          <Arg Name=\"FastRetryExitCodes\" Type=\"Int32[]\">");
            xml.AppendLine("            <Item>1618</Item>");
            xml.AppendLine("          </Arg>");
            xml.AppendLine("        </Args>");
            xml.AppendLine("        <Contents>");
            xml.AppendLine($"          <Content ContentId=\"{contentId}\" Version=\"1\"/>");
            xml.AppendLine("        </Contents>");
            xml.AppendLine("      </InstallAction>");
            // Uninstall data is written only when GetUninstallCommandLine returned text; otherwise
            // the install action stands alone.
            if (!string.IsNullOrEmpty(uninstallCommandLine))
            {
                // The uninstall block repeats the install action's provider choice, arguments,
                // exit codes and content reference, and differs only in the command text.
                xml.AppendLine("      <UninstallAction>");
                if (ext.Equals(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    xml.AppendLine("        <Provider>Script</Provider>");
                }
                else
                {
                    xml.AppendLine("        <Provider>MSI</Provider>");
                }
                xml.AppendLine("        <Args>");
                xml.AppendLine($"          <Arg Name=\"InstallCommandLine\" Type=\"String\">{EscapeXml(uninstallCommandLine)}</Arg>");
                xml.AppendLine("          <Arg Name=\"WorkingDirectory\" Type=\"String\"/>");
                xml.AppendLine("          <Arg Name=\"ExecutionContext\" Type=\"String\">User</Arg>");
                xml.AppendLine("          <Arg Name=\"RequiresLogOn\" Type=\"String\">True</Arg>");
                xml.AppendLine("          <Arg Name=\"RequiresElevatedRights\" Type=\"Boolean\">false</Arg>");
                xml.AppendLine("          <Arg Name=\"RequiresUserInteraction\" Type=\"Boolean\">true</Arg>");
                xml.AppendLine("          <Arg Name=\"RequiresReboot\" Type=\"Boolean\">false</Arg>");
                xml.AppendLine("          <Arg Name=\"UserInteractionMode\" Type=\"String\">Hidden</Arg>");
                xml.AppendLine("          <Arg Name=\"PostInstallBehavior\" Type=\"String\">BasedOnExitCode</Arg>");
                xml.AppendLine("          <Arg Name=\"ExecuteTime\" Type=\"Int32\">0</Arg>");
                xml.AppendLine("          <Arg Name=\"MaxExecuteTime\" Type=\"Int32\">120</Arg>");
                xml.AppendLine("          <Arg Name=\"RunAs32Bit\" Type=\"Boolean\">false</Arg>");
                xml.AppendLine("          <Arg Name=\"SuccessExitCodes\" Type=\"Int32[]\">");
                xml.AppendLine("            <Item>0</Item>");
                xml.AppendLine("            <Item>1707</Item>");
                xml.AppendLine("          </Arg>");
                xml.AppendLine("          <Arg Name=\"RebootExitCodes\" Type=\"Int32[]\">");
                xml.AppendLine("            <Item>3010</Item>");
                xml.AppendLine("          </Arg>");
                xml.AppendLine("          <Arg Name=\"HardRebootExitCodes\" Type=\"Int32[]\">");
                xml.AppendLine("            <Item>1641</Item>");
                xml.AppendLine("          </Arg>");
                xml.AppendLine("          <Arg Name=\"FastRetryExitCodes\" Type=\"Int32[]\">");
                xml.AppendLine("            <Item>1618</Item>");
                xml.AppendLine("          </Arg>");
                xml.AppendLine("        </Args>");
                xml.AppendLine("        <Contents>");
                xml.AppendLine($"          <Content ContentId=\"{contentId}\" Version=\"1\"/>");
                xml.AppendLine("        </Contents>");
                xml.AppendLine("      </UninstallAction>");
            }
            // CustomData repeats the detection script, install command, content reference and exit
            // codes next to the Args lists above. Both copies come from the same variables, so
            // they always agree.
            xml.AppendLine("      <CustomData>");
            xml.AppendLine("        <DetectionMethod>Script</DetectionMethod>");
            xml.AppendLine($"        <DetectionScript RunAs32Bit=\"false\" Language=\"PowerShell\">{escapedScript}</DetectionScript>");
            xml.AppendLine($"        <InstallCommandLine>{EscapeXml(installCommandLine)}</InstallCommandLine>");
            xml.AppendLine($"        <InstallContent ContentId=\"{contentId}\" Version=\"1\"/>");
            xml.AppendLine("        <UninstallSetting>SameAsInstall</UninstallSetting>");
            // UninstallCommandLine is written only when it is non-empty, under the same condition
            // as the UninstallAction block.
            if (!string.IsNullOrEmpty(uninstallCommandLine))
            {
                xml.AppendLine($"        <UninstallCommandLine>{EscapeXml(uninstallCommandLine)}</UninstallCommandLine>");
            }
            xml.AppendLine("        <RequiresUserInteraction>true</RequiresUserInteraction>");
            xml.AppendLine("        <ExitCodes>");
            xml.AppendLine("          <ExitCode Code=\"0\" Class=\"Success\"/>");
            xml.AppendLine("          <ExitCode Code=\"1707\" Class=\"Success\"/>");
            xml.AppendLine("          <ExitCode Code=\"3010\" Class=\"SoftReboot\"/>");
            xml.AppendLine("          <ExitCode Code=\"1641\" Class=\"HardReboot\"/>");
            xml.AppendLine("          <ExitCode Code=\"1618\" Class=\"FastRetry\"/>");
            xml.AppendLine("        </ExitCodes>");
            xml.AppendLine("        <AllowUninstall>true</AllowUninstall>");
            xml.AppendLine("      </CustomData>");
            xml.AppendLine("    </Installer>");
            xml.AppendLine("  </DeploymentType>");
            xml.AppendLine("</AppMgmtDigest>");
            // The XML is returned as text and is not checked against a schema here.
            return xml.ToString();
        }


        /// <summary>
        /// Builds the complete PowerShell detection script
        /// with file-specific conditions based on protocol settings
        /// </summary>
        private static string BuildPowerShellDetectionScript(SvmData svmData, string[] paths, string minimumVersion, string maximumVersion)
        {
            // Determine detection script type based on conditions
            var scriptType = DetermineScriptType(paths, svmData);

            // Generate script using the determined type
            return GenerateScriptFromTemplate(scriptType, svmData, paths, minimumVersion, maximumVersion);
        }
        /// <summary>
        /// Determines the detection script type based on package data conditions
        /// </summary>
        private static DetectionScriptType DetermineScriptType(string[] paths, SvmData svmData)
        {
            // Add defensive null checks for svmData and its properties
            var hasVpmId = !string.IsNullOrEmpty(svmData?.VpmId);
            // Any entry counts as a path, even one built from an unknown CSIDL key.
            var hasPath = paths != null && paths.Length > 0;
            // ProductSource is trimmed and then compared case-insensitively, so " redmond "
            // matches Redmond.
            var productSource = svmData?.ProductSource?.Trim();

            // Check if application is MSI or EXE
            // This determines which Windows Installer registry paths to use for detection
            bool isMsi = svmData?.ApplicationName?.EndsWith(".msi", StringComparison.OrdinalIgnoreCase) == true;
            // isMsi and isExe come from ApplicationName, not from the content path; a name that
            // ends in neither makes both false.
            bool isExe = svmData?.ApplicationName?.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) == true;
            // A null record counts as not always-installable.
            var isAlwaysInstallable = svmData?.AlwaysInstallable ?? false;

            // An uninstall package takes priority over every other rule, whatever its VpmId,
            // source or paths.
            if (svmData != null && svmData.PackageType == SpsPackageType.Uninstall)
            {
                return DetectionScriptType.SpsUninstall;
            }

            // With a VpmId and source Holland, a path list selects a file-based template according
            // to ApplicationName. Without paths this block returns nothing, and control reaches
            // the FileBasedEXE fallback at the end.
            if (hasVpmId && string.Equals(productSource, "Holland", StringComparison.OrdinalIgnoreCase))
            {
                if (hasPath)
                {
                    // SPS: This is a File-Based detection with primary file version detection
                    if (isMsi)
                    {
                        // Primary file is an MSI "executable"
                        return DetectionScriptType.FileBasedMSI;
                    }
                    else
                    {
                        // Primary file is an EXE executable
                        return DetectionScriptType.FileBasedEXE;
                    }
                }
            }
            else if (hasVpmId && string.Equals(productSource, "Redmond", StringComparison.OrdinalIgnoreCase))
            {
                // Source Redmond without paths picks the template by application type. A name that
                // is neither .msi nor .exe also falls through to the final FileBasedEXE result.
                // Example: VpmId set, source Redmond, no paths and ApplicationName tool.exe give
                // RegistryBasedExeWingetNoPath.
                if (!hasPath) // No path, use registry-based detection with or without MSI product code
                {
                    // Registry-Based detection without primary file paths for MSI or EXE
                    if (isMsi)
                    {
                        return DetectionScriptType.RegistryBasedMsiWingetNoPath;
                    }
                    else if (isExe)
                    {
                        return DetectionScriptType.RegistryBasedExeWingetNoPath;
                    }
                }
                else // Has path, use MSI product code template
                {
                    // With paths, Redmond packages always get the product-code template whatever
                    // the application type; that template checks the file paths first.
                    return DetectionScriptType.RegistryBasedMsiWingetNoPath;
                }
            }
            else if (!hasVpmId)
            {
                // Without a VpmId the source is ignored and only AlwaysInstallable matters. A
                // record with a VpmId and any source other than the two named ones reaches the
                // FileBasedEXE fallback.
                if (isAlwaysInstallable)
                {
                    return DetectionScriptType.SpsAlwaysInstall;
                }
                else
                {
                    return DetectionScriptType.SpsUpdate;
                }
            }

            // Fallback to file-based executable detection
            return DetectionScriptType.FileBasedEXE;
        }

        /// <summary>
        /// Generates PowerShell script from template based on script type
        /// </summary>
        private static string GenerateScriptFromTemplate(DetectionScriptType scriptType, SvmData svmData, string[] paths,
            string minimumVersion, string maximumVersion)
        {
            // Each case maps one enum value to its builder. The non-SPS builders receive
            // AlwaysInstallable as a bool, while the SPS builders read PackageGuid from SvmData.
            // DetermineScriptType returns only the seven values listed here.
            switch (scriptType)
            {
                case DetectionScriptType.FileBasedEXE:
                    // The two file-based cases share one builder and differ only in the fileType
                    // tag, which changes the range tests.
                    return BuildFileBasedScript(svmData.AlwaysInstallable, paths, minimumVersion, maximumVersion, "EXE");

                case DetectionScriptType.FileBasedMSI:
                    return BuildFileBasedScript(svmData.AlwaysInstallable, paths, minimumVersion, maximumVersion, "MSI");

                case DetectionScriptType.RegistryBasedMsiWingetNoPath:
                    return BuildRegistryWingetScript(svmData.AlwaysInstallable, minimumVersion, maximumVersion, svmData, paths);

                case DetectionScriptType.RegistryBasedExeWingetNoPath:
                    return BuildRegistryNoPrimaryPathScript(svmData.AlwaysInstallable, minimumVersion, maximumVersion, svmData, paths);

                case DetectionScriptType.SpsAlwaysInstall:
                    return BuildSpsAlwaysInstallScript(paths, minimumVersion, maximumVersion, svmData);

                case DetectionScriptType.SpsUpdate:
                    return BuildSpsUpdateScript(paths, minimumVersion, maximumVersion, svmData);

                case DetectionScriptType.SpsUninstall:
                    return BuildSpsUninstallScript(paths, minimumVersion, maximumVersion, svmData);

                // Reached only for an enum value that no case above handles.
                default:
                    // Fallback to original logic for backward compatibility
                    return BuildLegacyScript(svmData.AlwaysInstallable, paths, minimumVersion, maximumVersion);
            }
        }

        /// <summary>
        /// Builds file-based detection script (FileBasedEXE or FileBasedMSI)
        /// </summary>
        private static string BuildFileBasedScript(bool isAlwaysInstallable, string[] paths, string minimumVersion, string maximumVersion, string fileType)
        {
            // Writes the paths, then the version variables, then a loop that leaves at the first
            // existing file whose version settles the outcome, then a footer for when no file did.
            // In these scripts, a branch that calls Clear-Host, writes to null and exits 0
            // produces no output, which the in-script comments tie to making the package
            // applicable. Branches that print text before exiting stand for the other outcomes.
            var script = new StringBuilder();

            // paths array
            script.AppendLine(BuildPathsArray(paths));

            // version variables
            script.AppendLine($"$minimum_version = \"{minimumVersion}\"");
            // The versions arrive already escaped and are cast to [Version] in the script, so a
            // value that is not a valid version makes the cast fail on the client.
            script.AppendLine($"$maximum_version = \"{maximumVersion}\"");

            // file-based detection logic
            script.AppendLine("foreach($path in $paths)");
            script.AppendLine("{");
            // Paths that do not exist are skipped, so with an empty list or only missing files the
            // footer alone decides the result.
            script.AppendLine("if (Test-Path $path) {");

            // For both MSI and EXE primary file detection, use the specific logic
            script.AppendLine("        # Get the version of the application");
            script.AppendLine("        $versionInfo = (Get-Item $path).VersionInfo");
            // The version is rebuilt from the four numeric file-version fields rather than the
            // FileVersion string, so it always has four parts, such as 2.1.0.5.
            script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");

            script.AppendLine("        if ($currentVersion) {");
            script.AppendLine("            # Convert versions to comparable format");
            script.AppendLine("            $current = [Version]$currentVersion");
            script.AppendLine("            $minimum = [Version]$minimum_version");
            script.AppendLine("            $maximum = [Version]$maximum_version");

            if (fileType == "MSI")
            {
                script.AppendLine("            # Check if version is in the required range");
                // For an always-installable MSI, a file at or above the maximum writes a message
                // and the loop goes on to the next path; a lower version exits silently at once.
                if (isAlwaysInstallable)
                {
                    script.AppendLine("            if ($current -ge $maximum) {");
                    script.AppendLine("                   #mandatory to make the package as applicable");
                    script.AppendLine("                   Write-Output \" Package not applicable or package already installed\"");
                    script.AppendLine("            } else {");
                    script.AppendLine("                 Clear-Host");
                    script.AppendLine("                 write-host *> $null");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            }");
                }
                else
                {
                    // For a non-always MSI, a version strictly inside the range exits silently,
                    // one equal to the maximum prints Product installed, and anything else prints
                    // the range message. All three end with exit 0, so only the footer can return
                    // exit 1.
                    script.AppendLine("            if ($current -gt $minimum -and $current -lt $maximum) {");
                    script.AppendLine("                 Clear-Host");
                    script.AppendLine("                 write-host *> $null  #mandatory to make the package as applicable");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            } elseif($current -eq $maximum) {");
                    script.AppendLine("                write-host \"Product installed\"");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            } else {");
                    script.AppendLine("                Write-Output \"Application version $currentVersion is outside the required range (>$minimum_version and <$maximum_version) - Package not applicable\"");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            }");
                }
            }
            else // EXE
            {
                // An always-installable EXE leaves the script only when the file is at or above
                // the maximum; a lower version moves on to the next path and finally to the silent
                // footer.
                if (isAlwaysInstallable)
                {
                    script.AppendLine("            # Check if version is greater than minimum_version and less than maximum_version");
                    script.AppendLine("            if ($current -ge $maximum) {");
                    script.AppendLine("                   #mandatory to make the package as applicable");
                    script.AppendLine("                   Write-Output \" Package not applicable or package already installed\"");
                    script.AppendLine("                   exit 0");
                    script.AppendLine("            }");
                }
                else
                {
                    script.AppendLine("            # Check if version is greater than $minimum_version and less than $maximum_version");
                    script.AppendLine("            if ($current -lt $maximum -and $current -ge $minimum  ) {");
                    script.AppendLine("                Clear-Host");
                    script.AppendLine("                write-host *> $null");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            } elseif($current -eq $maximum) {");
                    script.AppendLine("                write-host \"Product installed\"");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            } else {");
                    script.AppendLine("                write-host \"Product outside the range\"");
                    script.AppendLine("                exit 0");
                    script.AppendLine("            }");
                }
            }
            script.AppendLine("        }");
            script.AppendLine("}");
            script.AppendLine("}");

            // The footer runs only when no existing file caused an exit. Always-installable
            // scripts end silently without an explicit exit; the others print Package Not
            // Applicable and exit 1.
            if (isAlwaysInstallable)
            {
                script.AppendLine("Clear-Host");
                script.AppendLine("write-host *> $null");
            }
            else if (!isAlwaysInstallable)
            {
                script.AppendLine("write-host \"Package Not Applicable\"");
                script.AppendLine("exit 1");
            }


            return script.ToString();
        }

        /// <summary>
        /// Builds Winget registry detection script for MSI applications (product code based)
        /// </summary>
        private static string BuildRegistryWingetScript(bool isAlwaysInstallable, string minimumVersion, string maximumVersion, SvmData svmData, string[] paths)
        {
            // Three stages run in order until one of them exits: the file-version loop over
            // $paths, a product-code lookup in four Uninstall keys, and a registry search by
            // display name and version.
            var script = new StringBuilder();
            // ProductCode and ProductName are escaped for double-quoted PowerShell strings; when
            // they are missing, fixed fallback strings are written instead.
            var productCode = EscapePowerShellString(svmData?.ProductCode ?? "{PRODUCT-CODE-PLACEHOLDER}");
            var displayName = EscapePowerShellString(svmData?.ProductName ?? "APPLICATION-NAME");

            // Version variables
            script.AppendLine($"$minimum_version = \"{minimumVersion}\"");
            script.AppendLine($"$maximum_version = \"{maximumVersion}\"");
            script.AppendLine("");
            script.AppendLine(BuildPathsArray(paths));
            script.AppendLine("");

            // The file loop has the same outcomes as the file-based MSI template, except for the
            // exit code noted below. A record routed here without paths gets an empty loop and
            // goes straight to the registry checks.
            if (isAlwaysInstallable)
            {

                // These lines are not interpolated C# strings, so the double-brace product_name
                // text reaches the script unchanged.
                script.AppendLine("foreach($path in $paths)");
                script.AppendLine("{");
                script.AppendLine("if (Test-Path $path) {");
                script.AppendLine("       # Get the version of {{product_name}} on client");
                script.AppendLine("       $versionInfo = (Get-Item $path).VersionInfo");
                script.AppendLine("       #$currentVersion = $versionInfo.FileVersion");
                script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");
                script.AppendLine("       if ($currentVersion) {");

                script.AppendLine("           # Convert versions to comparable format");
                script.AppendLine("           $current = [Version]$currentVersion");
                script.AppendLine("           $minimum = [Version]$minimum_version");
                script.AppendLine("           $maximum = [Version]$maximum_version");

                script.AppendLine("           # Check if version is greater than $minimum_version and less than $maximum_version");
                // For always-installable packages the first existing file exits the script: with a
                // message when it is at or above the maximum, silently when it is below.
                script.AppendLine("           if ($current -ge  $maximum) {");
                script.AppendLine("               write-host \"Package not applicable\"");
                script.AppendLine("               exit 0");
                script.AppendLine("           } else {");
                script.AppendLine("               clear-Host");
                script.AppendLine("               write-host *> $null");
                script.AppendLine("");
                script.AppendLine("               exit 0");
                script.AppendLine("           }");
                script.AppendLine("       }");
                script.AppendLine("}");
                script.AppendLine("}");
                script.AppendLine("");
                script.AppendLine("");
            }
            else
            {
                script.AppendLine("foreach($path in $paths)");
                script.AppendLine("{");
                script.AppendLine("if (Test-Path $path) {");
                script.AppendLine("       # Get the version of {{product_name}} on client");
                script.AppendLine("       $versionInfo = (Get-Item $path).VersionInfo");
                script.AppendLine("       #$currentVersion = $versionInfo.FileVersion");
                script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");
                script.AppendLine("       if ($currentVersion) {");

                script.AppendLine("           # Convert versions to comparable format");
                script.AppendLine("           $current = [Version]$currentVersion");
                script.AppendLine("           $minimum = [Version]$minimum_version");
                script.AppendLine("           $maximum = [Version]$maximum_version");

                script.AppendLine("           # Check if version is greater than $minimum_version and less than $maximum_version");
                script.AppendLine("           if ($current -gt $minimum -and $current -lt $maximum) {");
                script.AppendLine("                Clear-Host");
                script.AppendLine("                write-host *> $null  #mandatory to make the package as applicable ");
                script.AppendLine("                exit 0");
                script.AppendLine("           } elseif($current -eq $maximum) {");
                script.AppendLine("               write-host \"Product installed\"");
                script.AppendLine("               exit 0");
                script.AppendLine("           } else {");
                script.AppendLine("               Write-Output \"{{product_name}} version $currentVersion is outside the required range (>$minimum_version and <$maximum_version) - Package not applicable\"");
                // Unlike the file-based template, a file outside the range makes this script exit
                // 1.
                script.AppendLine("               exit 1");
                script.AppendLine("           }");
                script.AppendLine("       }");
                script.AppendLine("}");
                script.AppendLine("}");
            }

            // Product code registry detection
            script.AppendLine("$doInstall = 1");
            // Product code detection
            script.AppendLine("############################# CHECK USING PRODUCT CODE BLOCK ########################");
            // $ProductCode is the escaped code as stored. It is appended to each Uninstall path,
            // so it finds a key only when its text equals the key name, braces included.
            script.AppendLine($"$ProductCode=\"{productCode}\"");
            script.AppendLine("$P_paths = @(");
            script.AppendLine("\"HKLM:\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\$ProductCode\",");
            script.AppendLine("\"HKLM:\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\$ProductCode\",");
            script.AppendLine("\"HKCU:\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\$ProductCode\",");
            script.AppendLine("\"HKCU:\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\$ProductCode\"");
            script.AppendLine(")");
            // Any of the four keys having a DisplayVersion makes the script print that version and
            // exit 0, so the registry block below is never reached once the product code is found.
            script.AppendLine("foreach ($ppath in $P_paths) {");
            script.AppendLine("if (Test-Path $ppath) {");
            script.AppendLine("$app = Get-ItemProperty $ppath -ErrorAction SilentlyContinue");
            script.AppendLine("if ($app.DisplayVersion) {");
            script.AppendLine("$doInstall=0");
            script.AppendLine("Write-Host \"Version: $($app.DisplayVersion)\"");
            script.AppendLine("exit 0");
            script.AppendLine("}");
            script.AppendLine("}");
            script.AppendLine("}");
            script.AppendLine("######################################### PRODUCT CODE BLOCK END#######################################################");
            script.AppendLine("######################################### REGISTRY BLOCK #######################################################");
            // Registry-based version/name detection
            script.AppendLine("if($doinstall -eq 1)");
            script.AppendLine("{");

            if (isAlwaysInstallable)
            {
                // For always-installable packages only the one HKLM key named by the product code
                // is read. A match needs DisplayName to contain the name and DisplayVersion to
                // equal the maximum as a string.
                script.AppendLine("$reg_path = \"HKLM:\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + productCode + "\"");
                script.AppendLine("$apps = Get-ItemProperty $reg_path -ErrorAction SilentlyContinue | Where-Object {" );
                script.AppendLine("$_.DisplayName -like \"*" + displayName + "*\" -and $_.DisplayVersion -eq \"" + maximumVersion + "\"");
                    script.AppendLine("}");

                script.AppendLine("if ($apps) {");
                script.AppendLine("$DoInstall = 0");
                script.AppendLine("Write-Host \"REG: Package '" + displayName + "' version '" + maximumVersion + "' is installed. Product already exist\"");
                script.AppendLine("exit 0");
                script.AppendLine("}");
            }
            else
            {
                // Otherwise every entry under the four Uninstall roots is searched. An exact
                // [version] match prints the installed message, and an entry with a lower version
                // makes the script exit silently.
                script.AppendLine("$reg_paths = @(");
                script.AppendLine("\"HKLM:\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*\",");
                script.AppendLine("\"HKLM:\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*\",");
                script.AppendLine("\"HKCU:\\Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*\",");
                script.AppendLine("\"HKCU:\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*\"");
                script.AppendLine(")");
                script.AppendLine("foreach ($rpath in $reg_paths) {");
                script.AppendLine("$apps = Get-ItemProperty $rpath -ErrorAction SilentlyContinue | Where-Object {");
                // The exact-match filter uses the name as a prefix pattern (name*), while the
                // lower-version filter below uses *name*, which matches the name anywhere in
                // DisplayName.
                script.AppendLine("$_.DisplayName -like \"" + displayName + "*\" -and [version]$_.DisplayVersion -eq [version]\"" + maximumVersion + "\"");
                    script.AppendLine("}");

                script.AppendLine("if ($apps) {");
                script.AppendLine("$DoInstall = 0");
                script.AppendLine("$appExists=$true");
                script.AppendLine("Write-Host \"REG: Package '" + displayName + "' version '" + maximumVersion + "' is installed. $rpath Product already exist\"");
                script.AppendLine("exit 0");
                    script.AppendLine("}");

                    // Both filters run on one root before the loop moves to the next, so a lower
                    // version under an earlier root exits before an exact match under a later root
                    // is seen.
                    script.AppendLine("$apps = Get-ItemProperty $rpath -ErrorAction SilentlyContinue | Where-Object {");
                script.AppendLine("$_.DisplayName -like \"*" + displayName + "*\" -and [version]$_.DisplayVersion -lt [version]\"" + maximumVersion + "\"");
                    script.AppendLine("}");

                script.AppendLine("if ($apps) {");
                script.AppendLine("Clear-Host");
                script.AppendLine("write-host *> $null  #mandatory to make the package as applicable");
                script.AppendLine("exit 0");
                script.AppendLine("}");
                script.AppendLine("}");
            }
            script.AppendLine("}");
            script.AppendLine("######################################### REGISTRY BLOCK END #######################################################");
            // For non-always packages nothing matched, so the script prints Package not applicable
            // and exits 1.
            if (!isAlwaysInstallable)
            {
                script.AppendLine("write-host \"Package not applicable\"");
                script.AppendLine("exit 1");
            }
            // For always-installable packages, reaching this point with $doInstall at 1 ends the
            // script silently.
            if (isAlwaysInstallable)
            {
                script.AppendLine("if ($doInstall -eq 1)");
                script.AppendLine("{");
                script.AppendLine("     Clear-Host");
                script.AppendLine("     write-host *> $null  #mandatory to make the package as applicable");
                script.AppendLine("}");
                script.AppendLine("else");
                script.AppendLine("{");
                script.AppendLine("Write-host \"Not applicable\"");
                script.AppendLine("exit 1");
                script.AppendLine("}");
            }
            return script.ToString();

        }

        /// <summary>
        /// Builds Winget registry detection script for EXE applications without primary file paths
        /// </summary>
        private static string BuildRegistryNoPrimaryPathScript(bool isAlwaysInstallable, string minimumVersion, string maximumVersion, SvmData svmData, string[] paths)
        {
            // Uses the same file loop as the product-code template, then searches only the 64-bit
            // HKLM Uninstall entries by display name and the maximum version; no product code is
            // involved.
            var script = new StringBuilder();
            var displayName = EscapePowerShellString(svmData?.ProductName ?? "APPLICATION-NAME");

            // Version variables
            script.AppendLine($"$minimum_version = \"{minimumVersion}\"");
            script.AppendLine($"$maximum_version = \"{maximumVersion}\"");
            // $doInstall is set here and not changed before the registry block, so the
            // always-installable guard below is true whenever it runs.
            script.AppendLine("$doInstall = 1");
            script.AppendLine(BuildPathsArray(paths));
            script.AppendLine("");

            if (isAlwaysInstallable)
            {

                script.AppendLine("foreach($path in $paths)");
                script.AppendLine("{");
                script.AppendLine("if (Test-Path $path) {");
                script.AppendLine("       # Get the version of {{product_name}} on client");
                script.AppendLine("       $versionInfo = (Get-Item $path).VersionInfo");
                script.AppendLine("       #$currentVersion = $versionInfo.FileVersion");
                script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");
                script.AppendLine("       if ($currentVersion) {");

                script.AppendLine("           # Convert versions to comparable format");
                script.AppendLine("           $current = [Version]$currentVersion");
                script.AppendLine("           $minimum = [Version]$minimum_version");
                script.AppendLine("           $maximum = [Version]$maximum_version");

                script.AppendLine("           # Check if version is greater than $minimum_version and less than $maximum_version");
                script.AppendLine("           if ($current -ge  $maximum) {");
                script.AppendLine("               write-host \"Package not applicable\"");
                script.AppendLine("               exit 0");
                script.AppendLine("           } else {");
                script.AppendLine("               clear-Host");
                script.AppendLine("               write-host *> $null");
                script.AppendLine("");
                script.AppendLine("               exit 0");
                script.AppendLine("           }");
                script.AppendLine("       }");
                script.AppendLine("}");
                script.AppendLine("}");
                script.AppendLine("");
                script.AppendLine("");
            }
            else
            {
                script.AppendLine("foreach($path in $paths)");
                script.AppendLine("{");
                script.AppendLine("if (Test-Path $path) {");
                script.AppendLine("       # Get the version of {{product_name}} on client");
                script.AppendLine("       $versionInfo = (Get-Item $path).VersionInfo");
                script.AppendLine("       #$currentVersion = $versionInfo.FileVersion");
                script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");
                script.AppendLine("       if ($currentVersion) {");

                script.AppendLine("           # Convert versions to comparable format");
                script.AppendLine("           $current = [Version]$currentVersion");
                script.AppendLine("           $minimum = [Version]$minimum_version");
                script.AppendLine("           $maximum = [Version]$maximum_version");

                script.AppendLine("           # Check if version is greater than $minimum_version and less than $maximum_version");
                script.AppendLine("           if ($current -gt $minimum -and $current -lt $maximum) {");
                script.AppendLine("                Clear-Host");
                script.AppendLine("                write-host *> $null  #mandatory to make the package as applicable ");
                script.AppendLine("                exit 0");
                script.AppendLine("           } elseif($current -eq $maximum) {");
                script.AppendLine("               write-host \"Product installed\"");
                script.AppendLine("               exit 0");
                script.AppendLine("           } else {");
                script.AppendLine("               Write-Output \"{{product_name}} version $currentVersion is outside the required range (>$minimum_version and <$maximum_version) - Package not applicable\"");
                script.AppendLine("               exit 1");
                script.AppendLine("           }");
                script.AppendLine("       }");
                script.AppendLine("}");
                script.AppendLine("}");
            }

            // Registry detection by display name and version

            script.AppendLine("$reg_path=\"HKLM:\\Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*\"");
            // The name and version are held in script variables and matched with *$reg_name*, so
            // the name may appear anywhere in DisplayName. With name Tool and version 3.2, an
            // entry named Tool 3.2 x64 with DisplayVersion 3.2 counts as installed.
            script.AppendLine("$reg_name=\"" + displayName + "\"");
            script.AppendLine("$reg_version=\"" + maximumVersion + "\"");
            if (isAlwaysInstallable)
            {
                script.AppendLine("if($doInstall -eq 1)");
                script.AppendLine("{");
                script.AppendLine("$apps = Get-ItemProperty $reg_path -ErrorAction SilentlyContinue | Where-Object {");
                // The installed test compares DisplayVersion with the maximum as strings, so 3.2
                // and 3.2.0 do not match; only the lower-version test casts to [version].
                script.AppendLine("$_.DisplayName -like \"*$reg_name*\" -and $_.DisplayVersion -eq $reg_version");
                    script.AppendLine("}");

                script.AppendLine("if ($apps) {");
                script.AppendLine("$DoInstall = 0");
                script.AppendLine("Write-Host \"REG: Package $reg_name version $reg_version is installed. Product already exist\"");
                script.AppendLine("exit 0");
                script.AppendLine("}");
                // For always-installable packages, no matching entry ends the script silently with
                // exit 0.
                script.AppendLine("else");
                script.AppendLine("{");
                script.AppendLine("Clear-Host");
                script.AppendLine("write-host *> $null");
                script.AppendLine("exit 0");
                script.AppendLine("}");
                script.AppendLine("}");
            }
            else
            {
                // For non-always packages, an exact match prints the installed message, a lower
                // version exits silently, and anything else prints Package not applicable and
                // exits 1.
                script.AppendLine("$apps = Get-ItemProperty $reg_path -ErrorAction SilentlyContinue | Where-Object {");
                script.AppendLine("$_.DisplayName -like \"*$reg_name*\" -and $_.DisplayVersion -eq $reg_version");
                    script.AppendLine("}");

                script.AppendLine("if ($apps) {");
                script.AppendLine("write-host \"Package $reg_name version $reg_version is already installed.\"");
                script.AppendLine("exit 0");
                script.AppendLine("}");
                script.AppendLine("$apps = Get-ItemProperty $reg_path -ErrorAction SilentlyContinue | Where-Object {");
                script.AppendLine("$_.DisplayName -like \"*$reg_name*\" -and [version]$_.DisplayVersion -lt [version]$reg_version");
                    script.AppendLine("}");

                script.AppendLine("if ($apps) {");
                script.AppendLine("Clear-Host");
                script.AppendLine("write-host *> $null");
                script.AppendLine("exit 0");
                script.AppendLine("}");
                script.AppendLine("else");

                script.AppendLine("{");
                script.AppendLine("Write-Host \"Package not applicable\"");
                script.AppendLine("exit 1");
                script.AppendLine("}");
            }

            return script.ToString();
        }





        private static string BuildSpsAlwaysInstallScript(string[] paths, string minimumVersion, string maximumVersion, SvmData svmData)
        {
            var script = new StringBuilder();
            script.AppendLine("# SPS Always Install Detection Script");

            BuildSpsScriptHeader(script, minimumVersion, maximumVersion);
            BuildSpsPathsArray(script, paths);
            // The registry flag is computed before the loop but checked only after it.
            BuildSpsRegistryCondition(script, svmData.PackageGuid);

            script.AppendLine("foreach($path in $paths)");
            script.AppendLine("{");
            script.AppendLine("    if(Test-Path $path)");
            script.AppendLine("    {");
            script.AppendLine("        $versionInfo = (Get-Item $path).VersionInfo");
            script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");
            script.AppendLine();
            // An in-range file breaks with $doInstall still 1. A file at or above the maximum
            // prints and breaks with $doInstall 0. For a file below the minimum neither branch
            // matches, and the loop moves to the next path.
            script.AppendLine("        if(([version]$currentVersion -ge [version]$minimum_version) -and ([version]$currentVersion -lt [version]$maximum_version))");
            script.AppendLine("        {");
            script.AppendLine("            break;");
            script.AppendLine("        }");
            script.AppendLine("        elseif(([version]$currentVersion -ge [version]$maximum_version))");
            script.AppendLine("        {");
            script.AppendLine("            $doInstall=0");
            script.AppendLine("            Write-Host \"package already installed\" $path \"with version\" $currentVersion");
            script.AppendLine("            $appExists=$true");
            script.AppendLine("            break;");
            script.AppendLine("        }");
            script.AppendLine("    }");
            script.AppendLine("}");
            script.AppendLine();
            // The registry flag overrides the file result: when the key exists, the script prints
            // and exits 0 even if a file was in range.
            script.AppendLine("if($RegistryCondition)");
            script.AppendLine("{");
            script.AppendLine("    $doInstall=0");
            script.AppendLine("    write-host \"Package already installed\"");
            script.AppendLine("    exit 0");
            script.AppendLine("}");
            script.AppendLine();

            // $doInstall 1 means no file at or above the maximum was found, and the script then
            // exits silently.
            script.AppendLine("if($doInstall)");
            script.AppendLine("{");
            script.AppendLine("    Clear-Host");
            script.AppendLine("    Write-Host *> $null");
            script.AppendLine("    exit 0");
            script.AppendLine("}");

            return script.ToString();
        }

        /// <summary>
        /// Defines the two helper functions before calling them, because a PowerShell script can
        /// call a function only after its definition has run. The function is called before the
        /// registry test, so an existing in-range file exits silently from within fileVersionExists
        /// before the registry flag is consulted.
        /// </summary>
        private static string BuildSpsUpdateScript(string[] paths, string minimumVersion, string maximumVersion, SvmData svmData)
        {
            var script = new StringBuilder();
            script.AppendLine("# SPS Update Detection Script");

            BuildSpsScriptHeader(script, minimumVersion, maximumVersion);
            BuildSpsPathsArray(script, paths);
            BuildSpsRegistryCondition(script, svmData.PackageGuid);

            // Add file version checking function
            BuildSpsFileVersionFunction(script);
            BuildSpsFileVersionExistsFunction(script);

            // fileVersionExists returns $true when an existing file is outside the range; when one
            // is inside the range, the function exits the whole script itself.
            script.AppendLine("$fileExists = fileVersionExists $paths");
            script.AppendLine("if($RegistryCondition)");
            script.AppendLine("{");
            script.AppendLine("    write-host \"Package already exists\"");
            script.AppendLine("    exit 0");
            script.AppendLine("}");
            // Either the registry flag or an out-of-range file prints Package already exists and
            // exits 0; with neither, the script exits 1.
            script.AppendLine("if($fileExists)");
            script.AppendLine("{");
            script.AppendLine("    write-host \"Package already exists\"");
            script.AppendLine("    exit 0");
            script.AppendLine("}");
            script.AppendLine();
            script.AppendLine("Write-Host \"package Not applicable\"");
            script.AppendLine("exit 1");
            return script.ToString();
        }

        /// <summary>
        /// Uninstall variant: if any listed file exists, the script exits silently from inside the
        /// function. Otherwise the registry flag, or the absence of files, prints a message and
        /// exits 0.
        /// </summary>
        private static string BuildSpsUninstallScript(string[] paths, string minimumVersion, string maximumVersion, SvmData svmData)
        {
            var script = new StringBuilder();
            script.AppendLine("# SPS Uninstall Detection Script");

            // Build script using helper methods for better maintainability
            BuildSpsScriptHeader(script, minimumVersion, maximumVersion);
            script.AppendLine("$doInstall = 1");
            script.AppendLine();

            BuildSpsPathsArray(script, paths);
            script.AppendLine();

            // Uses the uninstall registry helper, which writes the same test as
            // BuildSpsRegistryCondition but without a trailing blank line; the caller adds one.
            BuildSpsUninstallRegistryCondition(script, svmData.PackageGuid);
            script.AppendLine();

            // Add file version checking function
            BuildSpsFileVersionFunction(script);
            script.AppendLine();

            BuildSpsUninstallFileVersionExistsFunction(script);
            script.AppendLine();

            // Execute uninstall detection
            script.AppendLine("$fileExists = fileVersionExists $paths");
            // The function returns only when no listed file exists, and then it returns $false. So
            // when the registry key is absent, the !$fileExists branch decides the result.
            script.AppendLine("if($RegistryCondition)");
            script.AppendLine("{");
            script.AppendLine("    Write-Host \"package already uninstalled\"");
            script.AppendLine("    exit 0");
            script.AppendLine("}");
            script.AppendLine("if(!$fileExists)");
            script.AppendLine("{");
            script.AppendLine("    Write-Host \"package not applicable for uninstall\"");
            script.AppendLine("    exit 0");
            script.AppendLine("}");

            return script.ToString();
        }

        /// <summary>
        /// Shared header for the three SPS scripts: both version bounds as strings and $doInstall
        /// set to 1. fileVersionExists reads these script-level variables through PowerShell's
        /// dynamic scoping, so the header must come before any call to it.
        /// </summary>
        private static void BuildSpsScriptHeader(StringBuilder script, string minimumVersion, string maximumVersion)
        {
            script.AppendLine($"$minimum_version = \"{minimumVersion}\"");
            script.AppendLine($"$maximum_version = \"{maximumVersion}\"");
            script.AppendLine("$doInstall = 1");
            script.AppendLine();
        }

        /// <summary>
        /// Writes the same array form as BuildPathsArray, but directly into the caller's builder,
        /// and ends with a blank line. Two paths give $paths = @( followed by "A", and "B" on
        /// separate lines, then the closing parenthesis.
        /// </summary>
        private static void BuildSpsPathsArray(StringBuilder script, string[] paths)
        {
            script.Append("$paths = @(");
            // An empty list gives $paths = @() on one line, because the opening text was written
            // with Append.
            if (paths.Length > 0)
            {
                script.AppendLine();
                for (int i = 0; i < paths.Length; i++)
                {
                    // Every entry except the last gets a comma, so n paths produce n-1 commas.
                    var comma = i < paths.Length - 1 ? "," : "";
                    script.AppendLine($"    \"{paths[i]}\"{comma}");
                }
                script.AppendLine(")");
            }
            else
            {
                script.AppendLine(")");
            }
            script.AppendLine();
        }

        private static void BuildSpsRegistryCondition(StringBuilder script, Guid packageGuid)
        {
            // The Guid is written in its default ToString form: 32 hex digits with hyphens and no
            // braces. The flag is true when the package key exists under either the native or the
            // Wow6432Node view of HKLM Software, and the single quotes keep PowerShell from
            // expanding anything in the key path.
            script.AppendLine($"$RegistryCondition = [bool](Test-Path 'HKLM:\\Software\\Secunia\\Updates\\Installed\\{packageGuid}') -or (Test-Path 'HKLM:\\SOFTWARE\\Wow6432Node\\Secunia\\Updates\\Installed\\{packageGuid}')");
            script.AppendLine();
        }

        /// <summary>
        /// get-fileversion returns the four-part file version, or $null when the path is missing or
        /// reading it throws.
        /// </summary>
        private static void BuildSpsFileVersionFunction(StringBuilder script)
        {
            script.AppendLine("function get-fileversion");
            script.AppendLine("{");
            script.AppendLine("    param([string]$filePath)");
            script.AppendLine("    try");
            script.AppendLine("    {");
            script.AppendLine("        if(Test-Path $filePath)");
            script.AppendLine("        {");
            script.AppendLine("            $verInfo = (Get-Item $filePath).VersionInfo");
            script.AppendLine("            return \"$($verInfo.FileMajorPart).$($verInfo.FileMinorPart).$($verInfo.FileBuildPart).$($verInfo.FilePrivatePart)\"");
            script.AppendLine("        }");
            script.AppendLine("        return $null");
            script.AppendLine("    }");
            script.AppendLine("    catch");
            script.AppendLine("    {");
            script.AppendLine("        return $null");
            script.AppendLine("    }");
            script.AppendLine("}");
            script.AppendLine();
        }

        private static void BuildSpsFileVersionExistsFunction(StringBuilder script)
        {
            script.AppendLine("function fileVersionExists($paths)");
            script.AppendLine("{");
            script.AppendLine("    $appExists = $false");
            script.AppendLine();
            script.AppendLine("    foreach($path in $paths)");
            script.AppendLine("    {");
            // The version is read before the existence test; for a missing path it is $null and is
            // not used.
            script.AppendLine("        $fileVersion = get-fileversion $path");
            script.AppendLine("        if(Test-Path $path)");
            script.AppendLine("        {");
            script.AppendLine("            if(([version]$fileVersion -ge [version]$minimum_version) -and ([version]$fileVersion -lt [version]$maximum_version))");
            script.AppendLine("            {");
            script.AppendLine("                Clear-Host");
            script.AppendLine("                Write-Host *> $null");
            script.AppendLine("                exit 0");
            script.AppendLine("            }");
            script.AppendLine("            else");
            script.AppendLine("            {");
            script.AppendLine("                Write-Host \"Found\" $path \"with version\" $fileVersion");
            script.AppendLine("                $appExists=$true");
            // Write-Host output does not enter the pipeline, so the function's result is only the
            // returned $appExists.
            script.AppendLine("                break;");
            script.AppendLine("            }");
            script.AppendLine("        }");
            script.AppendLine("    }");
            // $appExists stays $false when none of the listed files exists.
            script.AppendLine("    return $appExists");
            script.AppendLine("}");
            script.AppendLine();
        }

        private static void BuildSpsUninstallRegistryCondition(StringBuilder script, Guid packageGuid)
        {
            script.AppendLine($"$RegistryCondition = [bool](Test-Path 'HKLM:\\Software\\Secunia\\Updates\\Installed\\{packageGuid}') -or (Test-Path 'HKLM:\\SOFTWARE\\Wow6432Node\\Secunia\\Updates\\Installed\\{packageGuid}')");
        }

        /// <summary>
        /// Uninstall check: any existing listed file exits the script silently, and its version is
        /// never compared. With no existing file, the function prints No app found followed by
        /// False and returns $false.
        /// </summary>
        private static void BuildSpsUninstallFileVersionExistsFunction(StringBuilder script)
        {
            script.AppendLine("function fileVersionExists($paths)");
            script.AppendLine("{");
            script.AppendLine("    $appExists = $false");
            script.AppendLine();
            script.AppendLine("    foreach($path in $paths)");
            script.AppendLine("    {");
            script.AppendLine("        $fileVersion = get-fileversion $path");
            script.AppendLine("        if(Test-Path $path)");
            script.AppendLine("        {");
            script.AppendLine("            Clear-Host");
            script.AppendLine("            Write-Host *> $null");
            script.AppendLine("            exit 0");
            script.AppendLine("        }");
            script.AppendLine("    }");
            script.AppendLine("    write-host \"No app found\" $appExists");
            script.AppendLine("    return $appExists");
            script.AppendLine("}");
        }


        /// <summary>
        /// Builds legacy script maintaining backward compatibility
        /// </summary>
        private static string BuildLegacyScript(bool isAlwaysInstallable, string[] paths, string minimumVersion, string maximumVersion)
        {
            // Builds the same paths and version prelude as the file-based template, but from
            // smaller helpers; its range checks and footer differ as described at each helper.
            var script = new StringBuilder();

            // paths array
            script.AppendLine(BuildPathsArray(paths));

            // version variables
            script.AppendLine($"$minimum_version = \"{minimumVersion}\"");
            script.AppendLine($"$maximum_version = \"{maximumVersion}\"");

            // Legacy detection logic
            script.AppendLine("foreach($path in $paths)");
            script.AppendLine("{");
            script.AppendLine("if (Test-Path $path) {");
            // The detection lines must come first, because the comparison block uses the
            // $currentVersion they set.
            script.AppendLine(BuildVersionDetectionLogic(isAlwaysInstallable));
            script.AppendLine(BuildVersionComparisonLogic(isAlwaysInstallable));
            script.AppendLine("}");
            script.AppendLine("}");

            // Footer based on installability
            script.AppendLine(BuildScriptFooter(isAlwaysInstallable));

            return script.ToString();
        }

        /// <summary>
        /// Builds the paths array for detection
        /// </summary>
        private static string BuildPathsArray(string[] paths)
        {
            // Returns a standalone $paths assignment. Entries are wrapped in double quotes and not
            // escaped again here, since BuildDetectionMethod already escaped the file paths and
            // left the environment expressions to expand.
            var script = new StringBuilder();

            // An empty list gives $paths = @(), and the template loops then run zero times.
            if (paths.Length == 0)
            {
                script.AppendLine("$paths = @()");
                return script.ToString();
            }

            script.AppendLine("$paths = @(");
            for (int i = 0; i < paths.Length; i++)
            {
                // Commas go only between entries, so three paths give two commas, with the closing
                // parenthesis on its own line.
                script.Append($"    \"{paths[i]}\"");
                if (i < paths.Length - 1)
                {
                    script.Append(",");
                }
                script.AppendLine();
            }
            script.AppendLine(")");

            return script.ToString();
        }

        /// <summary>
        /// Builds the version detection logic
        /// </summary>
        private static string BuildVersionDetectionLogic(bool isAlwaysInstallable)
        {
            // Shared start of the loop body: records the file's four-part version in
            // $currentVersion.
            var script = new StringBuilder();

            script.AppendLine("        # Get the version of the application");
            // The extra lines for non-always packages are PowerShell comments in the output and do
            // nothing at run time.
            if (!isAlwaysInstallable)
            { script.AppendLine("        #write-host \"Application available\""); }
            script.AppendLine("        $versionInfo = (Get-Item $path).VersionInfo");
            script.AppendLine("        $currentVersion = \"$($versionInfo.FileMajorPart).$($versionInfo.FileMinorPart).$($versionInfo.FileBuildPart).$($versionInfo.FilePrivatePart)\"");

            if (!isAlwaysInstallable)
            {
                script.AppendLine("        #write-host \"File version\" $currentVersion,");
                script.AppendLine("        #$maximum_version, $minimum_version");
            }

            return script.ToString();
        }

        /// <summary>
        /// Builds the version comparison logic
        /// </summary>
        private static string BuildVersionComparisonLogic(bool isAlwaysInstallable)
        {
            // Opens an if on $currentVersion and casts the three versions; the closing brace is
            // written at the end of this method.
            var script = new StringBuilder();

            script.AppendLine("        if ($currentVersion) {");
            script.AppendLine("            # Convert versions to comparable format");
            script.AppendLine("            $current = [Version]$currentVersion");
            script.AppendLine("            $minimum = [Version]$minimum_version");
            script.AppendLine("            $maximum = [Version]$maximum_version");

            if (isAlwaysInstallable)
            {
                script.AppendLine("            # Check if version is greater than minimum_version and less than maximum_version");
                // For always-installable packages, a version at or above the maximum prints and
                // exits 0. $maximum_version is a string here, and PowerShell converts it to the
                // left operand's [Version] type before comparing.
                script.AppendLine("            if ($current -ge $maximum_version) {");
                script.AppendLine("                   #mandatory to make the package as applicable");
                script.AppendLine("                   Write-Output \" Package not applicable or package already installed\"");
                script.AppendLine("                   exit 0");
                script.AppendLine("            }");
            }
            else
            {
                script.AppendLine("            # Check if version is greater than $minimum_version and less than $maximum_version");
                // For non-always packages, a version from the minimum up to, but not including,
                // the maximum exits silently; at the maximum it prints Product installed; any
                // other version moves on to the next path.
                script.AppendLine("            if ($current -lt $maximum -and $current -ge $minimum  ) {");
                script.AppendLine("                 Clear-Host");
                script.AppendLine("                 write-host *> $null");
                script.AppendLine("                 exit 0");
                script.AppendLine("            } elseif($current -eq $maximum) {");
                script.AppendLine("                write-host \"Product installed\"");
                script.AppendLine("                exit 0");
                script.AppendLine("            }");
            }

            script.AppendLine("        }");

            return script.ToString();
        }

        /// <summary>
        /// Builds the script footer based on installability
        /// </summary>
        private static string BuildScriptFooter(bool isAlwaysInstallable)
        {
            var script = new StringBuilder();

            // Runs when the loop ends without an exit.
            if (isAlwaysInstallable)
            {
                script.AppendLine("Clear-Host");
                script.AppendLine("write-host *> $null");
                // The exit is commented out, so the script ends normally with no output.
                script.AppendLine("#exit 0");
            }
            else
            {
                // The legacy footer for non-always packages prints and exits 0, whereas the
                // file-based footer exits 1.
                script.AppendLine("write-host \"Package Not Applicable\"");
                script.AppendLine("exit 0");
            }

            return script.ToString();
        }

        /// <summary>
        /// Puts a backtick, PowerShell's escape character, in front of each backtick, double quote,
        /// dollar sign and each of the three typographic double quotes, which PowerShell also
        /// treats as quotes. This keeps the value literal inside a double-quoted script string:
        /// C:\$Data\"x" becomes C:\`$Data\`"x`". Backslashes are not special in PowerShell strings
        /// and are left alone.
        /// </summary>
        private static string EscapePowerShellString(string value)
        {
            // Null or empty values are returned as they are.
            if (string.IsNullOrEmpty(value))
                return value;

            var builder = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '`':
                    case '"':
                    case '$':
                    case '\u201C':
                    case '\u201D':
                    case '\u201E':
                        builder.Append('`');
                        break;
                }
                // Every character is copied, and only the listed ones get a backtick in front.
                builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Replaces the five XML special characters with entities. Because both quote characters
        /// are escaped, the result works in element text and in attribute values alike: R&amp;D
        /// &lt;beta&gt; becomes R&amp;amp;D &amp;lt;beta&amp;gt;.
        /// </summary>
        private static string EscapeXml(string text)
        {
            // Null and empty values pass through, and a null then interpolates as an empty element
            // or attribute.
            if (string.IsNullOrEmpty(text))
                return text;

            // The ampersand must be replaced first. Otherwise the "&" inside "&lt;" and the other
            // entities produced by the later replacements would be escaped a second time.
            return text
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("\"", "&quot;")
                .Replace("'", "&apos;");
        }

        /// <summary>
        /// Replaces CSIDL key with corresponding path variable
        /// </summary>       
        internal static string GetPathVariable(int pathKey)
        {
            // A key outside the table gives an empty string rather than null, so the string
            // concatenation in BuildDetectionMethod still works.
            if (!FilePathDictionary.TryGetValue(pathKey, out var pathValue))
                return string.Empty;

            return pathValue;
        }
    }
}
