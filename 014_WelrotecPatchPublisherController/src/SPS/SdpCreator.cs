using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Exceptions;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Core.Constants;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Logging;

using Microsoft.UpdateServices.Administration;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using ProcessorArchitecture = Welrotec.PatchPublisher.Core.Model.SPS.ProcessorArchitecture;

namespace Welrotec.PatchPublisher.Controller.SPS
{
    // Provides methods to create Software Distribution packages (SDPs)
    internal class SdpCreator
    {
        // Metadata, simplify argument passing between methods
        private SpsMetadata Meta;

        /// <summary>
        /// Builds the SDP.
        /// </summary>
        /// <param name="packageFile">The file the SDP should contain (for instance MSI, CAB, or other format).</param>
        /// <param name="taskId">The task Guid identifying for which vulnerability (among others) this package is created.</param>
        /// <exception cref="Welrotec.PatchPublisher.Core.Exceptions.WorkExecutionException">File type not supported for update packages
        ///  or empty cab.</exception>
        /// <exception cref="Welrotec.PatchPublisher.Core.Exceptions.SdpException">
        ///  Cannot create installable rule: no path available
        ///  or
        ///  Cannot create installable rule: no version information available</exception>
        public IFileCacheEntry BuildSdp(IFileCacheEntry packageFile, string taskId, SvmPackagePublishData config)
        {
            // Parse patch and minInstall versions from string
            if (config.PatchedVersion == null)
            {
                // When parsing fails, TryParse sets the field to null, so later rule building
                // throws for non-MSI packages.
                Version.TryParse(config.PatchedVersionString, out config.PatchedVersion);
            }
            if (config.MinInstalledVersion == null)
            {
                Version.TryParse(config.MinInstalledVersionString, out config.MinInstalledVersion);
            }

            Meta = new SpsMetadata(packageFile, config);
            string product = config.ProductName;
            // A null vendor name falls back to the default vendor.
            string vendor = config.VendorName ?? Constants.WsusVendorOverride;

            // Custom naming replaces both names for every package type except custom packages.
            if (config.UseCustomNaming && Meta.Config.SpsPackageType != SpsPackageType.Custom)
            {
                vendor = Constants.WsusVendorOverride;
                //Product name would eventually be set by galmevik with the product id.
                product = Constants.WsusProductOverride;
            }

            AndRule packageRules = new AndRule();

            // Process architecture rules
            OrRule processorRules = packageRules.Add(new OrRule());

            // x86 and Both add the Intel processor rule.
            if (config.PackageSystem == SpsPackageArchitecture.only32 || config.PackageSystem == SpsPackageArchitecture.both32and64)
            {
                processorRules.Add(new ProcessorRule { Architecture = ProcessorArchitecture.x86 });
            }
            //Only a few products were previously published for SpsPackageArchitecture.only64 returning false for x64 architecture
            if (config.PackageSystem == SpsPackageArchitecture.only64 || config.PackageSystem == SpsPackageArchitecture.both32and64 || config.PackageSystem == SpsPackageArchitecture.only32)
            {
                // x86 also adds the AMD64 rule, so x86 packages apply to 64-bit machines as well;
                // only Both and x86 get two entries.
                processorRules.Add(new ProcessorRule { Architecture = ProcessorArchitecture.amd64 });
            }

            // Add language exclusions
            if (config.PackageOnlyLangs?.Count > 0)
            {
                // Each language becomes one OSLanguage clause in one WMI query, so the package
                // applies if the OS language matches any of them.
                packageRules.Add(new OrRule())
                    .Add(new WmiRule("Root\\CIMv2", "SELECT * FROM Win32_OperatingSystem WHERE (" +
                        string.Join(" OR ", config.PackageOnlyLangs.Select(l => string.Format("OSLanguage='{0}'", l))) +
                        ")"));
            }
            // The rules are turned into a string before CreateSdp, so rules added after this line
            // would not be written.
            string rulesString = packageRules.ToString();
            // Create the SDP object
            SdpWriter sdpWriter = CreateSdp(taskId : "Sample Task Id", packageId : config.PackageGuid, title : config.PackageName, description : GetPackageDescription(taskId),
                               vendorName : vendor, productName : product, classification : PackageUpdateClassification.SecurityUpdate, packageType : PackageType.UpdatePackage,
                               securityBulletin : config.PackageRef, // NVT-REF
                               returnCodes: new ReturnCode[]
                               {   // Mark "reboot required" status
                                   new ReturnCode  {
                                       // 1641 and 3010 are the Windows Installer codes for success
                                       // with a reboot started or required.
                                       ReturnCodeValue = 1641,
                                       IsRebootRequired = true,
                                       InstallationResult = InstallationResult.Succeeded },
                                   new ReturnCode  {
                                       ReturnCodeValue = 3010,
                                       IsRebootRequired = true,
                                       InstallationResult = InstallationResult.Succeeded },
                                   new ReturnCode {
                                       ReturnCodeValue = 3011,
                                       IsRebootRequired = true,
                                       InstallationResult = InstallationResult.Succeeded }
                               },
                               isInstallable: rulesString
            );

            // Create Filecache entry (Sdp in place of Input)
            var cacheOptions = new FileCacheOptions(taskId, null, config.PackageGuid + ".sdp", Core.Model.Enum.CacheConflict.Rename,
                                                    maxAttempts: 3, initialRetryDelaySeconds: 0.5);

            var outCacheEntry = new FileCacheEntry(cacheOptions.TaskId, cacheOptions.Category, cacheOptions.FileName, cacheOptions.Uri, cacheOptions.SubFolder);

            // The SDP is written to the entry's local path before InitCacheEntry, so the entry
            // describes a file that already exists.
            sdpWriter.Save(outCacheEntry.LocalPath);

            outCacheEntry.InitCacheEntry();

            return outCacheEntry;
        }

