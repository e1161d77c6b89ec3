/*
 * Maps task data into the Workspace ONE application record. Deployment options come from
 * DeploymentOptionsBuilder, and architecture, models and file options come from
 * WorkSpaceOneHelper.
 */
using WorkspaceOneConverter.Builders;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Helpers;
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOneConverter.Extensions
{
    internal static class SvmDataExtensions
    {
        /// <summary>
        /// Both version fields get the same ApplicationVersion string, and BuildVersion carries the
        /// product code. Criticality 0 maps to -1, and any other value is subtracted from 5, so 2
        /// becomes 3.
        /// </summary>
        internal static WorkSpaceOneAppData GetWorkSpaceOneAppData(this SvmTaskData svmData)
        {
            return new WorkSpaceOneAppData()
            {
                ApplicationName = svmData.ApplicationDisplayName,
                ApplicationUniqueId = svmData.ApplicationUniqueId,
                ApplicationSource = 9,
                BundleId = svmData.BundleId,
                UploadViaLink = true,
                ActualFileVersion = svmData.ApplicationVersion.ToString(),
                Criticality = (svmData.Criticality == 0) ? -1 : (5 - svmData.Criticality),
                ImportSource = Constants.Enterprise,
                DeviceType = Constants.Desktop,
                BuildVersion = svmData.ProductCode,
                AppVersion = svmData.ApplicationVersion.ToString(),
                PushMode = Constants.OnDemand,
                SupportedProcessorArchitecture = WorkSpaceOneHelper.GetSupportedArchitecture(svmData.Architecture),
                SupportedModels = WorkSpaceOneHelper.GetSupportedModel(),
                DeploymentOptions = svmData.GetDeploymentOptions(),
                FilesOptions = WorkSpaceOneHelper.GetFileOptions(svmData)
            };
        }

        /// <summary>
        /// Extension wrapper that GetWorkSpaceOneAppData uses to fill DeploymentOptions.
        /// </summary>
        internal static DeploymentOptions GetDeploymentOptions(this SvmTaskData svmData)
        {
            return new DeploymentOptionsBuilder(svmData).GetDeploymentOptions();
        }
    }
}
