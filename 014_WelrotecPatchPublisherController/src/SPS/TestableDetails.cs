/*
 * Builds update-detection rule trees for a package from its file extension, its candidate paths
 * and its version bounds. The installable rule checks that some path holds a version at or above
 * minVersion and below patchedVersion. The superseded rule checks that some path holds exactly
 * patchedVersion. The installed rule depends on the extension alone. Each path is sorted the same
 * way in both path loops: a plain file path, a file under one or more CSIDL folders, a
 * registry-based location, or both of the last two. For .msp and .msi files, MSI-specific rules
 * are added alongside the path checks.
 */
using System;
using System.Collections.Generic;

using Welrotec.PatchPublisher.Core.Exceptions;
using Welrotec.PatchPublisher.Core.Model.SPS;

namespace Welrotec.PatchPublisher.Controller.SPS
{
    internal static class TestableDetails
    {
        /// <summary>
        /// Creates an InsallableRule locally.
        /// All the paths are joined in an Or.
        /// </summary>
        internal static Rule CreateInstallableRule(string extension, string packageName, IEnumerable<SpsPackagePath> packagePaths, Version patchedVersion, Version minVersion)
        {
            // Every path, or every CSIDL of a path, adds one child alternative; an empty
            // packagePaths leaves this Or with no children.
            OrRule orRule = new OrRule();

            foreach (SpsPackagePath path in packagePaths)
            {
                // A path must supply either PathData or a registry key; otherwise the whole build
                // fails rather than skipping that path.
                if (string.IsNullOrEmpty(path.PathData) && string.IsNullOrEmpty(path.Registry.Key))
                {
                    throw new SdpException("Cannot create installable rule: invalid path");
                }

                bool isFile = path.PathCsidls != null && path.PathCsidls.Count > 0;
                // Registry is read here without a null check, so every path must carry one; an
                // empty Value still counts, but a null Value does not.
                bool isReg = !string.IsNullOrWhiteSpace(path.Registry.Key) && path.Registry.Value != null;
                // With neither CSIDLs nor a registry location, PathData is used as a direct file
                // path. With min 1.0 and patched 2.0, version 1.5 matches, but 2.0 and 0.9 do not.
                if (!isFile && !isReg)
                {
                    AndRule fileOnly = orRule.Add<AndRule>(new AndRule());
                    fileOnly.Add<FileVersionRule>(new FileVersionRule(path.PathData, Comparison.GreaterThanOrEqualTo, minVersion));
                    fileOnly.Add<FileVersionRule>(new FileVersionRule(path.PathData, Comparison.LessThan, patchedVersion));
                }
                else
                {
                    // The CSIDL and registry branches are not exclusive, so a path with both adds
                    // alternatives from each.
                    if (isFile)
                    {
                        // Each CSIDL gets its own And pair, so a path listing three CSIDLs adds
                        // three alternatives.
                        foreach (int csidl in path.PathCsidls)
                        {
                            AndRule csidlRule = orRule.Add<AndRule>(new AndRule());
                            csidlRule.Add<FileVersionCsidlRule>(new FileVersionCsidlRule(path.PathData, Comparison.GreaterThanOrEqualTo, minVersion, csidl));
                            csidlRule.Add<FileVersionCsidlRule>(new FileVersionCsidlRule(path.PathData, Comparison.LessThan, patchedVersion, csidl));
                        }
                    }

                    if (isReg)
                    {
                        AndRule regRule = new AndRule();
                        // A NotSupportedException drops only this path's registry alternative.
                        // regRule is added to the Or only after both bounds are built, so it never
                        // joins half-filled.
                        try
                        {
                            // When PathData is present, it is checked together with the registry
                            // value; without it, the version comes from the registry value through
                            // RegSzToVersionRule.
                            if (!string.IsNullOrEmpty(path.PathData))
                            {
                                regRule.Add<FileVersionRegszRule>(new FileVersionRegszRule(path.PathData, path.Registry.Key, path.Registry.Value, path.Registry.Key64, Comparison.GreaterThanOrEqualTo, minVersion));
                                regRule.Add<FileVersionRegszRule>(new FileVersionRegszRule(path.PathData, path.Registry.Key, path.Registry.Value, path.Registry.Key64, Comparison.LessThan, patchedVersion));
                            }
                            else
                            {
                                regRule.Add<RegSzToVersionRule>(new RegSzToVersionRule(path.Registry.Key, path.Registry.Value, path.Registry.Key64, Comparison.GreaterThanOrEqualTo, minVersion));
                                regRule.Add<RegSzToVersionRule>(new RegSzToVersionRule(path.Registry.Key, path.Registry.Value, path.Registry.Key64, Comparison.LessThan, patchedVersion));
                            }
                            orRule.Add<AndRule>(regRule);
                        }
                        catch (NotSupportedException)
                        {
                            // discarding unsupported registry rules at path level.
                        }
                    }
                }
            }

            // Extensions are compared exactly, with the leading dot. For .msp and .msi, the path
            // alternatives must hold together with the MSI installable rule; any other extension
            // returns the bare Or.
            if (extension == ".msp")
            {
                AndRule compRules = new AndRule();
                compRules.Add<MsiPatchInstallableRule>(new MsiPatchInstallableRule());
                compRules.Add<OrRule>(orRule);
                return compRules;
            }
            else if (extension == ".msi")
            {
                AndRule compRules = new AndRule();
                compRules.Add<MsiApplicationInstallableRule>(new MsiApplicationInstallableRule());
                compRules.Add<OrRule>(orRule);
                return compRules;
            }
            else
            {
                return orRule;
            }
        }

