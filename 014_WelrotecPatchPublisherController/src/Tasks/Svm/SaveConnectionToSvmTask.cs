/*
 * Saves distribution system connection details to SVM through SvmClient.AddOrEditConnection. For
 * Intune systems the client ID, secret and tenant ID are encrypted with
 * Encryptor.EncryptForServer, and the assignment groups are copied into IntuneGroup objects. These
 * values live in instance fields that all calls on one instance share. If a save fails because SVM
 * reports the daemon as unregistered, the machine is registered and the save is tried once more.
 * SaveIntuneConnectionDetailsToSvm always sends an Update under the connection's current name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
	public class SaveConnectionToSvmTask
	{
		private string clientId;
		private string clientSecret;
		private string tenantId;
		private string appCategory;
		private List<IntuneGroup> intuneGroupsMasterList;
		private const string PassPhrase = "IntuneEncryptionKey";
		/// <summary>
		/// Allows one retry for the whole life of the instance; it is set to zero before retrying
		/// and never restored.
		/// </summary>
		private int maxRetry = 1;

		public async Task<Response<bool>> ExecuteTaskAsync(IDistributionSystem data, IPatchPublisherSettings settings, SvmConnectionActionType actionType, string oldConnectionName, Action<string> reportMessage)
		{
			try
			{
				reportMessage("Saving distribution system connection details to SVM started.");
				var result = await SaveConnectionDetailsToSvm(data, settings, actionType, oldConnectionName, reportMessage);
				reportMessage(result.Data ? "Saving distribution system connection details to SVM completed." : "Unable to save distribution connection details to SVM : " + result.Error.Message);
				return result;
			}
			catch (Exception exception)
			{
				reportMessage("Unable to save distribution connection details to SVM : " + exception.Message);
				return new Response<bool>(false) { Error = new Core.Error { Exception = exception, Message = exception.Message } };
			}
		}

		public async Task<Response<bool>> SaveIntuneConnectionDetailsToSvm(IDistributionSystem data, IPatchPublisherSettings settings)
		{
			try
			{
				var svmClient = new SvmClient(settings, new CancellationToken());

				// For other distribution types the credential fields are left untouched, so they
				// keep values from an earlier call on this instance, or null on a new instance.
				if (data.DistributionType == DistributionSystemType.Intune)
				{
					clientId = Encryptor.EncryptForServer((((IntuneDistributionSystem)data).ClientId), PassPhrase);
					clientSecret = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).ClientSecret, PassPhrase);
					tenantId = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).TenantId, PassPhrase);
					appCategory = ((IntuneDistributionSystem)data).AppCategory;
					var applications = ((IntuneDistributionSystem)data).AssignmentGroupsMaster?.ToList();
					// Cleared first so that a system with no assignment groups sends null rather
					// than the list from an earlier call.
					intuneGroupsMasterList = null;
					if (applications != null)
					{
						intuneGroupsMasterList = applications.Select(ag => new IntuneGroup(ag.Id, ag.Name, ag.Selected)).ToList();
					}
				}
				// The current name fills both name arguments and the last argument is fixed at 0,
				// whereas the general save path passes the WSUS external signing value.
				return await svmClient.AddOrEditConnection(new ConnectionRequestContext { Data = new ConnectionRequestData(data.ConnectionName, clientId, tenantId, clientSecret, appCategory, data.DistributionType, intuneGroupsMasterList, data.ConnectionName, 0), ActionType = SvmConnectionActionType.Update }, false);
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<bool>(false) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}

		private async Task<Response<bool>> SaveConnectionDetailsToSvm(IDistributionSystem data, IPatchPublisherSettings settings, SvmConnectionActionType actionType, string oldConnectionName, Action<string> reportMessage)
		{
			try
			{
				var svmClient = new SvmClient(settings, new CancellationToken());
				// On Update, the first name argument is oldConnectionName and data.ConnectionName
				// goes in the later name argument; for other actions both carry the current name.
				var connectionName = actionType == SvmConnectionActionType.Update ? oldConnectionName : data.ConnectionName;
				if (data.DistributionType == DistributionSystemType.Intune)
				{
					clientId = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).ClientId, PassPhrase);
					clientSecret = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).ClientSecret, PassPhrase);
					tenantId = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).TenantId, PassPhrase);
					appCategory = ((IntuneDistributionSystem)data).AppCategory;
					var applications = ((IntuneDistributionSystem)data).AssignmentGroupsMaster?.ToList();
					intuneGroupsMasterList = null;
					if (applications != null)
					{
						intuneGroupsMasterList = applications.Select(ag => new IntuneGroup(ag.Id, ag.Name, ag.Selected)).ToList();
					}
				}
				// The last argument is ExternalSigning passed through Convert.ToInt32 for WSUS
				// systems, and 0 for every other type.
				var result = await svmClient.AddOrEditConnection(new ConnectionRequestContext { Data = new ConnectionRequestData(connectionName, clientId, tenantId, clientSecret, appCategory, data.DistributionType, intuneGroupsMasterList, data.ConnectionName, data.DistributionType == DistributionSystemType.Wsus ? Convert.ToInt32(((WsusDistributionSystem)data).ExternalSigning) : 0), ActionType = actionType }, false);
				// Example: the first attempt fails with DaemonDoesNotExists, maxRetry goes from 1
				// to 0, registration succeeds and the recursive call saves again. If that second
				// save fails, maxRetry is already 0, so its result is returned as it is.
				if (!result.Data && maxRetry > 0)
				{
					maxRetry = 0;
					var isDaemonRegistered = await RegisterDaemonIfNotAlready(svmClient, result, reportMessage);
					if (isDaemonRegistered.Data)
					{
						return await SaveConnectionDetailsToSvm(data, settings, actionType, oldConnectionName, reportMessage);
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<bool>(false) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}

		/// <summary>
		/// Returns the registration Response only when the save failed with the DaemonDoesNotExists
		/// code and registration succeeded. Otherwise it returns the original result, or a false
		/// Response if an exception was thrown.
		/// </summary>
		private async Task<Response<bool>> RegisterDaemonIfNotAlready(SvmClient svmClient, Response<bool> result, Action<string> reportMessage)
		{
			try
			{
				// The stored error code is unboxed to SvmConnectionErrorCode. A value that cannot
				// be unboxed to it throws InvalidCastException, which the catch below turns into a
				// false Response.
				if (result.Error?.Data != null && result.Error.Data.TryGetValue("ErrorCode", out var errorCode) && errorCode != null && (SvmConnectionErrorCode)errorCode == SvmConnectionErrorCode.DaemonDoesNotExists)
				{
					reportMessage("Patch Publisher is not registered with SVM.");
					reportMessage("Registering Patch Publisher tool. This might take a while...");
					var registerResult = await svmClient.RegisterMachineGuid();
					if (registerResult.Data)
					{
						reportMessage("Registered Patch Publisher tool with SVM.");
						reportMessage("Initiating save connection again.");
						return registerResult;
					}
					reportMessage("Failed to register Patch Publisher tool with SVM. Please check logs for more information.");
				}
				return result;
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<bool>(false) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}
	}
}
