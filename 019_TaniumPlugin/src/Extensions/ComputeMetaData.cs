/*
 * Builds the parts of a software-package definition from a converted package record and its action
 * data: system requirements, the file list, product name and vendor, install and update operations
 * with one silent-install command step, and three rule sets (required software, update detection
 * and install verification). The rule builders share one pattern. Each starts an empty PackageRule
 * with AndFlag false and adds one SubGroup per filter, and CreateFilter turns either a string or a
 * PackagePath into the Filter. GetDeployOperations stores AlwaysInstallable in a static property
 * that GetOperation reads later, so GetOperation must run after GetDeployOperations for the same
 * package, and all callers share that one value.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using System.Text;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using TaniumPlugin.Models;

namespace TaniumPlugin.Extensions
{
    /// <summary>
    /// All members are static, so the class is used through its methods without an instance.
    /// </summary>
    public class ComputeMetaData
    {
        /// <summary>
        /// Maps a csidl value from a PackagePath to the placeholder-token prefix that goes before
        /// its FilePath; GetPathValue treats a value missing here the same as 0 and leaves the path
        /// without a prefix.
        /// </summary>
        private static readonly Dictionary<int, string> FilePathDictionary = new Dictionary<int, string>
            {
                { 26, "||ACTIVEUSERPROFILE||\\AppData\\Roaming" },
                { 28, "||ACTIVEUSERPROFILE||\\AppData\\LOCAL" },
                { 36, "||SYSTEMROOT||" },
                { 38, "||PROGRAMFILES||" },
                { 40, "||ACTIVEUSERPROFILE||" },
                { 42, "||PROGRAMFILES32BIT||" }
            };

        /// <summary>
        /// Second-operator codes sent with the target version in the ArpRegex filters: "lt" for
        /// update detection and "eq" for install verification.
        /// </summary>
        private const string equalOperator = "eq";
        private const string lessThanOperator = "lt";

        /// <summary>
        /// Allowed architectures come from svmData.Architecture through GetArchitectures; the
        /// memory and disk minimums are fixed values, the same for every package.
        /// </summary>
        internal static SystemRequirement GetSystemRequirements(Converter.SvmData svmData, TaniumActionData actionData)
        {
            return new SystemRequirement()
            {
                AllowedArchitectures = GetArchitectures(svmData.Architecture),
                MinMemoryRequiredInKB = 1020000,
                MinSpaceRequiredInKB = 855343
            };
        }

        /// <summary>
        /// Returns a one-element list that describes the uploaded package file. The name is only
        /// the file-name part of the local path, so directories are dropped, and the hash is the
        /// revised SHA-256 from the action data.
        /// </summary>
        internal static List<FileDetails> GetFilesinfo(Converter.SvmData svmData, TaniumActionData actionData)
        {
            return new List<FileDetails>()
            {
                    new FileDetails()
                    {
                        Id = actionData.FileId,
                        Name = Path.GetFileName(actionData.File.LocalPath),
                        Sha256 = actionData.RevisedSha256Hash,
                        Size = actionData.FileSize,
                        Type = Enum.FileType.LocalFile.GetEnumDescription(),
                    }
            };
        }

        /// <summary>
        /// Agent-deployment packages keep the display name unchanged; every other type gets the
        /// current local time and time-zone name appended, so the result differs from call to call.
        /// </summary>
        internal static string GetProductName(Converter.SvmData svmData, string displayName)
        {
            if (svmData.PackageType.Equals(SpsPackageType.AgentDeployment))
            {
                return displayName;
            }
            else
            {
                var localZone = TimeZone.CurrentTimeZone;
                // The result is the display name, then the local time as weekday, day, month name,
                // year, hours:minutes, a literal GMT and the offset such as +01:00, then the
                // daylight or standard zone name in parentheses, depending on whether daylight
                // saving is in effect now.
                return string.Format("{0} {1} {2}", displayName, DateTime.UtcNow.ToLocalTime().ToString("ddd, dd MMMM yyyy HH:mm \"GMT\"zzz"), localZone.IsDaylightSavingTime(DateTime.UtcNow) ? "(" + localZone.DaylightName + ")" : "(" + localZone.StandardName + ")");

            }
        }

        /// <summary>
        /// ToLower is followed by an ordinal Contains, so InvalidVendor only matches if it is
        /// itself lowercase; custom-named packages and matching publishers get the default vendor
        /// name.
        /// </summary>
        internal static string GetProductVendor(Converter.SvmData svmData)
        {
            // bool.Parse throws when SecuniaCustomNaming is not "True" or "False", and ToLower
            // throws when Publisher is null.
            if (bool.Parse(svmData.SecuniaCustomNaming) || svmData.Publisher.ToLower().Contains(Constants.AssignmentConstants.InvalidVendor))
            {
                return Constants.AssignmentConstants.DefaultVendorName;
            }
            return svmData.Publisher;
        }

        /// <summary>
        /// Adds an Install operation only for always-installable packages and then always an Update
        /// operation, so the list holds one or two entries; each operation gets its own freshly
        /// built step list.
        /// </summary>
        internal static List<DeployOperation> GetDeployOperations(Converter.SvmData svmData, TaniumActionData actionData)
        {
            var deployOperations = new List<DeployOperation>();

            // Stored in shared static state for GetOperation and overwritten on every call, so
            // GetOperation reflects the most recent package processed here.
            AlwaysInstallableValue = svmData.AlwaysInstallable;

            if (svmData.AlwaysInstallable)
            {
                deployOperations.Add(new DeployOperation()
                {
                    Name = "Install",
                    Type = "install",
                    RequireFiles = true,
                    Steps = GetDeployOperationsSteps(svmData, actionData)
                });
            }

            deployOperations.Add(new DeployOperation()
            {
                Name = "Update",
                Type = update,
                RequireFiles = true,
                Steps = GetDeployOperationsSteps(svmData, actionData)
            });

            return deployOperations;
        }

        /// <summary>
        /// Produces one command step that runs as system with a 15-minute timeout; exit codes 0 and
        /// 3010 count as success, and any other code stops the operation.
        /// </summary>
        internal static List<Steps> GetDeployOperationsSteps(Converter.SvmData svmData, TaniumActionData actionData)
        {
            var steps = new List<Steps>();

            steps.Add(new Steps()
            {
                Type = "command",
                SuccessCodes = new[] { "0", "3010" },
                OnFail = "exit",
                CommandUser = "system",
                CommandTimeoutInMinutes = 15,
                CommandName = string.Format(Constants.AssignmentConstants.SilentInstall, svmData.ApplicationName),
                CommandLine = GetInstallCommandLine(svmData),
            });
            return steps;
        }

        /// <summary>
        /// SPS packages run by bare file name with no arguments. Other packages join the executable
        /// command with InstallCommandLine and drop either part when it is null or empty, so no
        /// stray space appears. Example: PackageFilePath pkg\setup.msi with InstallCommandLine /qn
        /// gives msiexec.exe /i "setup.msi" /qn.
        /// </summary>
        private static string GetInstallCommandLine(Converter.SvmData svmData)
        {
            if (svmData.IsSpsPackage)
            {
                return Path.GetFileName(svmData.PackageFilePath);
            }
            var commandParts = new[] { GetInstallCommand(svmData), svmData.InstallCommandLine };
            return string.Join(" ", commandParts.Where(e => !string.IsNullOrEmpty(e)));
        }

        /// <summary>
        /// The extension test ignores case, so .MSI also goes through msiexec /i; any other
        /// extension runs the quoted file name directly, so tool.exe becomes "tool.exe".
        /// </summary>
        private static string GetInstallCommand(Converter.SvmData svmData)
        {
            return Path.GetExtension(svmData.PackageFilePath).Equals(".msi", StringComparison.OrdinalIgnoreCase) ? $"msiexec.exe /i {"\"" + Path.GetFileName(svmData.PackageFilePath) + "\""}" : "\"" + Path.GetFileName(svmData.PackageFilePath) + "\"";
        }

        /// <summary>
        /// Only an always-installable package with a non-empty ArpRegex gets a rule, for SPS and
        /// non-SPS packages alike: one subgroup whose filter says that no installed application
        /// name matches the regex. Every other case returns null, so callers must handle a missing
        /// rule.
        /// </summary>
        internal static PackageRule GetRequiredSoftware(Converter.SvmData svmData)
        {
            // Falls back to PatchedVersion only when ApplicationVersion is null; an empty
            // ApplicationVersion is kept as it is.
            var versionValue = (svmData.ApplicationVersion == null ? svmData.PatchedVersion : svmData.ApplicationVersion);

            var packageRule = new PackageRule()
            {
                AndFlag = false,
                SubGroups = new List<SubGroup>()
            };

            if (!svmData.IsSpsPackage)
            {
                if (svmData.AlwaysInstallable)
                {
                    if (!string.IsNullOrEmpty(svmData.ArpRegex))
                    {
                        var criteria = CreateFilter(Enum.FilterField.InstalledApplicationName, Enum.OperatorField.NotRegex, svmData.ArpRegex ?? "", string.Empty, versionValue, svmData.PackageGuid, svmData);
                        var subGroup = new SubGroup { Filter = criteria };
                        packageRule.SubGroups.Add(subGroup);
                    }
                    else
                    {
                        return null;
                    }

                    return packageRule;
                }

                return null;
            }
            else
            {
                if (svmData.AlwaysInstallable)
                {
                    if (!string.IsNullOrEmpty(svmData.ArpRegex))
                    {
                        var criteria = CreateFilter(Enum.FilterField.InstalledApplicationName, Enum.OperatorField.NotRegex, svmData.ArpRegex ?? "", string.Empty, versionValue, svmData.PackageGuid, svmData);
                        var subGroup = new SubGroup { Filter = criteria };
                        packageRule.SubGroups.Add(subGroup);
                    }
                    else
                    {
                        return null;
                    }
                    return packageRule;
                }

                return null;
            }
        }

        /// <summary>
        /// Collects filters that mark a machine as needing the update: an installed-version regex
        /// filter with "lt" against the target version when ArpRegex is set, plus one FileVersion
        /// less-than filter per package path and csidl. With no ArpRegex and no paths, the rule
        /// comes back with an empty subgroup list rather than null.
        /// </summary>
        internal static PackageRule GetUpdateDetection(Converter.SvmData svmData)
        {
            var versionValue = (svmData.ApplicationVersion == null ? svmData.PatchedVersion : svmData.ApplicationVersion);
            var packageRule = new PackageRule()
            {
                AndFlag = false,
                SubGroups = new List<SubGroup>()
            };
            if (!svmData.IsSpsPackage)
            {
                if (!string.IsNullOrEmpty(svmData.ArpRegex))
                {
                    var criteria = CreateFilter(Enum.FilterField.InstalledApplicationVersion, Enum.OperatorField.Regex, svmData.ArpRegex ?? "", lessThanOperator, versionValue, svmData.PackageGuid, svmData);
                    var subGroup = new SubGroup { Filter = criteria };
                    packageRule.SubGroups.Add(subGroup);
                }

                for (int i = 0; i < svmData.PackagePaths.Count; i++)
                {
                    // A path with no csidls still gives one filter, using csidl 0 so the raw
                    // FilePath is used; a path with csidls gives one filter per csidl. Example:
                    // paths with csidls [] and [38, 40] give 1 + 2 = 3 file filters.
                    for (int csidlCount = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 1 : svmData.PackagePaths[i].Csidls.Count(), j = 0; j < csidlCount; j++)
                    {
                        var csidlValue = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 0 : svmData.PackagePaths[i].Csidls[j];
                        var criteria = CreateFilter(Enum.FilterField.FileVersion, Enum.OperatorField.LessThan, svmData.PackagePaths[i], string.Empty, versionValue, svmData.PackageGuid, svmData, csidlValue);
                        var subGroup = new SubGroup { Filter = criteria };
                        packageRule.SubGroups.Add(subGroup);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(svmData.ArpRegex))
                {
                    var criteria = CreateFilter(Enum.FilterField.InstalledApplicationVersion, Enum.OperatorField.Regex, svmData.ArpRegex ?? "", lessThanOperator, versionValue, svmData.PackageGuid, svmData);
                    var subGroup = new SubGroup { Filter = criteria };
                    packageRule.SubGroups.Add(subGroup);
                }
                for (int i = 0; i < svmData.PackagePaths.Count; i++)
                {
                    for (int csidlCount = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 1 : svmData.PackagePaths[i].Csidls.Count(), j = 0; j < csidlCount; j++)
                    {
                        var csidlValue = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 0 : svmData.PackagePaths[i].Csidls[j];
                        var criteria = CreateFilter(Enum.FilterField.FileVersion, Enum.OperatorField.LessThan, svmData.PackagePaths[i], string.Empty, versionValue, svmData.PackageGuid, svmData, csidlValue);
                        var subGroup = new SubGroup { Filter = criteria };
                        packageRule.SubGroups.Add(subGroup);
                    }
                }
            }
            return packageRule;
        }

        /// <summary>
        /// Mirrors GetUpdateDetection with equality in place of less-than, so the rule checks that
        /// the target version is present after install.
        /// </summary>
        internal static PackageRule GetInstallVerification(Converter.SvmData svmData)
        {
            var versionValue = (svmData.ApplicationVersion == null ? svmData.PatchedVersion : svmData.ApplicationVersion);
            var packageRule = new PackageRule()
            {
                AndFlag = false,
                SubGroups = new List<SubGroup>()
            };

            if (!svmData.IsSpsPackage)
            {
                if (!string.IsNullOrEmpty(svmData.ArpRegex))
                {
                    var criteria = CreateFilter(Enum.FilterField.InstalledApplicationVersion, Enum.OperatorField.Regex, svmData.ArpRegex ?? "", equalOperator, versionValue, svmData.PackageGuid, svmData);
                    var subGroup = new SubGroup { Filter = criteria };
                    packageRule.SubGroups.Add(subGroup);
                }

                for (int i = 0; i < svmData.PackagePaths.Count; i++)
                {
                    for (int csidlCount = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 1 : svmData.PackagePaths[i].Csidls.Count(), j = 0; j < csidlCount; j++)
                    {
                        var csidlValue = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 0 : svmData.PackagePaths[i].Csidls[j];
                        var criteria = CreateFilter(Enum.FilterField.FileVersion, Enum.OperatorField.Equal, svmData.PackagePaths[i], string.Empty, versionValue, svmData.PackageGuid, svmData, csidlValue);
                        var subGroup = new SubGroup { Filter = criteria };
                        packageRule.SubGroups.Add(subGroup);
                    }
                }
            }
            else
            {
                // SPS packages first get a filter requiring a registry key named after PackageGuid
                // under the fixed Installed key. The string goes through the string branch of
                // GetValueForFilter with the RegistryKey field, so it is used unchanged.
                var criteria = CreateFilter(Enum.FilterField.RegistryKey, Enum.OperatorField.Exist, string.Format("{0}{1}", @"HKLM\SOFTWARE\WOW6432Node\Galmevik\Updates\Installed\", svmData.PackageGuid), string.Empty, versionValue, svmData.PackageGuid, svmData);
                var subGroup = new SubGroup { Filter = criteria };
                packageRule.SubGroups.Add(subGroup);
                if (!string.IsNullOrEmpty(svmData.ArpRegex))
                {
                    criteria = CreateFilter(Enum.FilterField.InstalledApplicationVersion, Enum.OperatorField.Regex, svmData.ArpRegex ?? "", equalOperator, versionValue, svmData.PackageGuid, svmData);
                    subGroup = new SubGroup { Filter = criteria };
                    packageRule.SubGroups.Add(subGroup);

                }
                for (int i = 0; i < svmData.PackagePaths.Count; i++)
                {
                    for (int csidlCount = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 1 : svmData.PackagePaths[i].Csidls.Count(), j = 0; j < csidlCount; j++)
                    {
                        var csidlValue = svmData.PackagePaths[i].Csidls.Count() <= 0 ? 0 : svmData.PackagePaths[i].Csidls[j];
                        criteria = CreateFilter(Enum.FilterField.FileVersion, Enum.OperatorField.Equal, svmData.PackagePaths[i], string.Empty, versionValue, svmData.PackageGuid, svmData, csidlValue);
                        subGroup = new SubGroup { Filter = criteria };
                        packageRule.SubGroups.Add(subGroup);

                    }
                }
            }
            return packageRule;
        }

        /// <summary>
        /// Chooses by the runtime type of value. A PackagePath becomes a prefixed file path through
        /// GetPathValue and csidlValue; anything else goes to GetValueForFilter, which does not use
        /// csidlValue.
        /// </summary>
        private static Filter CreateFilter(Enum.FilterField field, Enum.OperatorField operatorField, object value, string secondOperator, string secondValue, Guid PackageGuid, Converter.SvmData svmData, int csidlValue = 0)
        {
            if (value is Converter.PackagePath pack)
            {
                return new Filter
                {
                    Field = field.GetEnumDescription(),
                    Operator = operatorField.GetEnumDescription(),
                    Value = GetPathValue(pack, csidlValue),
                    SecondOperator = secondOperator,
                    SecondValue = secondValue
                };
            }
            return new Filter
            {
                Field = field.GetEnumDescription(),
                Operator = operatorField.GetEnumDescription(),
                Value = GetValueForFilter(svmData, value, PackageGuid, field),
                SecondOperator = secondOperator,
                SecondValue = secondValue
            };
        }

        /// <summary>
        /// Strings pass through, except that agent-deployment packages replace the value of an
        /// installed-application-version filter with a fixed constant; a non-string value is
        /// replaced by the registry key path built from PackageGuid.
        /// </summary>
        private static string GetValueForFilter(Converter.SvmData svmData, object value, Guid PackageGuid, Enum.FilterField field)
        {
            if (value is string stringValue)
            {
                if (svmData.PackageType.Equals(SpsPackageType.AgentDeployment) && field.Equals(Enum.FilterField.InstalledApplicationVersion))
                {
                    return Constants.AssignmentConstants.FilterValueForAgentDeployment;
                }
                return stringValue;
            }
            return $"{@"HKLM\SOFTWARE\WOW6432Node\Galmevik\Updates\Installed\"}{PackageGuid}";
        }

        /// <summary>
        /// The prefix is joined to FilePath with no separator, so FilePath must carry its own
        /// leading backslash. Example: csidl 38 with FilePath \App\app.exe gives
        /// ||PROGRAMFILES||\App\app.exe; csidl 0 or an unmapped value returns FilePath unchanged.
        /// </summary>
        private static string GetPathValue(Converter.PackagePath packagePath, int csidlValue)
        {
            var path = new StringBuilder();
            if (csidlValue != 0 && FilePathDictionary.TryGetValue(csidlValue, out string customPath))
            {
                path.Append(customPath);
                return path + packagePath.FilePath;
            }
            else
            {
                return packagePath.FilePath;
            }
        }

        /// <summary>
        /// Compares against the enum descriptions with case-sensitive string equality; an
        /// unrecognized or null input returns an empty array instead of throwing.
        /// </summary>
        private static string[] GetArchitectures(string inputArchitecture)
        {
            if (inputArchitecture == Enum.InputArchitectures.Only32.GetEnumDescription())
            {
                return new[] { Enum.AllowedArchitectures.Win86.GetEnumDescription() };
            }
            else if (inputArchitecture == Enum.InputArchitectures.Only64.GetEnumDescription())
            {
                return new[] { Enum.AllowedArchitectures.Win64.GetEnumDescription() };
            }
            else if (inputArchitecture == Enum.InputArchitectures.Both32and64.GetEnumDescription())
            {
                return new[] { Enum.AllowedArchitectures.Win86.GetEnumDescription(), Enum.AllowedArchitectures.Win64.GetEnumDescription() };
            }
            return Array.Empty<string>();
        }

        /// <summary>
        /// Set only by GetDeployOperations; it stays false until that method first runs.
        /// </summary>
        public static bool AlwaysInstallableValue { get; private set; }

        private const string installOrUpdate = "installOrUpdate";
        private const string update = "update";

        /// <summary>
        /// Returns installOrUpdate when the last GetDeployOperations call saw an always-installable
        /// package, and update otherwise, including before any call.
        /// </summary>
        internal static string GetOperation()
        {

            if (!AlwaysInstallableValue)
            {
                return update;
            }

            return installOrUpdate;
        }

        /// <summary>
        /// Passes the machine's local time zone to the shared helper that produces the issuer
        /// time-zone string.
        /// </summary>
        internal static string GetIssuerTimezone()
        {
            return Welrotec.PatchPublisher.Core.Constants.TimeZoneConstants.GetIssuerTimeZone(TimeZoneInfo.Local);
        }

    }

}