        // CreateSdp:         Loads the package file into a new software distribution package (SDP) object
        // CreateInstallable: Builds the installable rule
        protected virtual SdpWriter CreateSdp(string taskId, Guid packageId, string title, string description, string vendorName, string productName,
                                     PackageUpdateClassification classification, PackageType packageType, string securityBulletin, ReturnCode[] returnCodes, string isInstallable)
        {
            // Meta must already be set by BuildSdp; this method reads the package file from it.
            var sdp = new SoftwareDistributionPackage();
            var logger = Logger.Log;

            sdp.PackageId = packageId;
            sdp.Title = title;
            sdp.Description = description;
            sdp.VendorName = vendorName;
            sdp.ProductNames.Add(productName);
            sdp.PackageUpdateClassification = classification;
            sdp.PackageType = packageType;
            sdp.SecurityBulletinId = securityBulletin;

            IFileCacheEntry packageFile = Meta.File;
            string ext = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();

            // Cabs are just delivery systems for other package formats
            // we need to see what format the first file within has
            if (ext == ".cab")
            {
                var cabInfo = new Microsoft.Deployment.Compression.Cab.CabInfo(Meta.File.LocalPath);
                var cabFiles = cabInfo.GetFiles();
                // Only the first file inside the cab decides the package type; files after it are
                // not checked.
                if (cabFiles.Count < 1)
                    throw new WorkExecutionException("Empty cabs not supported.");
                ext = Path.GetExtension(cabFiles[0].Name).ToLowerInvariant();
            }

            switch (ext)
            {
                // The cab itself is still passed to the populate call, not the file extracted from
                // it.
                case ".exe":
                    sdp.PopulatePackageFromExe(packageFile.LocalPath);
                    break;
                case ".msi":
                    sdp.PopulatePackageFromWindowsInstaller(packageFile.LocalPath);
                    break;
                case ".msp":
                    sdp.PopulatePackageFromWindowsInstallerPatch(packageFile.LocalPath);
                    break;
                default:
                    throw new WorkExecutionException("File type " + ext + " not supported for update packages.");
            }

            // Now add return codes to command line item (exe)
            if (ext == ".exe")
            {
                // Every installable item of an exe package is cast to CommandLineItem and receives
                // all the return codes.
                foreach (InstallableItem item in sdp.InstallableItems)
                {
                    CommandLineItem cmdItem = (CommandLineItem)item;
                    foreach (ReturnCode code in returnCodes)
                        cmdItem.ReturnCodes.Add(code);
                }
            }

            // The package-level rule is set before the item rules are built in CreateRules.
            sdp.IsInstallable = isInstallable;

            CreateRules(sdp);

            return new SdpWriter(sdp);
        }

