/*
 * Publishes to and queries a Workspace ONE server over REST. It uploads a file blob, begins an
 * install, creates, reads, updates and deletes applications, and lists system info, applications,
 * bundles, organization groups and assignment groups. Every call creates a fresh RestHelper from
 * the connection data held by the instance and takes its endpoint from the
 * ConnectionDataExtensions URI builders. Most methods catch any exception and return a Response
 * filled by SetError, so callers test IsSuccessful instead of catching. BeginInstall and
 * CreateApplication have no such handler, so their exceptions reach the caller.
 */
using System;
using System.IO;
using System.Threading;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using WorkspaceOnePlugin.Extensions;
using Newtonsoft.Json;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOnePlugin.Helpers
{
	internal class WorkSpaceOnePublishHelper
	{
		/// <summary>
		/// Set once in the constructor and shared by every request. It supplies both the server
		/// base URI and whatever RestHelper takes from it.
		/// </summary>
		private readonly WorkspaceOneDistributionSystem connectionData;

		internal WorkSpaceOnePublishHelper(WorkspaceOneDistributionSystem connectionData)
		{
			this.connectionData = connectionData;
		}

		/// <summary>
		/// Uses only the file name from filePath in the URI and sends the whole file as one
		/// in-memory blob. The try encloses the await, so file-read errors and faults raised after
		/// awaiting both come back as an error Response.
		/// </summary>
		internal async System.Threading.Tasks.Task<Response> TryUploadFile(string organizationGroupId, string filePath, CancellationToken cancellationToken, IPatchPublisherSettings settings)
		{
			try
			{
				var uri = connectionData.GetUploadFileUri(Path.GetFileName(filePath), organizationGroupId);
				var rest = new RestHelper(connectionData);
				return await rest.UploadBlobWebRequestCall(uri, GetFileData(filePath), cancellationToken, settings);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		private byte[] GetFileData(string filePath)
		{
			byte[] theBytes;
			using (var fileStream = File.OpenRead(filePath))
			{
				using (var reader = new BinaryReader(fileStream))
				{
					// BinaryReader.ReadBytes takes an int count, hence the cast of the stream
					// length. It returns fewer bytes only if the stream ends early.
					theBytes = reader.ReadBytes((int)fileStream.Length);
				}
			}

			return theBytes;
		}

		/// <summary>
		/// applicationData is the JSON body for the POST. Without a try/catch, any exception from
		/// RestHelper propagates to the caller instead of becoming an error Response.
		/// </summary>
		internal Response BeginInstall(string applicationData, IPatchPublisherSettings settings)
		{
			var restHelper = new RestHelper(connectionData);
			return restHelper.JsonWebRequestCall(connectionData.GetBeginInstallUri(), System.Net.Http.HttpMethod.Post, settings, applicationData);
		}

		internal Response CreateApplication(string applicationData, IPatchPublisherSettings settings)
		{
			var restHelper = new RestHelper(connectionData);
			return restHelper.JsonWebRequestCall(connectionData.GetCreateApplicationUri(), System.Net.Http.HttpMethod.Post, settings, applicationData);
		}

		/// <summary>
		/// GET requests pass a null body. Failures arrive either as an unsuccessful Response from
		/// RestHelper or as a caught exception turned into one.
		/// </summary>
		public Response GetSystemInfo(IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.GetSystemInfoUri(), System.Net.Http.HttpMethod.Get, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		public Response GetAllApplications(IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.GetAllApplicationsUri(), System.Net.Http.HttpMethod.Get, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		public Response GetBundledApplications(string bundleId, IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.GetBundledApplicationsUri(bundleId), System.Net.Http.HttpMethod.Get, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		public Response GetApplicationDetails(string applicationId, IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.ApplicationUri(applicationId), System.Net.Http.HttpMethod.Get, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		/// <summary>
		/// Shares the application URI with GetApplicationDetails and DeleteApplication, and the
		/// HTTP verb alone selects the operation. Here a PUT carries the new details.
		/// </summary>
		public Response UpdateApplicationDetails(string applicationId, string applicationData, IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.ApplicationUri(applicationId), System.Net.Http.HttpMethod.Put, settings, applicationData);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}


		/// <summary>
		/// Targets the assignment-rules endpoint, not the application itself. The body is the
		/// serialized assignment JSON.
		/// </summary>
		public Response UpdateApplicationAssignment(string applicationId, string applicationData, IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.ApplicationAssignmentRulesUri(applicationId), System.Net.Http.HttpMethod.Put, settings, applicationData);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		public Response DeleteApplication(string applicationId, IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.ApplicationUri(applicationId), System.Net.Http.HttpMethod.Delete, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}


		public Response GetOrganizationGroups(IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.GetOrganizationGroupsUri(), System.Net.Http.HttpMethod.Get, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}

		/// <summary>
		/// Takes the organization group from the connection data, whereas TryUploadFile receives
		/// its group id as an argument.
		/// </summary>
		public Response GetAssignmentGroups(IPatchPublisherSettings settings)
		{
			try
			{
				var rest = new RestHelper(connectionData);
				return rest.JsonWebRequestCall(this.connectionData.GetAssignmentGroupsUri(), System.Net.Http.HttpMethod.Get, settings, null);
			}
			catch (Exception ex)
			{
				var response = new Response();
				response.SetError(ex);
				return response;
			}
		}
	}
}
