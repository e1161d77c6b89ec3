/*
 * Public entry point of the plugin. Most methods take the connection data on each call, build a
 * new WorkSpaceOnePublishHelper from it and forward the call, so the publisher keeps no connection
 * state and can be used with different connection data on each call. ValidateAppDetails and
 * GetPackageUploader work on package data without any network call. UpdateApplicationAssignment
 * builds the assignment JSON locally and then posts it.
 */
using System;
using System.Linq;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using WorkspaceOnePlugin.AssigmentModels;
using WorkspaceOnePlugin.Extensions;
using WorkspaceOnePlugin.Helpers;
using WorkspaceOnePlugin.Models;
using WorkspaceOnePlugin.PackagePublishers;
using WorkspaceOnePlugin.PackageUploaders;

namespace WorkspaceOnePlugin
{
#pragma warning disable S101 // Types should be named in PascalCase
    public class WorkSpaceOnePublisher : IWorkSpaceOnePublisher
    {
        private readonly IServiceProvider _services;

        /// <summary>
        /// Exposes the shared logger instance. Callbacks set on it receive the request and content
        /// logs written by RestHelper.
        /// </summary>
        public IWorkSpaceOneSystemLogger Log { get; } = WorkspaceOneSystemLogger.Log;

        public WorkSpaceOnePublisher(IServiceProvider services = null)
        {
            _services = services;
        }

        public IWorkSpaceOneResponse GetSystemInfo(WorkspaceOneDistributionSystem connectionData, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.GetSystemInfo(settings);
        }

        public IWorkSpaceOneResponse GetAllApplications(WorkspaceOneDistributionSystem connectionData, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.GetAllApplications(settings);
        }

        public IWorkSpaceOneResponse GetBundledApplications(WorkspaceOneDistributionSystem connectionData, string bundleId, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.GetBundledApplications(bundleId, settings);
        }

        public IWorkSpaceOneResponse GetApplicationDetails(WorkspaceOneDistributionSystem connectionData, string applicationId, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.GetApplicationDetails(applicationId, settings);
        }

        public IWorkSpaceOneResponse UpdateApplicationDetails(WorkspaceOneDistributionSystem connectionData, string applicationId, string applicationData, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.UpdateApplicationDetails(applicationId, applicationData, settings);
        }

        public IWorkSpaceOneResponse DeleteApplication(WorkspaceOneDistributionSystem connectionData, string applicationId, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.DeleteApplication(applicationId, settings);
        }

        public IWorkSpaceOneResponse GetOrganizationGroups(WorkspaceOneDistributionSystem connectionData, IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            return workSpaceOneHelper.GetOrganizationGroups(settings);
        }

        /// <summary>
        /// Validates application package details for the mandatory fields
        /// </summary>
        /// <param name="packageJson"></param>
        /// <returns></returns>
        public IWorkSpaceOneResponse ValidateAppDetails(string packageJson)
        {
            // IsSuccess starts true and is only touched again through SetError when validation
            // throws. Exceptions from validation never reach the caller.
            var response = new Response
            {
                IsSuccess = true
            };
            try
            {
                var propertyValidator = new PropertyValidator(packageJson);
                propertyValidator.Validate();
            }
            catch (Exception e)
            {
                response.SetError(e);
            }
            return response;
        }

        /// <summary>
        /// Returns null when the package path is null or empty. An unsupported extension throws,
        /// and that exception is not caught here.
        /// </summary>
        public IWorkSpaceOnePackagePublisher GetPackageUploader(WorkspaceOneDistributionSystem connectionData, PackageInformation packageInfo)
        {
            return PackageUploaderFactory.GetPackageUploader(connectionData, packageInfo);
        }

        public IWorkSpaceOneResponse UpdateApplicationAssignment(WorkspaceOneDistributionSystem connectionData, string applicationId, string distributionName,  IPatchPublisherSettings settings)
        {
            var workSpaceOneHelper = new WorkSpaceOnePublishHelper(connectionData);
            // The payload is built before any request is made, from the connection data's smart
            // groups and the given distribution name.
            var distributionData = GetAssignmentRulePayload(connectionData, distributionName);
            return workSpaceOneHelper.UpdateApplicationAssignment(applicationId, distributionData, settings);
        }

        
        /// <summary>
        /// Builds an indented JSON assignment with a single distribution entry. It uses fixed
        /// delivery and deferral settings from constants, and leaves the description, track id and
        /// exit code empty.
        /// </summary>
        private static string GetAssignmentRulePayload(WorkspaceOneDistributionSystem connectionData, string distributionName)
        {
            var workSpaceOneAssignment = new WorkSpaceOneAssignment();

            // EffectiveDate uses the "s" format, a UTC time written as yyyy-MM-ddTHH:mm:ss with no
            // zone suffix. SmartGroupIds and SmartGroups are split on commas without trimming, and
            // both must be non-null. For example, "1,2" gives ["1","2"], "1, 2" gives ["1"," 2"],
            // and an empty string gives one empty entry. The two lists are split independently, so
            // ids and names match only when both strings list the groups in the same order and
            // count.
            workSpaceOneAssignment.AssignmentDetails.Add(new AssignmentDetails
            {
                Distribution = new Distribution
                {
                    Name = distributionName,
                    Description = string.Empty,
                    AppDeliveryMethod = Constants.AssignmentConstants.AppDeliveryMethod,
                    AppTrackId = string.Empty,
                    EffectiveDate = DateTime.UtcNow.ToString("s"),
                    InstallerDeferralInterval = Constants.AssignmentConstants.InstallerDefaultDeferralInterval,
                    InstallerDeferralExitCode = string.Empty,
                    SmartGroupIds = connectionData.SmartGroupIds.Split(',').ToList(),
                    SmartGroupNames = connectionData.SmartGroups.Split(',').ToList(),
                    HideNotifications = connectionData.HideNotification
                }
            });

            // Serialized with Newtonsoft.Json defaults apart from indentation.
            return Newtonsoft.Json.JsonConvert.SerializeObject(workSpaceOneAssignment, Newtonsoft.Json.Formatting.Indented);
        }

    }
#pragma warning restore S101 // Types should be named in PascalCase
}