        /// <summary>
        /// Builds a description of one entry per line joined with CRLF, for example "Foo\r\nMade by
        /// ...\r\ncsi_arch:x64\r\n...".
        /// </summary>
        private string GetPackageDescription(string taskId)
        {
#pragma warning disable S3011
            Assembly assembly = GetType().Assembly;
#pragma warning restore S3011
            string company = assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
            // The version text comes from the assembly description attribute; a missing attribute
            // leaves that part empty.
            string version = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;

            // The description falls back to the file name without its extension; a null ProductId
            // marks a custom package.
            List<string> metadata = new List<string> {
                Meta.Config.PackageDescription ?? Path.GetFileNameWithoutExtension(Meta.File.OriginalName),
                "Made by " + company + " " + version,
                ((Meta.Config.ProductId != null) ? "csi_product_id:" + Meta.Config.ProductId : "No product id- Custom Package")
            };

            if (!string.IsNullOrEmpty(Meta.Config.WizardId))
            {
                metadata.Add("csi_wizard_id:" + Meta.Config.WizardId);
            }

            if (Meta.Config.PatchedVersionString != null)
            {
                metadata.Add("csi_version:" + Meta.Config.PatchedVersionString);
            }

            if (!string.IsNullOrEmpty(Meta.Config.VendorPatchModuleId))
            {
                metadata.Add("csi_vpm_id:" + Meta.Config.VendorPatchModuleId);
            }

            if (!string.IsNullOrEmpty(Meta.Config.TemplateId))
            {
                metadata.Add("csi_template_id:" + Meta.Config.TemplateId);
            }

            if (!string.IsNullOrEmpty(Meta.Config.PackageSha1Hash))
            {
                metadata.Add("csi_package_sha1_hash:" + Meta.Config.PackageSha1Hash);
            }

            // An empty taskId leaves out the csi_task_id line.
            if (!string.IsNullOrEmpty(taskId))
            {
                metadata.Add("csi_task_id:" + taskId);
            }

            metadata.Add("csi_arch:" + Meta.Config.Architecture);
            metadata.Add("csi_package_guid:" + Meta.Config.PackageGuid.ToString("D"));
            // CreationDate is UTC, but the format carries no offset.
            metadata.Add("csi_creation_date:" + Meta.CreationDate.ToString("yyyy-MM-dd HH:mm:ss"));

            return string.Join("\r\n", metadata);
        }

        private void CreateRules(SoftwareDistributionPackage sdp)
        {
            // A null list is replaced by an empty one so the Contains checks below cannot throw.
            if (Meta.Config.SpecialHandlerIds == null)
                Meta.Config.SpecialHandlerIds = new List<SpecialHandler>();

            // Only the first installable item receives rules and arguments.
            InstallableItem item = sdp.InstallableItems[0];
            CommandLineItem cmdItem = item as CommandLineItem;

            // IsAlwaysInstallable skips the installable rule and its path and version checks.
            if (!Meta.Config.IsAlwaysInstallable)
            {
                item.IsInstallableApplicabilityRule = CreateInstallableRule().ToString();
            }
            item.IsInstalledApplicabilityRule = CreateInstalledRule().ToString();
            // Custom packages without a ProductId get no superseded rule.
            if (Meta.Config.SpsPackageType != SpsPackageType.Custom || (Meta.Config.ProductId != null))
            {
                item.IsSupersededApplicabilityRule = CreateSupersededRule().ToString();
            }

            if (cmdItem != null) // MSI special arguments (exe only)
            {
                // Exe packages with no configured arguments get a debug log named after the
                // package id under %SystemRoot%.
                cmdItem.Arguments = Meta.Config.PackageArguments ?? string.Format("/debuglog\"%SystemRoot%\\GalmevikPackage-{0}.log\"", sdp.PackageId);
            }
            else if (item is WindowsInstallerItem && !string.IsNullOrWhiteSpace(Meta.Config.PackageArguments))
            {
                ((WindowsInstallerItem) item).InstallCommandLine = ConvertMsiExecToPropertyCommandLine(Meta.Config.PackageArguments);
            }
            else if (item is WindowsInstallerPatchItem && !string.IsNullOrWhiteSpace(Meta.Config.PackageArguments))
            {
                ((WindowsInstallerPatchItem)item).InstallCommandLine = ConvertMsiExecToPropertyCommandLine(Meta.Config.PackageArguments);
            }

            // Applicability metadata, don't know why we should do this
            if (Meta.Config.SpecialHandlerIds.Contains(SpecialHandler.SimplifyLanguages))
            {
                // This replaces that exact language list with the single code 1053; any other list
                // is left as it is.
                item.ApplicabilityMetadata = item.ApplicabilityMetadata?.Replace("0,1033,2052,1028,1030,1043,1035,1036,1031,1040,1041,1042,1044,1046,1034,1053", "1053");
            }

            // Specific to exe, not used anymore (MSI not used anymore).
            if (Meta.Config.SpecialHandlerIds.Contains(SpecialHandler.RebootRequired) && cmdItem != null)
            {
                IList<ReturnCode> returnCodes = cmdItem?.ReturnCodes;
                // The cmdItem null check in the condition above guarantees returnCodes is not
                // null; only the first code is changed.
                if (returnCodes.Count > 0)
                {
                    returnCodes[0].IsRebootRequired = true;
                }
            }
        }

