/*
 * All the fields a patch wizard collects. These include identity and version strings for the
 * product and package, target connection ids, a deploy value, a package type code, a package Guid,
 * a SHA-1 string, SPS parameters, raw XML text and Intune assignments.
 */
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Svm;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public interface IPatchWizardData
    {
        /// <summary>
        /// This is a string, not the Architecture enum, so any conversion to the enum happens
        /// elsewhere.
        /// </summary>
        string Architecture { get; set; }
        /// <summary>
        /// Lists the connections to publish to, by numeric id.
        /// </summary>
        List<int> ConnectionIds { get; set; }
        bool CustomNaming { get; set; }
        int Deploy { get; set; }
        Guid PackageGuid { get; set; }
        string MinVersion { get; set; }
        string Package { get; set; }
        string PackageName { get; set; }
        /// <summary>
        /// Kept as an int rather than a typed enum.
        /// </summary>
        int PackageType { get; set; }
        string PatchedVersion { get; set; }
        string ProductId { get; set; }
        string ProductName { get; set; }
        string SecureVersion { get; set; }
        string Sha1 { get; set; }
        string SpecialMinimumVersion { get; set; }
        string SpecialVersion { get; set; }
        string SpsParams { get; set; }
        string VendorName { get; set; }
        string Version { get; set; }
        string VersionRuleId { get; set; }
        string XmlText { get; set; }
        List<IntuneAssignmentsModel> AssignmentConnections { get; set; }
    }
}