        /// <summary>
        /// Creates an Installed rule locally.
        /// </summary>
        internal static Rule CreateInstalledRule(string extension, string packageName, IEnumerable<SpsPackagePath> packagePaths, Version patchedVersion)
        {
            // Paths and versions are not used here; the extension alone picks the rule, and any
            // extension other than .msp or .msi falls back to InstalledOnceRule.
            if (extension == ".msp")
            {
                return new MsiPatchInstalledRule();
            }
            else if (extension == ".msi")
            {
                return new MsiApplicationInstalledRule();
            }
            else
            {
                return new InstalledOnceRule();
            }
        }

        /// <summary>
        /// Creates a Superseded rule locally.
        /// All the paths are joined in an Or.
        /// </summary>
        internal static Rule CreateSupersededRule(string extension, string packageName, IEnumerable<SpsPackagePath> packagePaths, Version patchedVersion)
        {
            // The package counts as superseded if any child matches. For .msp and .msi, the MSI
            // superseded rule is the first child.
            OrRule orRule = new OrRule();

            if (extension == ".msp")
            {
                orRule.Add<MsiPatchSupersededRule>(new MsiPatchSupersededRule());
            }
            else if (extension == ".msi")
            {
                orRule.Add<MsiApplicationSupersededRule>(new MsiApplicationSupersededRule());
            }

            foreach (SpsPackagePath path in packagePaths)
            {
                if (string.IsNullOrEmpty(path.PathData) && string.IsNullOrEmpty(path.Registry.Key))
                {
                    throw new SdpException("Cannot create superseded rule: invalid path");
                }

                bool isFile = path.PathCsidls != null && path.PathCsidls.Count > 0;
                bool isReg = !string.IsNullOrWhiteSpace(path.Registry.Key) && path.Registry.Value != null;
                if (!isFile && !isReg)
                {
                    // Only an exact match counts: with patched 2.0, version 2.0 matches but 2.1
                    // does not.
                    orRule.Add<FileVersionRule>(new FileVersionRule(path.PathData, Comparison.Equal, patchedVersion));
                }
                else
                {
                    if (isFile)
                    {
                        foreach (int csidl in path.PathCsidls)
                        {
                            orRule.Add<FileVersionCsidlRule>(new FileVersionCsidlRule(path.PathData, Comparison.Equal, patchedVersion, csidl));
                        }
                    }
                    if (isReg)
                    {
                        Rule regRule;
                        // This registry branch has no NotSupportedException catch, so any
                        // exception from these constructors reaches the caller.
                        if (!string.IsNullOrEmpty(path.PathData))
                        {
                            regRule = new FileVersionRegszRule(path.PathData, path.Registry.Key, path.Registry.Value, path.Registry.Key64, Comparison.Equal, patchedVersion);
                        }
                        else
                        {
                            regRule = new RegSzToVersionRule(path.Registry.Key, path.Registry.Value, path.Registry.Key64, Comparison.Equal, patchedVersion);
                        }
                        orRule.Add<Rule>(regRule);
                    }
                }
            }
            return orRule;
        }
    }
}