        private Rule CreateInstallableRule()
        {
            string ext = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            // MSI and MSP packages skip these checks.
            if (ext != ".msi" && ext != ".msp")
            {
                if ((Meta.Config.PackagePaths?.Count ?? 0) == 0)
                {
                    throw new SdpException("Cannot create installable rule: no path available");
                }
                if (Meta.Config.PatchedVersion == null)
                {
                    throw new SdpException("Cannot create installable rule: no version information available");
                }
                if (Meta.Config.MinInstalledVersion == null)
                {
                    throw new SdpException("Cannot create installable rule: no minimum version information available");
                }
            }

            // Both SecureVersionForUninstall and the minimum version are passed, so both must be
            // set for exe packages.
            return TestableDetails.CreateInstallableRule(ext, Meta.Config.PackageName, Meta.Config.PackagePaths, Meta.SecureVersionForUninstall(), Meta.Config.MinInstalledVersion);

        }

        private Rule CreateInstalledRule()
        {
            // No check for path but fail on missing version since then we cannot suppress to uninstall
            // For MSI the minimumversion is no issue, since else we would pick an update for a wrong product.
            string ext = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            // Custom packages without a ProductId may lack a version here.
            if (ext != ".msp" && ext != ".msi")
            {
                if (Meta.Config.PatchedVersion == null)
                {
                    if (Meta.Config.SpsPackageType != SpsPackageType.Custom || (Meta.Config.ProductId != null))
                    {
                        throw new SdpException("Cannot create installed rule: no version information available");
                    }
                }
            }

            // With no PatchedVersion, SecureVersionForUninstall returns null.
            return TestableDetails.CreateInstalledRule(ext, Meta.Config.PackageName, Meta.Config.PackagePaths, Meta.SecureVersionForUninstall());
        }

        private Rule CreateSupersededRule()
        {
            // No minimum version needed, since this controls if we replace updates for other version of same product with a super-update
            string ext = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            if (ext != ".msp" && ext != ".msi")
            {
                if (Meta.Config.PatchedVersion == null)
                {
                    throw new SdpException("Cannot create superseded rule: no version information available");
                }
                if ((Meta.Config.PackagePaths?.Count ?? 0) == 0)
                {
                    throw new SdpException("Cannot create superseded rule: no paths available");
                }
            }

            return TestableDetails.CreateSupersededRule(ext, Meta.Config.PackageName, Meta.Config.PackagePaths, Meta.SecureVersionForUninstall());
        }

        // In case the msiexec was previously included in the argument list - Remove it to add new arguments directly to the msi/p
        // Validation has been made on persistence level in the SvmPackageArguments class
        internal static string ConvertMsiExecToPropertyCommandLine(string arguments)
        {
            // Removes quiet, passive and logging switches with their values, for example "/qn /l*v
            // log.txt X=1" becomes "X=1".
            Regex propertyRegex = new Regex(@"/(?:q[nrfb][-+!]*|quiet|passive|(?:log|l[iwearucmopvx+!*]+)\s+(?:""[^""]+""|\S+))\s*");

            // The restart switches become the matching Windows Installer properties.
            return propertyRegex.Replace(arguments, "")
                                .Replace("/norestart", "REBOOT=ReallySuppress")
                                .Replace("/forcerestart", "REBOOT=Force")
                                .Replace("/promptrestart", "REBOOTPROMPT=\"\"");
        }

        // Package file, its configuration and the moment the package is built
        private class SpsMetadata
        {
            public readonly IFileCacheEntry File;
            public readonly SvmPackagePublishData Config;
            public readonly DateTimeOffset CreationDate;

            public SpsMetadata(IFileCacheEntry packageFile, SvmPackagePublishData config)
            {
                File = packageFile;
                Config = config;
                // The timestamp is taken once per build, so every description line of the package
                // shows the same moment.
                CreationDate = DateTimeOffset.UtcNow;
            }

            // Version up to which an installed product is treated as needing the package
            public Version SecureVersionForUninstall()
            {
                // Uninstall and vendor patch packages use the exact patched version as the limit.
                if (Config.SpsPackageType == SpsPackageType.Uninstall || Config.SpsPackageType == SpsPackageType.VendorPatch)
                {
                    return Config.PatchedVersion;
                }

                // Other types cover the whole major version, for example 5.2.1 gives
                // 5.99999.99999.99999; a missing PatchedVersion gives null.
                return Config.PatchedVersion == null ? null : new Version(Config.PatchedVersion.Major, 99999, 99999, 99999);
            }
        }
    }
}
