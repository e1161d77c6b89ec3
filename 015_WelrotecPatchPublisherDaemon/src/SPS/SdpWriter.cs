/*
 * Builds a WSUS software distribution package for an installer file held in the file cache and
 * stores the package in that cache. `BuildSdp` fills in version values, stores the file and
 * settings in `Meta`, chooses vendor and product names and builds the architecture and language
 * applicability rule. `CreateSdp` then fills the package from an exe, msi or msp file, unpacking
 * the first file of a cab first. It also adds reboot return codes and the installable, installed
 * and superseded rules. The result is wrapped in `SdpWriter`, so that writing to disk happens only
 * inside the cache allocation callback.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Welrotec.PatchPublisher.Controller.SPS;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using Microsoft.UpdateServices.Administration;
using ProcessorArchitecture = Welrotec.PatchPublisher.Core.Model.SPS.ProcessorArchitecture;

namespace Welrotec.PatchPublisher.Daemon.SPS
{
    /// <summary>
    /// Separate the filesystem dependent sdp.Save command from the rest of the SDP Creation logic and wrap in a reusable and testable iterface.
    /// </summary>
    class SdpWriter
    {
        /// <summary>
        /// This stays null when the protected constructor is used, so a subclass built that way
        /// needs its own `Save`.
        /// </summary>
        private readonly SoftwareDistributionPackage Sdp;

        /// <summary>
        /// Lets a subclass stand in for the writer without holding a real package.
        /// </summary>
        protected SdpWriter()
        {
        }

        public SdpWriter(SoftwareDistributionPackage sdp)
        {
            Sdp = sdp;
        }

        public virtual void Save(string packageFile)
        {
            Sdp.Save(packageFile);
        }
    }

    /// <summary>
    /// Builds the SDP content; writing it to the filesystem is left to <see cref="SdpWriter"/>.
    /// </summary>
    class SdpCreator
    {
        private readonly IServiceProvider _services;
        /// <summary>
        /// State for one build, set by `BuildSdp`. `CreateSdp`, `GetPackageDescription` and the
        /// rule builders all read it, so they only work after `BuildSdp` has assigned it.
        /// </summary>
        private SpsMetadata Meta;

        public SdpCreator(IServiceProvider services)
        {
            _services = services;
        }

        public IFileCacheEntry BuildSdp(IFileCacheEntry packageFile, TaskResponse task, SvmPackagePublishData config)
        {
            // Handle version from the server
            if (config.PatchedVersion == null)
                Version.TryParse(config.PatchedVersionString, out config.PatchedVersion);
            if (config.MinInstalledVersion == null)
                Version.TryParse(config.MinInstalledVersionString, out config.MinInstalledVersion);

            Meta = new SpsMetadata(packageFile, config);

            // Handle naming
            string productName = config.ProductName;
            // A missing vendor name falls back to the override constant, while the product name is
            // taken as given.
            string vendorName = config.VendorName ?? DaemonConstants.WsusVendorOverride;
            // Custom packages keep the configured names even when custom naming is on.
            if (config.UseCustomNaming && Meta.Config.SpsPackageType != SpsPackageType.Custom)
            {
                vendorName = DaemonConstants.WsusVendorOverride;
                productName = DaemonConstants.WsusProductOverride;
            }

            // Package applicability
            var pkgApplicability = new AndRule();
            // The processor rules sit in an OrRule inside the AndRule, so a machine matches if any
            // listed architecture fits and every other AND part also holds.
            var pkgArchitecture = pkgApplicability.Add(new OrRule());
            if (config.PackageSystem == SpsPackageArchitecture.only32 || config.PackageSystem == SpsPackageArchitecture.both32and64)
                pkgArchitecture.Add(new ProcessorRule { Architecture = ProcessorArchitecture.x86 });
            if (config.PackageSystem == SpsPackageArchitecture.only64 || config.PackageSystem == SpsPackageArchitecture.only32 || config.PackageSystem == SpsPackageArchitecture.both32and64)
                pkgArchitecture.Add(new ProcessorRule { Architecture = ProcessorArchitecture.amd64 });
            // For languages "a" and "b" the WMI query ends in "WHERE (OSLanguage='a' OR
            // OSLanguage='b')". With a null or empty list no language rule is added.
            if ((config.PackageOnlyLangs?.Count ?? 0) > 0)
            {
                var osLang = pkgApplicability.Add(new OrRule());
                osLang.Add(new WmiRule("Root\\CIMv2", "SELECT * FROM Win32_OperatingSystem WHERE (" +
                        string.Join(" OR ", config.PackageOnlyLangs.Select(l => $"OSLanguage='{l}'")) + ")"));
            }

            // The whole AND tree is turned into a string here and later becomes the package's
            // IsInstallable value.
            var pkgAppString = pkgApplicability.ToString();

            // Build the SDP
            var cache = _services.GetService<IFileCache>();
            // All three return codes are marked as successful installs that need a reboot.
            // `CreateSdp` attaches them only to exe packages.
            var writer = CreateSdp(task.TaskId,
                config.PackageGuid, config.PackageName,
                GetPackageDescription(task.TaskId),
                vendorName, productName,
                PackageUpdateClassification.Security,
                PackageType.Update,
                config.PackageRef,
                new[]
                {
                    new ReturnCode {ReturnCodeValue = 1641, IsRebootRequired = true, InstallationResult = InstallationResult.Succeeded},
                    new ReturnCode {ReturnCodeValue = 3010, IsRebootRequired = true, InstallationResult = InstallationResult.Succeeded},
                    new ReturnCode {ReturnCodeValue = 3011, IsRebootRequired = true, InstallationResult = InstallationResult.Succeeded}
                },
                pkgAppString);

            // The package is cached under the task id as "<PackageGuid>.sdp". The callback saves
            // the built package to the local path of the new cache entry.
            return cache.AllocateFile(new FileCacheOptions(task.TaskId, null, config.PackageGuid + ".sdp"), e =>
            {
                writer.Save(e.LocalPath);
            });
        }

        /// <summary>
        /// Virtual so a subclass can return its own writer. The steps run in order: header fields,
        /// filling from the installer, return codes, IsInstallable, rules. `CreateRules` relies on
        /// the installable items that filling creates.
        /// </summary>
        protected virtual SdpWriter CreateSdp(string taskId, Guid packageId, string title, string description, string vendorName,
            string productName, PackageUpdateClassification classification, PackageType packageType,
            string securityBulletin, ReturnCode[] returnCodes, string isInstallable)
        {
            var sdp = new SoftwareDistributionPackage();
            var logger = DaemonLogger.Log;

            sdp.PackageId = packageId;
            sdp.Title = title; //PackageTitle: From request
            sdp.Description = description; //PackageDescription: From request
            sdp.VendorName = vendorName;
            sdp.ProductNames.Add(productName);
            sdp.PackageUpdateClassification = classification; //UpdateClassification: SecurityUpdate
            sdp.PackageType = packageType; //UpdateType: UpdatePackage
            sdp.SecurityBulletinId = securityBulletin; //SecurityBulletin GUID

            // Populate the SDP from file or cab content
            var cache = _services.GetService<IFileCache>();
            var file = Meta.File;
            // The extension of the original name picks the handling, not the local cache path.
            var fileType = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            logger.Trace($"Populate SDP from {fileType}: {Path.GetFileName(Meta.File.OriginalName)}");
            if (fileType == ".cab")
            {
                var cab = new CabInfo(Meta.File.LocalPath);
                var cabFiles = cab.GetFiles();
                // Only the first file in the cab is used; its extension then picks the fill
                // method.
                if (cabFiles.Count < 1)
                    throw new WorkExecutionException("Empty cabs not supported.");
                fileType = Path.GetExtension(cabFiles[0].Name).ToLowerInvariant();
                // The unpacked copy goes into the "Unpacked" subfolder and is renamed on a name
                // clash. It is a temporary entry, separate from `Meta.File`.
                file = cache.AllocateFile(new FileCacheOptions(taskId, packageId, cabFiles[0].Name,
                    CacheConflict.Rename, subfolder: "Unpacked"),
                    e => cab.UnpackFile(cabFiles[0].Name, e.LocalPath));
                logger.Trace($"Get metadata from temporary {fileType}: {cabFiles[0].Name}");
            }

            try
            {
                switch (fileType)
                {
                    case ".exe":
                        sdp.PopulatePackageFromExe(file.LocalPath);
                        break;
                    case ".msi":
                        sdp.PopulatePackageFromWindowsInstaller(file.LocalPath);
                        break;
                    case ".msp":
                        sdp.PopulatePackageFromWindowsInstallerPatch(file.LocalPath);
                        break;
                    default:
                        throw new WorkExecutionException("File type " + fileType + " not supported for update packages.");
                }
            }
            finally
            {
                // Runs even when filling throws, so the temporary unpacked copy is removed either
                // way. The original package file is never removed here.
                if (file != Meta.File)
                    cache.Remove(file);
            }

            // Set ReturnCodes so package reboots upon successful install
            if (fileType == ".exe")
            {
                // For exe packages every installable item is cast to `CommandLineItem` before the
                // return codes are appended.
                foreach (var item in sdp.InstallableItems)
                {
                    var commandLineItem = (CommandLineItem)item;
                    foreach (var rc in returnCodes)
                        commandLineItem.ReturnCodes.Add(rc);
                }
            }

            // Is Installable?
            sdp.IsInstallable = isInstallable;

            // Create rules
            CreateRules(sdp);

            return new SdpWriter(sdp);
        }

        /// <summary>
        /// Builds the package description as lines joined with CRLF. The first three lines are
        /// always present: the configured description or the file name without extension, a "Made
        /// by" line from the assembly attributes, and the product id or a custom-package note.
        /// Tagged "csi_" lines follow. Empty values are skipped, apart from the version line, which
        /// needs only a non-null string. The architecture, GUID and creation time lines are always
        /// added.
        /// </summary>
        private string GetPackageDescription(string taskId)
        {
            var assembly = GetType().Assembly;
            var company = assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
            var description = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
            var desc = new List<string>
                {
                    Meta.Config.PackageDescription ?? Path.GetFileNameWithoutExtension(Meta.File.OriginalName),
                    $"Made by {company} {description}",
                    Meta.Config.ProductId != null ? "csi_product_id:" + Meta.Config.ProductId : "No product id- Custom Package"
                };
            if (!string.IsNullOrEmpty(Meta.Config.WizardId)) desc.Add("csi_wizard_id:" + Meta.Config.WizardId);
            if (Meta.Config.PatchedVersionString != null) desc.Add("csi_version:" + Meta.Config.PatchedVersionString);
            if (!string.IsNullOrEmpty(Meta.Config.VendorPatchModuleId)) desc.Add("csi_vpm_id:" + Meta.Config.VendorPatchModuleId);
            if (!string.IsNullOrEmpty(Meta.Config.TemplateId)) desc.Add("csi_template_id:" + Meta.Config.TemplateId);
            if (!string.IsNullOrEmpty(Meta.Config.PackageSha1Hash)) desc.Add("csi_package_sha1_hash:" + Meta.Config.PackageSha1Hash);
            if (!string.IsNullOrEmpty(taskId)) desc.Add("csi_task_id:" + taskId);
            desc.Add("csi_arch:" + Meta.Config.Architecture);
            desc.Add("csi_package_guid:" + Meta.Config.PackageGuid.ToString("D"));
            desc.Add("csi_creation_date:" + Meta.CreationDate.ToString("yyyy-MM-dd HH:mm:ss"));
            return string.Join("\r\n", desc);
        }

        private void CreateRules(SoftwareDistributionPackage sdp)
        {
            // Replaces a null list with an empty one, so the `Contains` checks below do not have
            // to test for null.
            if (Meta.Config.SpecialHandlerIds == null)
                Meta.Config.SpecialHandlerIds = new List<SpecialHandler>();

            // Only the first installable item gets rules and arguments.
            var item = sdp.InstallableItems[0];
            var commandLineItem = item as CommandLineItem;

            // The installed rule is always set. The installable rule is skipped for
            // always-installable packages. The superseded rule is skipped only for custom packages
            // without a product id.
            if (!Meta.Config.IsAlwaysInstallable)
                item.IsInstallableApplicabilityRule = CreateInstallableRule().ToString();
            item.IsInstalledApplicabilityRule = CreateInstalledRule().ToString();
            if (Meta.Config.SpsPackageType != SpsPackageType.Custom || Meta.Config.ProductId != null)
                item.IsSupersededApplicabilityRule = CreateSupersededRule().ToString();

            // Installation Handling
            if (commandLineItem != null)
                // Note that we don't set InstallCommandLine for CommandLineItem on purpose as CommandLine is farther back in the fallback scenarios
                commandLineItem.Arguments = Meta.Config.PackageArguments ?? $"/debuglog\"%SystemRoot%\\GalmevikPackage-{sdp.PackageId}.log\"";
            else if (item is WindowsInstallerItem && !string.IsNullOrWhiteSpace(Meta.Config.PackageArguments))
                ((WindowsInstallerItem)item).InstallCommandLine = ConvertMsiExecToPropertyCommandLine(Meta.Config.PackageArguments);
            else if (item is WindowsInstallerPatchItem && !string.IsNullOrWhiteSpace(Meta.Config.PackageArguments))
                ((WindowsInstallerPatchItem)item).InstallCommandLine = ConvertMsiExecToPropertyCommandLine(Meta.Config.PackageArguments);

            // Applicability Metadata - language hack
            if (Meta.Config.SpecialHandlerIds.Contains(SpecialHandler.SimplifyLanguages))
                item.ApplicabilityMetadata = item.ApplicabilityMetadata?.Replace(
                                                 "0,1033,2052,1028,1030,1043,1035,1036,1031,1040,1041,1042,1044,1046,1034,1053",
                                                 "1053");

            // Reboot required hack
            if (Meta.Config.SpecialHandlerIds.Contains(SpecialHandler.RebootRequired) && commandLineItem != null &&
                ((IList<ReturnCode>) commandLineItem?.ReturnCodes)?.Count > 0)
                ((IList<ReturnCode>) commandLineItem?.ReturnCodes)[0].IsRebootRequired = true;
        }

        /// <summary>
        /// Exe packages need paths, a patched version and a minimum version; any gap throws
        /// `SdpException`. Msi and msp packages skip these checks. The version passed on comes from
        /// `SecureVersionForUninstall`.
        /// </summary>
        private Rule CreateInstallableRule()
        {
            string fileType = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            if (fileType != ".msi" && fileType != ".msp")
            {
                if ((Meta.Config.PackagePaths?.Count ?? 0) == 0)
                    throw new SdpException("Cannot create installable rule: no path available");
                if (Meta.Config.PatchedVersion == null)
                    throw new SdpException("Cannot create installable rule: no version information available");
                if (Meta.Config.MinInstalledVersion == null)
                    throw new SdpException("Cannot create installable rule: no minimum version information available");
            }
            return TestableDetails.CreateInstallableRule(fileType, Meta.Config.PackageName, Meta.Config.PackagePaths,
                Meta.SecureVersionForUninstall(), Meta.Config.MinInstalledVersion);
        }

        /// <summary>
        /// Throws only for a non-msi, non-msp package with no patched version that is not a custom
        /// package without a product id. That one case goes on with a null version.
        /// </summary>
        private Rule CreateInstalledRule()
        {
            string fileType = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            if (fileType != ".msp" && fileType != ".msi" && Meta.Config.PatchedVersion == null)
            {
                if (Meta.Config.SpsPackageType != SpsPackageType.Custom || Meta.Config.ProductId != null)
                    throw new SdpException("Cannot create installed rule: no version information available");
            }
            return TestableDetails.CreateInstalledRule(fileType, Meta.Config.PackageName, Meta.Config.PackagePaths,
                Meta.SecureVersionForUninstall());
        }

        /// <summary>
        /// Exe packages need both a patched version and at least one path; msi and msp packages
        /// skip both checks.
        /// </summary>
        private Rule CreateSupersededRule()
        {
            string fileType = Path.GetExtension(Meta.File.OriginalName).ToLowerInvariant();
            if (fileType != ".msp" && fileType != ".msi")
            {
                if (Meta.Config.PatchedVersion == null)
                    throw new SdpException("Cannot create superseded rule: no version information available");
                if ((Meta.Config.PackagePaths?.Count ?? 0) == 0)
                    throw new SdpException("Cannot create superseded rule: no paths available");
            }
            return TestableDetails.CreateSupersededRule(fileType, Meta.Config.PackageName, Meta.Config.PackagePaths,
                Meta.SecureVersionForUninstall());
        }

        private class SpsMetadata
        {
            public readonly IFileCacheEntry File;
            public readonly SvmPackagePublishData Config;
            public readonly DateTimeOffset CreationDate;

            public SpsMetadata(IFileCacheEntry packageFile, SvmPackagePublishData config)
            {
                File = packageFile;
                Config = config;
                // Taken once per build, so every description line reports the same UTC time.
                CreationDate = DateTimeOffset.UtcNow;
            }

            public Version SecureVersionForUninstall()
            {
                if (Config.SpsPackageType == SpsPackageType.Install || Config.SpsPackageType == SpsPackageType.AgentDeployment)
                    return Config.PatchedVersion;
                if (Config.PatchedVersion == null)
                    return null;
                // Custom packages should always use an absurdly high version for uninstallation to avoid confusion.
                return new Version(Config.PatchedVersion.Major, 99999, 99999, 99999);
            }
        }

        /// <summary>
        /// Strips quiet, passive and logging switches, along with any log path, then maps restart
        /// switches to properties. For example, "/qn /l*v \"x.log\" /norestart A=1" becomes
        /// "REBOOT=ReallySuppress A=1".
        /// </summary>
        internal static string ConvertMsiExecToPropertyCommandLine(string arguments)
        {
            var msiExecParams = new System.Text.RegularExpressions.Regex(@"/(?:q[nrfb][-+!]*|quiet|passive|(?:log|l[iwearucmopvx+!*]+)\s+(?:""[^""]+""|\S+))\s*");

            return msiExecParams.Replace(arguments, "")
                .Replace("/norestart", "REBOOT=ReallySuppress")
                .Replace("/forcerestart", "REBOOT=Force")
                .Replace("/promptrestart", "REBOOTPROMPT=\"\"");
        }
    }
}
