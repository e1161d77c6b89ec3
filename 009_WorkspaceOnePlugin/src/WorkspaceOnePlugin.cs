/*
 * Connects the patch publisher to Workspace ONE: it tests connections, lists organization and
 * smart groups, publishes packages as applications and assigns applications to smart groups. Every
 * entry point first turns the host's connection data into a WorkspaceOneDistributionSystem, then
 * calls a WorkSpaceOnePublishHelper or WorkSpaceOnePublisher inside Task.Run and parses the JSON
 * in the response. Publish first looks for an existing application by bundle id and version, and
 * then updates it, deletes and re-creates it, or creates it fresh. Creating runs upload, create,
 * then an optional smart group assignment, and each step feeds the next through the shared appData
 * object. Approve reuses that same assignment call for an application that is already published.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Ws1;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using WorkspaceOneConverter.Models.WorkSpaceOne;
using WorkspaceOnePlugin.Extensions;
using WorkspaceOnePlugin.Helpers;
using WorkspaceOnePlugin.Models;
using WorkspaceOnePlugin.PackageUploaders;
using IActionDataManaged = Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IActionData;
using IDistributionSystemDataManaged = Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IDistributionSystemData;

namespace WorkspaceOnePlugin
{
	/// <summary>
	/// Group lookups report failure by returning null rather than throwing, while the Publish
	/// helpers throw and leave the exception to the caller.
	/// </summary>
	public class WorkspaceOnePlugin : BasePlugin, IDistributionPlugin, ISupportAssignmentGroups, ISupportOrganizationGroups
	{
		private const string Name = "WorkspaceOnePlugin";
		/// <summary>
		/// This value is passed to the base class as the plugin's identifier.
		/// </summary>
		public const string IntunePluginGuid = "F9A0BED5-1B8F-4D1E-BF6C-C724D083BFC7";
		public const string ModuleName = "WorkspaceOne Distribution Plugin";
		/// <summary>
		/// FindApplicationAsync checks this value together with ActiveStatus to decide whether a
		/// matching application is already live.
		/// </summary>
		internal const string AssignedStatus = "Assigned";
		internal const string ActiveStatus = "Active";

		public WorkspaceOnePlugin() : base(Name, IntunePluginGuid)
		{
		}

		/// <summary>
		/// Test the data in the distribution system
		/// </summary>
		/// <param name="data">data from the distribution system</param>
		/// <returns>A Response containing the results of the test</returns>
		public async Task<Response<bool>> TestConnection(IDistributionSystemDataManaged data, IPatchPublisherSettings settings, Action<string> reportMessage)
		{
			var connectionData = data.ToWorkSpaceOneConnectionData();
			reportMessage.Invoke("Creating Workspace One authentication context.");
			try
			{
				var workspaceOnePublishHelper = new WorkSpaceOnePublishHelper(connectionData);
				reportMessage.Invoke("Invoking Workspace API call.");
				// The returned Error object is filled in even when the call succeeds, so callers
				// must judge success by Data and not by whether Error is present.
				var response = await Task.Run(() => workspaceOnePublishHelper.GetSystemInfo(settings));
				return new Response<bool>()
				{
					Data = response.IsSuccess,
					Error = new Welrotec.PatchPublisher.Core.Error()
					{
						Message = response?.Error?.Message,
						Data = new Dictionary<string, object>()
						{
							{ "Data", response?.Error?.Exception }
						}
					}
				};
			}
			catch (Exception ex)
			{
				// Exceptions thrown while building the helper or making the call come back as Data
				// false with the exception attached.
				return new Response<bool>()
				{
					Data = false,
					Error = new Welrotec.PatchPublisher.Core.Error()
					{
						Exception = ex,
						Message = ex.Message
					}
				};
			}
		}

		public async Task<IEnumerable<ITargetGroup>> GetOrganizationGroups(IDistributionSystemData data, IPatchPublisherSettings settings, Action<string> reportMessage)
		{
			// The conversion runs outside the try, so a failure there reaches the caller as an
			// exception instead of a null result.
			var connectionData = data.ToWorkSpaceOneConnectionData();
			try
			{
				return await GetLocationGroups(connectionData, settings, reportMessage);
			}
			catch (Exception ex)
			{
				// GetLocationGroups already returns null on its own failures, so in practice null
				// means the lookup failed for any reason.
				return null;
			}
		}

		public async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IDistributionSystemData data, IPatchPublisherSettings settings, Action<string> reportMessage, string groupName = null, bool newRequest = true)
		{
			var connectionData = data.ToWorkSpaceOneConnectionData();
			try
			{
				// The call resolves to the typed overload below because connectionData is a
				// WorkspaceOneDistributionSystem.
				return await GetAssignmentGroups(connectionData, settings, reportMessage, groupName);
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		public async Task<IEnumerable<WorkspaceOneGroup>> GetLocationGroups(WorkspaceOneDistributionSystem actionData, IPatchPublisherSettings settings, Action<string> reportMessage)
		{
			try
			{
				reportMessage.Invoke("Creating Workspace One authentication context.");
				var workspaceOnePublishHelper = new WorkSpaceOnePublishHelper(actionData);

				reportMessage.Invoke("Invoking Workspace API call.");
				var response = await Task.Run(() => workspaceOnePublishHelper.GetOrganizationGroups(settings)
				);

				// The exception thrown here is caught a few lines below, so a failed response ends
				// as a null result and only the progress message shows the reason.
				if (!response.IsSuccess)
				{
					reportMessage.Invoke("Workspace One connection failed.");
					throw new Exception(response.Error.Exception.Message);
				}

				// The response JSON is expected to hold a LocationGroups collection, and each
				// entry needs a non-null Id, because Id.Value is read directly.
				var locationGroups = JsonConvert.DeserializeObject<LocationGroupsRoot>(response.JsonData);

				var workspaceLocationGroups = new List<WorkspaceOneGroup>();
				foreach (var group in locationGroups.LocationGroups)
				{
					// The numeric group id becomes the group's string key, and the third argument
					// is always false for these groups.
					workspaceLocationGroups.Add(new WorkspaceOneGroup(group.Id.Value.ToString(), group.Name, false));
				}

				return workspaceLocationGroups;
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		public async Task<IEnumerable<WorkspaceOneGroup>> GetAssignmentGroups(WorkspaceOneDistributionSystem actionData, IPatchPublisherSettings settings, Action<string> reportMessage, string groupName = null)
		{
			try
			{
				reportMessage.Invoke("Creating Workspace One authentication context.");
				var workspaceOnePublishHelper = new WorkSpaceOnePublishHelper(actionData);

				reportMessage.Invoke("Invoking Workspace API call.");
				var response = await Task.Run(() => workspaceOnePublishHelper.GetAssignmentGroups(settings)
				);

				if (!response.IsSuccess)
				{
					reportMessage.Invoke("Workspace One connection failed.");
					throw new Exception(response.Error.Exception.Message);
				}

				// Smart groups come back as a bare JSON array and are keyed by their uuid, not by
				// a numeric id.
				var smartGroups = JsonConvert.DeserializeObject<IEnumerable<SmartGroup>>(response.JsonData);

				var wsOneSmartGroups = new List<WorkspaceOneGroup>();
				foreach (var smartGroup in smartGroups)
				{
					wsOneSmartGroups.Add(new WorkspaceOneGroup(smartGroup.SmartGroupUuid, smartGroup.SmartGroupName, false));
				}

				return wsOneSmartGroups;
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		public async Task<Response<IPluginResult>> Publish(IDistributionSystemDataManaged connection, IActionDataManaged actionData, IPatchPublisherSettings settings)
		{
			var publisher = new WorkSpaceOnePublisher(null);
			var connectionData = connection.ToWorkSpaceOneConnectionData();
			var data = actionData as Ws1ActionData;
			var appData = data.GetAppData();

			// Search for any already existing application and if the Vendor Patch Module Id contains a value proceed with the update.
			// Otherwise, the process needs to be considered a Republish, so any previous application needs to be deleted, and then proceed
			// with the installation of the new application.
			if (string.IsNullOrEmpty(appData.BundleId))
				throw new ArgumentNullException("BundleId", "Invalid Package Data: BundleId cannot be empty");
			
			// Both the search and the upload use appData.LocationGroupId, so it must hold the
			// connection's organization group before FindApplicationAsync runs.
			appData.LocationGroupId = connectionData.OrganizationGroupId;
			var foundAppIdResult = await Task.Run(async () =>
				await FindApplicationAsync(publisher, connectionData, appData.BundleId, appData.AppVersion, settings));
			// There are three paths: a found app with a vendor patch module id is updated in
			// place; a found app without one is deleted and then published again; if no app is
			// found, the package is simply published.
			if (!string.IsNullOrEmpty(foundAppIdResult))
			{
				if (!string.IsNullOrEmpty(data.GetVendorPatchModuleId()))
				{
					return await UpdateApplicationAsync(publisher, connectionData, foundAppIdResult, appData, settings);
				}
				else
				{
					// The delete must finish before PublishPackageAsync runs, because it throws on
					// failure and so stops the re-publish.
					await Task.Run(async () => await DeleteApplicationAsync(publisher, connectionData, foundAppIdResult, settings));
				}
			}
			
			// data?.File tolerates a null action data here, but data.GetAppData() above has
			// already dereferenced it.
			return await Task.Run(async () =>
				await PublishPackageAsync(publisher, connectionData, data?.File, appData, settings));
		}

		/// <summary>
		/// Assigns an application that is already published (packageId: its Uuid, as Publish
		/// returns it in Ws1Result.Uuid) to smart groups, the same assignment rule Publish sends.
		/// The included groups handed in (GroupId: smart group uuid) replace the connection's
		/// smart groups; with none handed in, the connection's groups are used. Excluded groups
		/// are not part of the rule. Failures come back in Error with Data null.
		/// </summary>
		public async Task<Response<IPluginResult>> Approve(IDistributionSystemDataManaged data, Guid packageId, List<Welrotec.PatchPublisher.Core.Model.Intune.IntuneAssignmentsModel> actionData, IPatchPublisherSettings settings)
		{
			try
			{
				var connectionData = data.ToWorkSpaceOneConnectionData();
				// Only entries with GroupIncludeExclude equal to 1 and a non-empty GroupId count
				// as included groups. For example, ids "a" and "b" named "Pilot" and null give
				// SmartGroupIds "a,b" and SmartGroups "Pilot,b".
				var groups = (actionData ?? new List<Welrotec.PatchPublisher.Core.Model.Intune.IntuneAssignmentsModel>())
					.Where(g => g.GroupIncludeExclude == 1 && !string.IsNullOrEmpty(g.GroupId)).ToList();
				if (groups.Count > 0)
				{
					connectionData.SmartGroupIds = string.Join(",", groups.Select(g => g.GroupId));
					connectionData.SmartGroups = string.Join(",", groups.Select(g => string.IsNullOrEmpty(g.GroupName) ? g.GroupId : g.GroupName));
				}
				// This check runs after any override, so it fails only when no groups were handed
				// in and the connection has none of its own.
				if (Utilities.IsNullOrEmpty(connectionData.SmartGroups) || Utilities.IsNullOrEmpty(connectionData.SmartGroupIds))
					throw new WorkspaceOneSystemException("No smart groups to assign the application to in Workspace ONE.");

				Logging.Logger.Info("Adding assignment groups to application in Workspace ONE. (Uuid: '" + packageId + "', Groups: '" + connectionData.SmartGroups + "')");
				var publisher = new WorkSpaceOnePublisher(null);
				// Commas become hyphens before the suffix is added, so "Pilot,b" produces
				// "Pilot-b_" followed by the distribution name.
				var smartGroupName = connectionData.SmartGroups.Replace(",", "-") + "_" + Constants.AssignmentConstants.DistributionName;
				var response = await Task.Run(() => publisher.UpdateApplicationAssignment(connectionData, packageId.ToString(), smartGroupName, settings));
				// As in Publish, only 202 Accepted counts as success.
				if (response.StatusCode != HttpStatusCode.Accepted)
					throw new WorkspaceOneSystemException("Failed to assign smart groups to application in Workspace ONE. " + response.Error?.Message);
				Logging.Logger.Info("Successfully assigned smart groups to application in Workspace ONE.");

				return new Response<IPluginResult>(new Ws1Result
				{
					Server = connectionData.ServerUrl.Host,
					LocationGroupId = connectionData.OrganizationGroupId,
					Uuid = packageId.ToString()
				});
			}
			catch (Exception ex)
			{
				// Any failure, including a non-202 status from the assignment, comes back here
				// with Data null, and the exception is not rethrown.
				return new Response<IPluginResult>(null)
				{
					Error = new Welrotec.PatchPublisher.Core.Error { Exception = ex, Message = ex.Message }
				};
			}
		}

		public async Task<string> FindApplicationAsync(WorkSpaceOnePublisher publisher, WorkspaceOneDistributionSystem connectionData, string bundleId, string appVersion, IPatchPublisherSettings settings)
		{
			Logging.Logger.Info("Searching for application in Workspace ONE. (Bundle Id: '" + bundleId + "', Version: '" + appVersion + "')");
			// Applications are searched by bundle id only; versions are matched locally against
			// the returned list.
			var response = await Task.Run(() => publisher.GetBundledApplications(connectionData, bundleId, settings));
			if (!response.IsSuccess)
				throw new Exception("Error obtaining bundled applications from Workspace ONE. " + response.Error.Message);

			try
			{
				// A 204 No Content response means the server found no application, so the method
				// returns null without parsing.
				if(response.StatusCode != HttpStatusCode.NoContent)
				{
					dynamic responseData = JsonConvert.DeserializeObject(response.JsonData);
					foreach (var item in responseData.Application)
					{
						string itemVersion = item.AppVersion.ToString();
						if (appVersion == itemVersion || appVersion.StartsWith(itemVersion + "."))
						{
							Logging.Logger.Info(string.Format("Application is detected in Workspace ONE. (Id: {0})", item.Id.Value.ToString()));
							var assigned = item.AssignmentStatus == AssignedStatus && item.Status == ActiveStatus;
							if (assigned)
							{
								// This exception is caught by the handler below and rethrown with
								// the parsing-error prefix, which makes Publish fail before it
								// updates, deletes or uploads anything.
								throw new Exception("Application assigned is already detected in Worspace ONE. Hence skipping the publish.");
							}
							// The first matching item wins, and its id goes back as the string
							// Publish checks with IsNullOrEmpty.
							return item.Id.Value;
						}
					}
				}
				return null;
			}

			catch (Exception ex)
			{
				// Wrapping keeps only the message, so the original exception type and stack trace
				// are lost to the caller.
				throw new Exception("Error parsing data of applications obtained from Workspace ONE. " + ex.Message);
			}
		}

		public async Task<Response<IPluginResult>> UpdateApplicationAsync(WorkSpaceOnePublisher publisher, WorkspaceOneDistributionSystem connectionData, string appId, WorkSpaceOneAppData appData, IPatchPublisherSettings settings)
		{
			Logging.Logger.Info("Updating application in Workspace ONE. (Id: '" + appId + "', Name: '" + appData.ApplicationName + "', Version: '" + appData.AppVersion + "')");
			// The existing application id is placed in BlobId before serialization, so the update
			// body carries it alongside the new details.
			appData.BlobId = appId;
			var response = await Task.Run(() => publisher.UpdateApplicationDetails(connectionData, appId, JsonConvert.SerializeObject(appData), settings));
			if (!response.IsSuccess)
				throw new Exception("Error updating application in Workspace ONE. " + response.Error.Message);
			Logging.Logger.Info("Completed updating application in Workspace ONE.");
			// Newtonsoft returns null for an empty body, and in that case the result's Uuid falls
			// back to an empty string.
			dynamic success = JsonConvert.DeserializeObject(response.JsonData);

			var data = new Ws1Result
			{
				PackageId = appData.ApplicationUniqueId,
				Server = connectionData.ServerUrl.Host,
				LocationGroupId = appData.LocationGroupId,
				Uuid = success != null ? success.Uuid : string.Empty
			};

			return new Response<IPluginResult>()
			{
				Data = data
			};
		}

		public async Task DeleteApplicationAsync(WorkSpaceOnePublisher publisher, WorkspaceOneDistributionSystem connectionData, string appId, IPatchPublisherSettings settings)
		{
			Logging.Logger.Info("Deleting application from Workspace ONE. (Id: '" + appId + "')");
			var response = await Task.Run(() => publisher.DeleteApplication(connectionData, appId, settings));
			if (!response.IsSuccess)
				throw new Exception("Error deleting application in Workspace ONE. " + response.Error.Message);
			Logging.Logger.Info("Completed deleting application from Workspace ONE.");
		}

		public async Task<Response<IPluginResult>> PublishPackageAsync(WorkSpaceOnePublisher publisher, WorkspaceOneDistributionSystem connectionData, IFileCacheEntry file, WorkSpaceOneAppData appData, IPatchPublisherSettings settings)
		{
			// Throws if file is null, which happens when the action data carries no cached file.
			Logging.Logger.Info("Uploading package to Workspace ONE. (File: '" + file.LocalPath + ")'");
			var packageInfo = new PackageInformation
			{
				PackagePath = file.LocalPath
			};

			// Which uploader is used is decided by the publisher from the connection and package
			// path, and the same uploader object then creates the application.
			IWorkSpaceOnePackagePublisher uploader = publisher.GetPackageUploader(connectionData, packageInfo);
			// The token passed here is never cancelled, so the upload cannot be stopped from this
			// side.
			var response = await Task.Run(async () => await uploader.UploadPackage(appData.LocationGroupId, packageInfo, new CancellationToken(), settings));
			if (!response.IsSuccess)
				throw new Exception("Error uploading package file to Workspace ONE. " + response.Error.Message);

			dynamic uploadResponse = JsonConvert.DeserializeObject(response.JsonData);

			// The upload response's Value becomes the blob id, which the create request needs, so
			// serializing appData before this line would send an empty BlobId.
			appData.BlobId = uploadResponse.Value.ToString();
			if (string.IsNullOrEmpty(appData.BlobId))
				throw new Exception("Error uploading package file to Workspace ONE. BlobId is empty.");

			Logging.Logger.Info("Creating application in Workspace ONE. (Name: '" + appData.ApplicationName + "', Version: '" + appData.AppVersion + "', Bundle Id: '" + appData.BundleId + "')");
			// The serialized appData now holds the location group, the bundle id and the fresh
			// blob id that the create call depends on.
			var appResponse = await Task.Run(() => uploader.BeginInstall(JsonConvert.SerializeObject(appData), settings));
			if (!appResponse.IsSuccess)
				throw new Exception("Error creating application in Workspace ONE. " + appResponse.Error.Message);

			dynamic completionSuccess = JsonConvert.DeserializeObject(appResponse.JsonData);
			Logging.Logger.Info(string.Format("Completed publishing package to Workspace ONE. (Application Id: '{0}')", completionSuccess.Id.Value.ToString()));

			if (!Utilities.IsNullOrEmpty(connectionData.SmartGroups) && !Utilities.IsNullOrEmpty(connectionData.SmartGroupIds))
			{

				Welrotec.PatchPublisher.Logging.Logging.Logger.Info("Adding assignment groups to package in Workspace ONE.");
				// The value passed on is the newly created application's Uuid, the same identifier
				// that Approve receives as packageId.
				string smartGroupUuid = completionSuccess.Uuid;
				var smartGroupName = connectionData.SmartGroups.Replace(",", "-") + "_" + Constants.AssignmentConstants.DistributionName;
				var assignmentResponse = publisher.UpdateApplicationAssignment(connectionData, smartGroupUuid, smartGroupName, settings);
				// As in Approve, only 202 Accepted counts as success, but here a failure is only
				// logged and the publish still reports success.
				if (assignmentResponse.StatusCode == HttpStatusCode.Accepted)
				{
					Logging.Logger.Info("Successfully assigned smart groups to package in Workspace ONE.");
				}
				else
				{
					Logging.Logger.Error("Failed to assign smart groups to package in Workspace ONE." + assignmentResponse.Error.Message);
				}
			}

			// Unlike UpdateApplicationAsync, Uuid has no empty fallback here, so a create response
			// without Uuid leaves it null.
			var data = new Ws1Result
			{
				PackageId = appData.ApplicationUniqueId,
				Server = connectionData.ServerUrl.Host,
				LocationGroupId = appData.LocationGroupId,
				Uuid = completionSuccess.Uuid
			};

			return new Response<IPluginResult>(data);
		}
	}
}
