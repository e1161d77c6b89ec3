/*
 * Turns parsed SVM catalog data into the request models sent to Tanium. GetTaniumAppData fills a
 * TaniumAppData from SvmData and the action's local file, handing most sections to
 * ComputeMetaData. GetContentSetData returns a model for the default content set.
 * GetTaniumDeployData builds an ongoing deployment for an existing software package, reading name,
 * description and ContentSetId back from a TaniumAppData, so that id must already be set on it for
 * the deployment to carry it. The methods keep no state between calls.
 */
using TaniumPlugin.Converter;
using TaniumPlugin.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;


namespace TaniumPlugin.Extensions
{
    /// <summary>
    /// Extension methods for SVM data
    /// </summary>
    internal static class SvmDataExtensions
    {
        /// <summary>
        /// Fetches the tanium app data.
        /// </summary>
        /// <param name="svmData">SVM data</param>
        /// <param name="actionData">Action data</param>
        /// <returns>Tanium App Json data</returns>
        internal static TaniumAppData GetTaniumAppData(this SvmData svmData, TaniumActionData actionData)
        {
            // SchemaVersion and Platform are fixed. Filename keeps only the base name of
            // actionData.File.LocalPath, so C:\temp\setup.exe gives setup.exe. ProductVersion
            // falls back to PatchedVersion only when ApplicationVersion is null; an empty
            // ApplicationVersion is still used as is.
            return new TaniumAppData
            {
                SchemaVersion = 1,
                SystemRequirement = ComputeMetaData.GetSystemRequirements(svmData, actionData),
                ProductVendor = ComputeMetaData.GetProductVendor(svmData),
                ProductName = ComputeMetaData.GetProductName(svmData, svmData.DisplayName),
                // product_version will be PatchedVersion, unless Is multi-platform where we will need ApplicationVersion (like for Java)
                ProductVersion = svmData.ApplicationVersion == null ? svmData.PatchedVersion : svmData.ApplicationVersion,
                Platform = "windows",
                Source = Constants.AssignmentConstants.DefaultSource,
                Description = svmData.Description,
                InProgress = false,
                Filename = Path.GetFileName(actionData.File.LocalPath), // file base name of source
                Files = ComputeMetaData.GetFilesinfo(svmData, actionData),
                DeployOperations = ComputeMetaData.GetDeployOperations(svmData, actionData),
                RequiredSoftware = ComputeMetaData.GetRequiredSoftware(svmData),
                InstallVerification = ComputeMetaData.GetInstallVerification(svmData),
                UpdateDetection = ComputeMetaData.GetUpdateDetection(svmData)
            };
        }

        /// <summary>
        /// Fetches the content set data.
        /// </summary>
        /// <returns>Tanium Content set Json data</returns>
        internal static ContentSetModel GetContentSetData()
        {
            // Built only from the default name and description constants, so every call yields an
            // equivalent model for the same content set.
            return new ContentSetModel
            {
                Name = Constants.AssignmentConstants.DefaultContentSetText,
                Description = Constants.AssignmentConstants.DefaultContentSetDescription
            };
        }

        /// <summary>
        /// Returns Deploy InfO Data
        /// </summary>
        /// <param name="TaniumAppData"></param>
        /// <param name="taniumComputerGroups"></param>
        /// <param name="softwarePackageId"></param>
        /// <returns></returns>
        internal static TaniumDeployData GetTaniumDeployData(TaniumAppData TaniumAppData, string taniumComputerGroups, dynamic softwarePackageId)
        {
            // computerGroupIds splits the comma list and parses each part, so "3,17" gives [3, 17]
            // and surrounding spaces are accepted by int.Parse. A null list gives an empty list,
            // while an empty string or a non-numeric part makes int.Parse throw a FormatException.
            // StartTime is the local clock at the moment of the call. softwarePackageId is
            // dynamic, so its conversion to the property type is checked only at run time.
            return new TaniumDeployData
            {
                Name = TaniumAppData.ProductName,
                Description = TaniumAppData.Description,
                ContentSetId = TaniumAppData.ContentSetId,
                SoftwarePackageId = softwarePackageId,
                DeployedObjectEditId = 1,
                Operation = ComputeMetaData.GetOperation(),
                Target = new Target()
                {
                    computerGroupIds = taniumComputerGroups?.Split(',').Select(id => int.Parse(id)).ToList() ?? new List<int>(),
                    questionGroupIds = new List<int>(),
                    limitingGroupIds = new List<int>(),
                },
                Type = "ongoing",
                UseTaniumClientTimeZone = false,
                StartTime = DateTime.Now,
                Restart = false,
                DownloadImmediately = false,
                EussAvailableBeforeStart = true,
                OverrideMaintenanceWindows = false,
                StatusLabel = "Active",
                PreNotification = "{}",
                PostNotification = "{}",
                IssuerTimezone = ComputeMetaData.GetIssuerTimezone(),
                
            };
        }
    }
}
