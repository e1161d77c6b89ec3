/*
 * Extension methods that validate and convert connection settings for the distribution system and
 * build the API addresses used with it. ToTaniumConnectionData deserializes the stored JSON into
 * connection data and checks it. The Uri helpers then resolve each endpoint template against that
 * data's ServerUrl and fill in an id or name where the template takes one. The other helpers read
 * values out of action data.
 */
using System;
using System.Net.Http;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static TaniumPlugin.Constants;
using TaniumPlugin.Converter;
using TaniumPlugin.Models;

namespace TaniumPlugin.Extensions
{
    internal static class ConnectionDataExtensions
    {
        /// <summary>
        /// The message goes to the single-string ArgumentNullException constructor, which stores it
        /// as the parameter name.
        /// </summary>
        public static void ThrowIfNull(this object entity, string message)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(message);
            }
        }

        /// <summary>
        /// Get content object from actionData
        /// </summary>
        /// <param name="actionData"></param>
        /// <returns></returns>
        public static TaniumAppData GetAppData(this TaniumActionData actionData)
        {
            // Creates a new builder on each call and hands it the whole action data.
            TaniumJsonBuilder builder = new TaniumJsonBuilder(null);
            return builder.BuildTaniumAppData(actionData);
        }
        /// <summary>
        /// Only the server URL is checked; other settings pass validation even when they are
        /// missing.
        /// </summary>
        public static void ThrowIfNotValid(this BasicTaniumConnectionData connectionData)
        {
            if (connectionData.ServerUrl == null)
            {
                throw new TaniumSystemException("Invalid Tanium connection parameter: Server is not specified.");
            }
        }

        /// <summary>
        /// Data must parse as a JSON object, or JObject.Parse throws; the value is read through
        /// dynamic binding.
        /// </summary>
        public static string GetVendorPatchModuleId(this TaniumActionData actionData)
        {
            dynamic dynamicData = JObject.Parse(actionData.Data);
            return dynamicData.VendorPatchModuleId;
        }

        /// <summary>
        /// Converts to tanium connection data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static TaniumDistributionSystem ToTaniumConnectionData(this IDistributionSystemData data)
        {
            // The basic data is validated before it is returned as the distribution-system type,
            // so a missing server URL fails here before any Uri is built.
            var taniumData = JsonConvert.DeserializeObject<BasicTaniumConnectionData>(data.Data);
            taniumData.ThrowIfNotValid();
            return taniumData;
        }

        #region API Uri's

        /// <summary>
        /// new Uri(base, relative) follows standard URI resolution: a template starting with /
        /// replaces the whole path of ServerUrl, and otherwise the last path segment of ServerUrl
        /// is dropped unless it ends with a slash.
        /// </summary>
        internal static Uri GetSystemInfoUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.SystemInfoTemplate);
        }

        internal static Uri GetUploadFileUri(this TaniumDistributionSystem data, string fileId)
        {
            // fileId is placed into the template with string.Format before resolution; the
            // templates with name and id parameters below work the same way.
            return new Uri(data.ServerUrl, string.Format(UriConstants.UploadTempFile, fileId));
        }

        internal static Uri GetCreateTempFileUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.CreateTempFile);
        }

        internal static Uri GetCreateSoftwarePackageUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.CreateSoftwarePackage);
        }

        internal static Uri GetValidateCreateSoftwarePackageUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.ValidateCreateSoftwarePackage);
        }

        internal static Uri GetCreateDeploymentUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.CreateDeployment);
        }

        internal static Uri GetContentSetByNameUri(this TaniumDistributionSystem data, string defaultContentSetName)
        {
            return new Uri(data.ServerUrl, string.Format(UriConstants.GetContentSetByName, defaultContentSetName));
        }

        internal static Uri GetCreateContentSetUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.PostContentSet);
        }

        internal static Uri GetSoftwarePackageDetailsUri(this TaniumDistributionSystem data, int packageId)
        {
            return new Uri(data.ServerUrl, string.Format(UriConstants.SoftwarePackageById, packageId));
        }

        internal static Uri GetComputerGroupsUri(this TaniumDistributionSystem data)
        {
            return new Uri(data.ServerUrl, UriConstants.GetComputerGroups);
        }



        #endregion
    }
}
