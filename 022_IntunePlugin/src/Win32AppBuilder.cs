/*
 * Builds the Win32 app body sent to Graph from the SVM task data and the opened .intunewin. Build
 * takes the setup file name from the package and works out the name, version and the install and
 * uninstall command lines. DetectionRules, Architectures and ReturnCode supply the parts that need
 * a choice, and MSI information is added only for .msi setups that have a product code. Nothing is
 * kept between calls, so each result depends only on the arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Graph;
using Welrotec.PatchPublisher.Core.Model.Svm;

namespace IntunePlugin
{
    /// <summary>
    /// Turns the SVM task data of a package (SvmPackagePublishData) and the .intunewin made from it
    /// into the Win32 app that is created in Intune.
    /// </summary>
    public static class Win32AppBuilder
    {
        public const string ODataType = "#microsoft.graph.win32LobApp";
        /// <summary>The key that SPS packages leave behind once installed (as for Workspace ONE).</summary>
        private const string MarkerKey = @"HKEY_LOCAL_MACHINE\Software\Galmevik\Updates\Installed\{0}";

        public static Win32LobApp Build(SvmPackagePublishData data, IntuneWinPackage package, int maxDetectionRules)
        {
            var setupFile = package.SetupFile;
            // FirstOf picks the first value that is not blank, so the name falls back from package
            // name to product name to the setup file name.
            var name = FirstOf(data.PackageName, data.ProductName, Path.GetFileNameWithoutExtension(setupFile));
            var version = data.PatchedVersion?.ToString() ?? data.PatchedVersionString;
            var isMsi = string.Equals(Path.GetExtension(setupFile), ".msi", StringComparison.OrdinalIgnoreCase);
            var setupName = Path.GetFileName(setupFile);
            // Example: 'app.msi' with no arguments gives msiexec /i "app.msi" /qn. 'setup.exe'
            // with no arguments gives "setup.exe", with TrimEnd removing the space left before the
            // empty arguments.
            var install = isMsi
                ? $"msiexec /i \"{setupName}\" {FirstOf(data.PackageArguments, "/qn")}"
                : $"\"{setupName}\" {data.PackageArguments}".TrimEnd();
            // Falls back from the task's uninstall command to an msiexec removal by product code,
            // and then to the install command itself.
            var uninstall = FirstOf(data.UninstallCommandLine,
                string.IsNullOrEmpty(data.ProductCode) ? null : $"msiexec /x \"{data.ProductCode}\" /qn",
                install);

            return new Win32LobApp
            {
                ODataType = ODataType,
                DisplayName = name,
                Description = FirstOf(data.PackageDescription, name),
                Publisher = FirstOf(data.VendorName, "Unknown"),
                FileName = Path.GetFileName(package.PackageFile),
                SetupFilePath = setupFile,
                InstallCommandLine = install,
                UninstallCommandLine = uninstall,
                ApplicableArchitectures = Architectures(data.Architecture),
                MinimumSupportedWindowsRelease = "1607",
                InstallExperience = new Win32LobAppInstallExperience
                {
                    RunAsAccount = RunAsAccountType.System,
                    DeviceRestartBehavior = Win32LobAppRestartBehavior.BasedOnReturnCode
                },
                ReturnCodes = new List<Win32LobAppReturnCode>
                {
                    ReturnCode(0, Win32LobAppReturnCodeType.Success),
                    ReturnCode(1707, Win32LobAppReturnCodeType.Success),
                    ReturnCode(3010, Win32LobAppReturnCodeType.SoftReboot),
                    ReturnCode(1641, Win32LobAppReturnCodeType.HardReboot),
                    ReturnCode(1618, Win32LobAppReturnCodeType.Retry)
                },
                Rules = DetectionRules(data, version, maxDetectionRules),
                MsiInformation = isMsi && !string.IsNullOrEmpty(data.ProductCode)
                    ? new Win32LobAppMsiInformation
                    {
                        ProductCode = data.ProductCode,
                        UpgradeCode = data.UpgradeCode,
                        ProductVersion = version,
                        ProductName = FirstOf(data.ProductName, name),
                        Publisher = data.VendorName,
                        PackageType = Win32LobAppMsiPackageType.PerMachine,
                        RequiresReboot = false
                    }
                    : null
            };
        }

        /// <summary>
        /// The product code at the patched version when the SVM knows it; the SPS marker key for
        /// SPS packages (no vendor patch module id) or when nothing else is known. A positive
        /// max_detection_rules caps the list.
        /// </summary>
        private static List<Win32LobAppRule> DetectionRules(SvmPackagePublishData data, string version, int maxDetectionRules)
        {
            // Example: a product code and a vendor patch module id give one product code rule. A
            // product code with no module id gives both rules. No product code gives the marker
            // rule only.
            var rules = new List<Win32LobAppRule>();
            if (!string.IsNullOrEmpty(data.ProductCode))
            {
                // Without a version the operator is NotConfigured, so the rule carries no version
                // comparison.
                rules.Add(new Win32LobAppProductCodeRule
                {
                    RuleType = Win32LobAppRuleType.Detection,
                    ProductCode = data.ProductCode,
                    ProductVersion = version,
                    ProductVersionOperator = string.IsNullOrEmpty(version) ? Win32LobAppRuleOperator.NotConfigured : Win32LobAppRuleOperator.GreaterThanOrEqual
                });
            }
            // The count check adds the marker rule whenever no product code rule was made, so the
            // list is never empty before the cap.
            if (string.IsNullOrEmpty(data.VendorPatchModuleId) || rules.Count == 0)
            {
                rules.Add(new Win32LobAppRegistryRule
                {
                    RuleType = Win32LobAppRuleType.Detection,
                    KeyPath = string.Format(MarkerKey, data.PackageGuid),
                    OperationType = Win32LobAppRegistryRuleOperationType.Exists,
                    Operator = Win32LobAppRuleOperator.NotConfigured,
                    Check32BitOn64System = false
                });
            }
            // Take keeps the order, so with a cap of 1 and both rules only the product code rule
            // stays; a cap of zero or less keeps every rule.
            return maxDetectionRules > 0 ? rules.Take(maxDetectionRules).ToList() : rules;
        }

        private static WindowsArchitecture Architectures(string architecture)
        {
            // Any value other than the two named ones, null included, allows both architectures.
            switch (architecture)
            {
                case "only64": return WindowsArchitecture.X64;
                case "only32": return WindowsArchitecture.X86;
                default: return WindowsArchitecture.X86 | WindowsArchitecture.X64;
            }
        }

        private static Win32LobAppReturnCode ReturnCode(int code, Win32LobAppReturnCodeType type) =>
            new Win32LobAppReturnCode { ReturnCode = code, Type = type };

        /// <summary>
        /// Returns null when every value is null or whitespace.
        /// </summary>
        private static string FirstOf(params string[] values) => values.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
    }
}
