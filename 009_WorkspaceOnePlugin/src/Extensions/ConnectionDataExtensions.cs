/*
 * Extension helpers that turn stored distribution-system settings into validated Workspace ONE
 * connection objects and build REST endpoint URIs from them. ToWorkSpaceOneConnectionData reads
 * authorization_type to pick basic or certificate-based connection data, deserializes the same
 * JSON into that type, then validates it. Certificate validation also looks the certificate up in
 * the local machine's personal store and stores it on the connection object. The URI builders
 * resolve a template from UriConstants against ServerUrl, so that base must be an absolute Uri.
 * Two further helpers read values from Ws1ActionData.
 */
using System;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Ws1;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using static WorkspaceOnePlugin.Constants;

namespace WorkspaceOnePlugin.Extensions
{
	internal static class ConnectionDataExtensions
	{
		/// <summary>
		/// The single string goes to ArgumentNullException's paramName constructor, so the text
		/// ends up as the parameter name, not as a free message.
		/// </summary>
		public static void ThrowIfNull(this object entity, string message)
		{
			if (entity == null)
				throw new ArgumentNullException(message);
		}

		/// <summary>
		/// Checks run in order and the first missing value throws. ServerUrl fails only when null,
		/// while the text fields also fail when empty.
		/// </summary>
		public static void ThrowIfNotValid(this BasicWorkspaceOneConnectionData connectionData)
		{
			if (connectionData.ServerUrl == null)
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Server is not specified.");

			if (string.IsNullOrEmpty(connectionData.TenantId))
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Tenant ID/API key is not specified.");

			if (string.IsNullOrEmpty(connectionData.Username))
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: User name for basic authentication is not specified.");

			if (string.IsNullOrEmpty(connectionData.Password))
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Password for basic authentication is not specified.");
		}

		public static void ThrowIfNotValid(this CertBasedWorkspaceOneConnectionData connectionData)
		{
			if (connectionData.ServerUrl == null)
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Server is not specified.");

			if (string.IsNullOrEmpty(connectionData.TenantId))
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Tenant ID/API key is not specified.");

			if (string.IsNullOrEmpty(connectionData.Thumbprint))
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Thumbprint for certificate-base authentication is not specified.");

			// Validation has a side effect: it fills Certificate, so the connection has a
			// certificate only after this method has run.
			connectionData.Certificate = FindCertificate(connectionData.Thumbprint);
			if (connectionData.Certificate == null)
				throw new WorkspaceOneSystemException("Invalid Workspace ONE connection parameter: Unable to find certificate by thumbprint. Thumbprint: " + connectionData.Thumbprint);
		}

		public static WorkspaceOneConverter.Models.WorkSpaceOne.WorkSpaceOneAppData GetAppData(this Ws1ActionData actionData)
		{
			// The builder gets a null constructor argument and builds app data from the local file
			// path plus the action's JSON Data.
			var builder = new WorkspaceOneConverter.WorkSpaceOneJsonBuilder(null);
			return builder.BuildWorkSpaceOneAppData(actionData.File.LocalPath, actionData.Data);
		}

		public static string GetVendorPatchModuleId(this Ws1ActionData actionData)
		{
			// JObject.Parse throws when Data is not a JSON object. An absent VendorPatchModuleId
			// reads as null through the dynamic JObject.
			dynamic importData = JObject.Parse(actionData.Data);
			return importData.VendorPatchModuleId;
		}

		public static WorkspaceOneDistributionSystem ToWorkSpaceOneConnectionData(this IDistributionSystemData data)
		{
			// Data is parsed twice: once untyped, only to read the discriminator, and again into
			// the chosen concrete type.
			dynamic obj = JsonConvert.DeserializeObject<object>(data.Data);

			// Only 0 selects basic authentication, and any other number takes the certificate
			// path. Json.NET stores JSON integers as long, hence the cast.
			if ((long)obj["authorization_type"].Value == 0L)
			{
				BasicWorkspaceOneConnectionData connectionData = JsonConvert.DeserializeObject<BasicWorkspaceOneConnectionData>(data.Data);
				connectionData.ThrowIfNotValid();
				return connectionData;
			}
			else
			{
				CertBasedWorkspaceOneConnectionData certConnectionData = JsonConvert.DeserializeObject<CertBasedWorkspaceOneConnectionData>(data.Data);
				certConnectionData.ThrowIfNotValid();
				return certConnectionData;				
			}
		}

		/// <summary>
		/// Opens the LocalMachine personal store read-only and returns the first certificate whose
		/// thumbprint matches ignoring case. It returns null when none matches.
		/// </summary>
		public static X509Certificate2 FindCertificate(string thumbprint)
		{
			var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
			store.Open(OpenFlags.ReadOnly);
			var cert = store.Certificates
							.OfType<X509Certificate2>()
							.FirstOrDefault(x => string.Equals(x.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase));
			store.Close();
			return cert;
		}

		internal static Uri GetSystemInfoUri(this WorkspaceOneDistributionSystem data)
		{
			return new Uri(data.ServerUrl, UriConstants.SystemInfoTemplate);
		}

		internal static Uri GetAllApplicationsUri(this WorkspaceOneDistributionSystem data)
		{
			return new Uri(data.ServerUrl, UriConstants.AllApplicationsTemplate);
		}

		internal static Uri GetBundledApplicationsUri(this WorkspaceOneDistributionSystem data, string bundleId)
		{
			// bundleId is placed into the template by string.Format as given, so it enters the URI
			// unchanged.
			return new Uri(data.ServerUrl, string.Format(UriConstants.BundledApplicationsTemplate, bundleId));
		}

		internal static Uri ApplicationUri(this WorkspaceOneDistributionSystem data, string applicationId)
		{
			return new Uri(data.ServerUrl, string.Format(UriConstants.ApplicationTemplate, applicationId));
		}

		internal static Uri ApplicationAssignmentRulesUri(this WorkspaceOneDistributionSystem data, string applicationId)
		{
			return new Uri(data.ServerUrl, string.Format(UriConstants.ApplicationAssignmentRuleTemplate, applicationId));
		}

		internal static Uri GetOrganizationGroupsUri(this WorkspaceOneDistributionSystem data)
		{
			return new Uri(data.ServerUrl, UriConstants.OrganizationGroupsTemplate);
		}

		internal static Uri GetAssignmentGroupsUri(this WorkspaceOneDistributionSystem data)
		{
			// The same OrganizationGroupId fills both format slots {0} and {1} of the template.
			return new Uri(data.ServerUrl, string.Format(UriConstants.AssignmentGroupsTemplate, data.OrganizationGroupId, data.OrganizationGroupId));
		}

		internal static Uri GetUploadFileUri(this WorkspaceOneDistributionSystem data, string fileName, string groupId)
		{
			// fileName fills slot {0} and groupId fills slot {1}.
			return new Uri(data.ServerUrl, string.Format(UriConstants.UploadPackageTemplate, fileName, groupId));
		}

		internal static Uri GetBeginInstallUri(this WorkspaceOneDistributionSystem data)
		{
			return new Uri(data.ServerUrl, UriConstants.BeginInstallPackageTemplate);
		}

		internal static Uri GetCreateApplicationUri(this WorkspaceOneDistributionSystem data)
		{
			return new Uri(data.ServerUrl, UriConstants.CreateApplicationTemplate);
		}
	}
}
