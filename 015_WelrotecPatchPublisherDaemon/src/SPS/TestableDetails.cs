/*
 * Builds SPS rule trees that decide whether a patch package is installable, installed or
 * superseded, from the package's file extension and its list of package paths. The installable and
 * superseded builders walk the paths the same way: each path is checked, then classified as plain
 * file, CSIDL-relative file or registry-located, and turned into version-comparison rules under
 * one OrRule. Installable rules bound a version to the range from minVersion up to but not
 * including patchedVersion, while superseded rules only test for a version above patchedVersion.
 * The three methods share no state, so they can be called in any order.
 */
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Daemon.SPS
{
    /// <summary>
    /// Static methods for use by tests.
    /// </summary>
    /// <remarks>
    /// This class wraps the methods in CheckDetails that generate rules, to make test writing simpler.
    /// </remarks>
    static class TestableDetails
    {
        /// <summary>
        /// Returns an OrRule with one child per usable path location, wrapped in an AndRule with
        /// the MSI patch or MSI application installable rule when the extension is ".msp" or
        /// ".msi". For example, with minVersion 1.0 and patchedVersion 2.0, a plain file path gives
        /// an AndRule that matches file versions from 1.0 up to but not including 2.0.
        /// </summary>
        internal static global::Welrotec.PatchPublisher.Controller.SPS.Rule CreateInstallableRule(string extension, string packageName, IEnumerable<SpsPackagePath> packagePaths, Version patchedVersion, Version minVersion)
        {
            var rule = new global::Welrotec.PatchPublisher.Controller.SPS.OrRule();
            foreach (var path in packagePaths)
            {
                // A path needs either file data or a registry key; one with neither stops the
                // whole build with SdpException rather than being skipped.
                if (string.IsNullOrEmpty(path.PathData) && string.IsNullOrEmpty(path.Registry.Key))
                {
                    throw new SdpException("Cannot create installable rule: invalid path");
                }
                // A null CSIDL list is treated the same as an empty one.
                var pathHasCsidls = (path.PathCsidls != null) && (path.PathCsidls.Count > 0);
                // A registry location counts only when the key has non-whitespace text and a value
                // name is present, even if that name is empty.
                var pathHasRegsz = (!string.IsNullOrWhiteSpace(path.Registry.Key)) && (path.Registry.Value != null);

                // With no CSIDLs and no registry location, PathData is used on its own as the file
                // to version-check.
                if (!pathHasCsidls && !pathHasRegsz)
                {
                    var fileRule = rule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.AndRule());
                    fileRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionRule(path.PathData,
                        global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThanOrEqualTo, minVersion));
                    fileRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionRule(path.PathData,
                        global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.LessThan, patchedVersion));
                }
                else
                {
                    if (pathHasCsidls)
                    {
                        // Each CSIDL gets its own AndRule, so a path with two CSIDLs adds two
                        // alternatives to the OrRule, and either one can match.
                        foreach (var csidlValue in path.PathCsidls)
                        {
                            var fileCsidlRule = rule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.AndRule());
                            fileCsidlRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionCsidlRule(path.PathData,
                                global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThanOrEqualTo, minVersion, csidlValue));
                            fileCsidlRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionCsidlRule(path.PathData,
                                global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.LessThan, patchedVersion, csidlValue));
                        }
                    }
                    if (pathHasRegsz)
                    {
                        var fileRegszRule = new global::Welrotec.PatchPublisher.Controller.SPS.AndRule();
                        // The AndRule is added to the OrRule only after both bounds are built, so
                        // a NotSupportedException leaves no half-built registry rule in the tree.
                        try
                        {
                            // With PathData, the registry value is combined with that file and its
                            // version is checked; without it, the registry string itself is
                            // compared as a version.
                            if (!string.IsNullOrEmpty(path.PathData))
                            {
                                fileRegszRule.Add( new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionRegszRule(path.PathData, path.Registry.Key, path.Registry.Value,
                                    path.Registry.Key64, global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThanOrEqualTo, minVersion));
                                fileRegszRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionRegszRule(path.PathData, path.Registry.Key, path.Registry.Value,
                                    path.Registry.Key64, global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.LessThan, patchedVersion));
                            }
                            else
                            {
                                fileRegszRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.RegSzToVersionRule(path.Registry.Key, path.Registry.Value,
                                    path.Registry.Key64, global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThanOrEqualTo, minVersion));
                                fileRegszRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.RegSzToVersionRule(path.Registry.Key, path.Registry.Value,
                                    path.Registry.Key64, global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.LessThan, patchedVersion));
                            }
                            rule.Add(fileRegszRule);
                        }
                        catch (NotSupportedException notSupported)
                        {
                            // The unsupported registry location is logged and dropped, and the
                            // rest of the paths are still processed.
                            DaemonLogger.Log.UnsupportedRegszRule(packageName, path.Registry.Key, notSupported.Message);
                        }
                    }
                    // Both kinds of rule have already been added for this path; this only records
                    // the combination in the log.
                    if (pathHasCsidls && pathHasRegsz)
                    {
                        DaemonLogger.Log.PathWithBothCsidlAndRegsz(packageName, path.PathData);
                    }
                }
            }
            // The extension match is exact and case-sensitive, so ".MSP" or "msp" falls through to
            // the unwrapped OrRule.
            if (extension == ".msp")
            {
                var mspRule = new global::Welrotec.PatchPublisher.Controller.SPS.AndRule();
                mspRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.MsiPatchInstallableRule());
                mspRule.Add(rule);
                return mspRule;
            }
            else if (extension == ".msi")
            {
                var msiRule = new global::Welrotec.PatchPublisher.Controller.SPS.AndRule();
                msiRule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.MsiApplicationInstallableRule());
                msiRule.Add(rule);
                return msiRule;
            }
            else
            {
                // If packagePaths is empty, this OrRule has no children.
                return rule;
            }
        }

        /// <summary>
        /// Depends only on the extension; packageName, packagePaths and patchedVersion are not
        /// read.
        /// </summary>
        internal static global::Welrotec.PatchPublisher.Controller.SPS.Rule CreateInstalledRule(string extension, string packageName, IEnumerable<SpsPackagePath> packagePaths,
            Version patchedVersion)
        {
            if (extension == ".msp")
            {
                return new global::Welrotec.PatchPublisher.Controller.SPS.MsiPatchInstalledRule();
            }
            else if (extension == ".msi")
            {
                return new global::Welrotec.PatchPublisher.Controller.SPS.MsiApplicationInstalledRule();
            }
            else
            {
                return new global::Welrotec.PatchPublisher.Controller.SPS.InstalledOnceRule();
            }
        }

        /// <summary>
        /// Returns a flat OrRule: any single child rule that matches marks the package as
        /// superseded.
        /// </summary>
        internal static global::Welrotec.PatchPublisher.Controller.SPS.Rule CreateSupersededRule(string extension, string packageName, IEnumerable<SpsPackagePath> packagePaths,
            Version patchedVersion)
        {
            // For ".msp" and ".msi" the MSI superseded rule is the first alternative, followed by
            // one rule per path location; other extensions get path rules only.
            var rule = new global::Welrotec.PatchPublisher.Controller.SPS.OrRule();
            if (extension == ".msp")
            {
                rule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.MsiPatchSupersededRule());
            }
            else if (extension == ".msi")
            {
                rule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.MsiApplicationSupersededRule());
            }
            // Paths are validated and classified the same way as in CreateInstallableRule, but
            // each location adds one GreaterThan test instead of an AndRule pair.
            foreach (var path in packagePaths)
            {
                if (string.IsNullOrEmpty(path.PathData) && string.IsNullOrEmpty(path.Registry.Key))
                {
                    throw new SdpException("Cannot create superseded rule: invalid path");
                }
                var pathHasCsidls = (path.PathCsidls != null) && (path.PathCsidls.Count > 0);
                var pathHasRegsz = (!string.IsNullOrWhiteSpace(path.Registry.Key)) && (path.Registry.Value != null);

                // For example, with patchedVersion 2.0, a plain file at version 2.1 matches, while
                // one at exactly 2.0 does not.
                if (!pathHasCsidls && !pathHasRegsz)
                {
                    rule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionRule(path.PathData,
                        global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThan, patchedVersion));
                }
                else
                {
                    if (pathHasCsidls)
                    {
                        foreach (var csidlValue in path.PathCsidls)
                        {
                            rule.Add(new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionCsidlRule(path.PathData,
                                global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThan, patchedVersion, csidlValue));
                        }
                    }
                    if (pathHasRegsz)
                    {
                        // The cast to Rule gives both branches of the conditional one type. No
                        // NotSupportedException is caught here, so one thrown by either registry
                        // rule constructor leaves this method.
                        rule.Add(!string.IsNullOrEmpty(path.PathData) ?
                            new global::Welrotec.PatchPublisher.Controller.SPS.FileVersionRegszRule(path.PathData, path.Registry.Key, path.Registry.Value,
                                path.Registry.Key64, global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThan, patchedVersion) as global::Welrotec.PatchPublisher.Controller.SPS.Rule:
                            new global::Welrotec.PatchPublisher.Controller.SPS.RegSzToVersionRule(path.Registry.Key, path.Registry.Value,
                                path.Registry.Key64, global::Welrotec.PatchPublisher.Core.Model.SPS.Comparison.GreaterThan, patchedVersion));
                    }
                    if (pathHasCsidls && pathHasRegsz)
                    {
                        DaemonLogger.Log.PathWithBothCsidlAndRegsz(packageName, path.PathData);
                    }
                }
            }
            // If packagePaths is empty and the extension is neither ".msp" nor ".msi", the
            // returned OrRule has no children.
            return rule;
        }
    }
}
