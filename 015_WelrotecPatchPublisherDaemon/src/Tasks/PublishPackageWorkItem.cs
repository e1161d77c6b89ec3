/*
 * Runs one daemon publish task from start to finish. The constructor reads the task payload into a
 * single SvmPackagePublishData instance. ExecuteAsync fills in a missing filename, and
 * PublishPackage resolves the target connection and hands off to one publisher per distribution
 * system type, with WSUS handling anything unlisted. Each publisher calls ValidatePackage, then
 * obtains a cache entry through GetPackageFile or CachePackageAsync (local path or download, an
 * optional SPS build, optional signing). It may then swap that entry for an extracted inner
 * installer via PrepareArchiveForPublish or ExtractPackage. These helpers rewrite PackageFilename,
 * PackageExtractedFilePath and RootExtractedFolder on the shared data, and the publishers
 * serialize the data only after extraction, so the JSON sent on carries those changes.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Constants;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.BigFix;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.DistributionSystems.ConfgiMgr;
using Welrotec.PatchPublisher.Daemon.DistributionSystems.Tanium;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Intune;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Infra.Cache;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.SPS;
using Welrotec.PatchPublisher.Daemon.Utility;
using Welrotec.PatchPublisher.Daemon.WorkspaceOne;
using Welrotec.PatchPublisher.Daemon.Wsus;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Intune;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
	/// <summary>
	/// Work item for a publish package daemon task.
	/// </summary>
	internal class PublishPackageWorkItem : DaemonWorkItem
	{
		/// <summary>
		/// Filled once in the constructor and then read and changed by every publish step, so each
		/// later step sees the filenames and extraction paths that earlier steps wrote.
		/// </summary>
		private readonly SvmPackagePublishData data;

		public PublishPackageWorkItem(TaskResponse response)
			: base(response)
		{
			// Passing the field as an out argument is how the readonly field gets assigned from
			// the base response.
			GetData(out data);
		}

		public override Task<TaskResult> ExecuteAsync(IServiceProvider services)
		{
			// Uninstall packages carry no package file, so only the other package types get a
			// default filename.
			if (data.SpsPackageType != SpsPackageType.Uninstall && string.IsNullOrWhiteSpace(data.PackageFilename))
			{
				// The local path's file name wins when a local path is set. Otherwise the last URI
				// segment is used, so a URI ending in /files/setup.msi yields setup.msi. This
				// assumes PackageUri is set whenever there is no local path.
				data.PackageFilename = string.IsNullOrWhiteSpace(data.PackageLocalPath)
					? data.PackageUri.Segments.Last()
					: Path.GetFileName(data.PackageLocalPath);
			}

			// The dispatcher's task is returned without awaiting it, so the connection check in
			// PublishPackage throws directly to the caller rather than through the task.
			return PublishPackage(services);
		}

		public Task<TaskResult> PublishPackage(IServiceProvider services)
		{
			var settings = services.GetService<IPatchPublisherSettings>();
			// Finds the configured distribution system this task targets. When none matches,
			// publishing stops with a logged error before any file is touched.
			var targetConnection = data.GetTargetSystemByConnectionName(settings);
			
			if (targetConnection == null)
			{
				var msg = "Patch Publisher doesn't have the desired connection. Skipping publish.";
				DaemonLogger.Log.Error(msg);
				throw new WorkExecutionException(msg);
			}

			// Any type not listed here reaches the default branch, which treats the connection as
			// a WSUS one. The Ws1 and Tanium publishers read settings themselves, while the others
			// receive them as an argument.
			switch (targetConnection.DistributionType)
			{
				case DistributionSystemType.Intune:
					return PublishToIntuneAsync(services, settings);
				case DistributionSystemType.Ws1:
					return PublishToWorkspaceOneAsync(services);
				case DistributionSystemType.BigFix:
					return PublishToBigFixAsync(services, settings);
				case DistributionSystemType.SCCMConnection:
					return PublishToConfigMgrAsync(services, settings);
				case DistributionSystemType.Tanium:
					return PublishToTaniumAsync(services);
				default:
					return PublishToWsusAsync(services, Response, data, (WsusDistributionSystem) targetConnection);
			}
		}

		/// <summary>
		/// Publishes the package to the configured WSUS server.
		/// </summary>
		public static async Task<TaskResult> PublishToWsusAsync(IServiceProvider services, TaskResponse task, SvmPackagePublishData data, WsusDistributionSystem distributionSystem = null)
		{
			// Validation runs before anything is deleted from the server, so a malformed task
			// cannot remove existing updates.
			ValidatePackage(data);
			// An empty vendor patch module id marks an SPS package rather than a VPM package. This
			// flag picks the match key below and decides whether GetPackageFile builds an SPS
			// executable.
			var isSpsPackage = string.IsNullOrEmpty(data.VendorPatchModuleId);

			var fileCache = services.GetService<IFileCache>();

			// The distribution system is injected when publishing multiple packages at once.
			// If the distribution system is not null we should use it instead of fetching it here.
			distributionSystem = distributionSystem ??
				services.GetService<IPatchPublisherSettings>().GetOfType<WsusDistributionSystem>(DistributionSystemType.Wsus);
			
			// Guards the settings lookup, which is the only source of a connection when none was
			// passed in.
			distributionSystem.ThrowIfNull("There is no Wsus connection configured.");

			// Match on package type: VPM packages are matched by vpm_id, SPS packages by package SHA1 hash.
			var matchProduct = isSpsPackage ? "\ncsi_package_sha1_hash:" + data.PackageSha1Hash : "\ncsi_vpm_id:" + data.VendorPatchModuleId;
			var wsus = services.GetService<IWsusApi>();

			// Remove any and all existing packages with the same properties.
			var wsusExistingPackages = wsus.GetUpdates(UpdateSources.Other)
				.Where(u => u.Description.Contains($"{matchProduct}\n") || u.Description.Contains($"{matchProduct}<"))
				.ToList();
			
			// The filter matched the key in the update's description, followed by a newline or
			// '<'. Because the key also starts with a newline, csi_vpm_id:12 does not match a
			// description holding csi_vpm_id:123.
			foreach (var existingPackage in wsusExistingPackages)
			{
				try
				{
					// The connection's PackageFileCleanup setting is passed along with the update
					// id. Afterwards, cache entries whose category is that old update id are
					// dropped.
					wsus.DeletePackage(existingPackage.Id, distributionSystem.PackageFileCleanup);
					DaemonLogger.Log.DeletedOldPackage(existingPackage.Title, existingPackage.Id.ToString());
					fileCache.RemoveEntriesByCategory(existingPackage.Id);
				}
				catch (WsusObjectNotFoundException)
				{
					// Ignore - the package may have already been deleted.
				}
			}

			// Permit external signing of extracted packages 
			if (distributionSystem.ExternalSigning && string.IsNullOrWhiteSpace(data.PackageLocalPath) )
			{
				var fileSigner = services.GetService<IFileSigner>();
				// With external signing and no local path, the signer supplies the newly signed
				// file for this package guid. Its path becomes PackageLocalPath, which sends
				// CachePackageAsync down its local-path branch.
				var signedFile = fileSigner.GetNewSignedFile(data.PackageGuid);
				if (signedFile == null)
				{
					throw new WorkExecutionException("No signed package file found.");
				}
				data.PackageLocalPath = signedFile.Path;
			}
			
			// Add support for a local package.
			var file = await GetPackageFile(services, task, data, fileCache, distributionSystem.ExternalSigning, isSpsPackage);

			// The SDP file is built from the cached package and the task data before the publish
			// call, which needs both files.
			var sdpFile = CreateSdpFile(services, task, data, file);
			var package = await wsus.PublishPackageAsync(file, sdpFile, data);

			// Only proceed with sign tool removal if we have a valid package path
			if (!String.IsNullOrWhiteSpace(data.PackageLocalPath))
			{
				// Runs for any local path, whether or not external signing set it, and only after
				// the publish call returned. An exception from the publish skips this cleanup.
				var fileSigner = services.GetService<IFileSigner>();
				fileSigner.RemoveTemporaryFiles(data.PackageLocalPath);
			}

			// The task completes with the new WSUS update id and the server name it was published
			// to.
			return TaskResult.FromData(new PublishPackageTaskUpdate
				{
					PackageId = package.Id.ToString(),
					WsusServer = wsus.ServerName
				},
				DaemonTaskStatus.Complete);
		}

		/// <summary>
		/// Logs an SpsException against the task and rethrows it as WorkExecutionException, the
		/// type the publish paths throw elsewhere. Other exception types pass through unchanged.
		/// </summary>
		private static IFileCacheEntry CreateSdpFile(IServiceProvider services, TaskResponse task, SvmPackagePublishData data, IFileCacheEntry file)
		{
			var wsus = services.GetService<IWsusApi>();
			try
			{
				return wsus.CreateSdpFile(file, task, data);
			}
			catch (SpsException ex)
			{
				DaemonLogger.Log.TaskFailed(task.TaskId, ex);
				throw new WorkExecutionException(ex.Message, ex);
			}
		}

		public async Task<TaskResult> PublishToIntuneAsync(IServiceProvider services, IPatchPublisherSettings config)
		{
			var fi = services.GetService<IIntuneFrameworkInterface>();
			ValidatePackage(data);
			var targetConn = data.GetTargetSystemByConnectionName(config);
			// The connection is looked up again from settings and must be the Intune type before
			// anything is downloaded.
			if (!(targetConn is IntuneDistributionSystem))
			{
				throw new WorkExecutionException("Intune Connection details are not configured.");
			}

			var fileCache = services.GetService<IFileCache>();

            var isSpsPackage = string.IsNullOrEmpty(data.VendorPatchModuleId);

			DaemonLogger.Log.Trace($"Started publishing application : {data.PackageName} to Intune server.");

            DaemonLogger.Log.Info($"[PublishToIntuneAsync] Package details - PackageGuid: {data.PackageGuid}, VendorPatchModuleId: '{data.VendorPatchModuleId}', IsVpmPackage: {!string.IsNullOrEmpty(data.VendorPatchModuleId)}");

			IFileCacheEntry file;
			// SPS packages go through GetPackageFile, which can build the SPS executable. VPM
			// packages are cached directly and then offered for signing, and a null cache result
			// skips signing.
			if (string.IsNullOrEmpty(data.VendorPatchModuleId))
            {
				file = await GetPackageFile(services, Response, data, fileCache, config.ExternalSigning, isSpsPackage);
            }
            else
            {
                DaemonLogger.Log.Info($"[PublishToIntuneAsync] VPM package detected, downloading for {data.PackageGuid}");
                file = await CachePackageAsync(services, Response, data);
                DaemonLogger.Log.Info($"[PublishToIntuneAsync] CachePackageAsync completed, file is null: {file == null}");
                if (file != null)
                {
                    DaemonLogger.Log.Info($"[PublishToIntuneAsync] Checking digital signing for VPM package {data.PackageGuid}");
                    file = await SignPackageIfConfigured(services, file, data.PackageGuid, Response.TaskId);
                }
                else
                {
                    DaemonLogger.Log.Info($"[PublishToIntuneAsync] File is null after CachePackageAsync for {data.PackageGuid}");
                }
            }

            // Only pre-extract archives for apps WITHOUT pre-existing extraction data.
            if (CompressedPackageHelper.IsArchiveExtension(data.PackageFilename)
                && string.IsNullOrEmpty(data.PackageExtractedFilePath))
            {
                // Only archives without a server-provided path get here. On success the data
                // already names the inner installer before it is serialized. A null result leaves
                // PackageExtractedFilePath empty, so the next block is skipped and the archive is
                // published as is.
                var extractedFile = PrepareArchiveForPublish(fileCache, file);
                if (extractedFile != null)
                {
                    return await fi.PublishPackageAsync(extractedFile, JsonConvert.SerializeObject(data), data.ConnectionName);
                }
            }

            // If the VPM path points inside an archive, extract the archive before publishing.
            // Skip extraction for SFX executables (*.sfx.exe) and for multi-part downloads.
            if (!string.IsNullOrEmpty(data.PackageExtractedFilePath)
                && data.AdditionalPackages.Count == 0
                && !data.PackageFilename.EndsWith(".sfx.exe", StringComparison.OrdinalIgnoreCase))
            {
                IFileCacheEntry extractedFile = null;
                try
                {
                    // Any exception from extracting with the server path is logged and treated
                    // like a null result, so the fallback below still runs.
                    extractedFile = ExtractPackage(fileCache, file, data.PackageExtractedFilePath);
                }
                catch (Exception ex)
                {
                    DaemonLogger.Log.LogException(ex);
                }
                if (extractedFile != null)
                {
                    return await fi.PublishPackageAsync(extractedFile, JsonConvert.SerializeObject(data), data.ConnectionName);
                }

                // Extraction failed with the server-provided path. If the package is itself an
                // archive, fall back to auto-discovery which scans the extracted contents for an installer.
                if (CompressedPackageHelper.IsArchiveExtension(data.PackageFilename))
                {
                    var originalExtractedPath = data.PackageExtractedFilePath;
                    DaemonLogger.Log.Info($"[PublishToIntuneAsync] Pre-set extraction path '{originalExtractedPath}' failed for archive '{data.PackageFilename}', falling back to auto-discovery");
                    // The path must be cleared first, because PrepareArchiveForPublish returns
                    // null whenever an extracted path is already set.
                    data.PackageExtractedFilePath = null;
                    var autoExtracted = PrepareArchiveForPublish(fileCache, file);
                    if (autoExtracted != null)
                    {
                        return await fi.PublishPackageAsync(autoExtracted, JsonConvert.SerializeObject(data), data.ConnectionName);
                    }

                    // Both extraction paths failed for an archive - fail rather than publishing a raw archive.
                    DaemonLogger.Log.Error($"[PublishToIntuneAsync] Archive '{data.PackageFilename}' contains no deployable installer. Original VPM path was '{originalExtractedPath}'. Cannot publish data-only archives to Intune.");
                    // Reached only for archives where both the server path and auto-discovery
                    // failed.
                    throw new WorkExecutionException($"Cannot publish archive '{data.PackageFilename}' to Intune: no installer (MSI/EXE) found inside the archive. This may be a data-only archive from a multi-part download.");
                }
            }

            // Publishes the file unchanged. This covers non-archives, multi-part downloads,
            // .sfx.exe files, a non-archive whose server-path extraction failed, and an archive
            // whose first auto-extraction failed.
            return await fi.PublishPackageAsync(file, JsonConvert.SerializeObject(data), data.ConnectionName);
        }

        public async Task<TaskResult> PublishToBigFixAsync(IServiceProvider services, IPatchPublisherSettings config)
        {
            var fi = services.GetService<IBigFixFrameworkInterface>();
            ValidatePackage(data);
            var targetConn = data.GetTargetSystemByConnectionName(config);
            // Same connection-type check as the Intune path, but against BigFixDistributionSystem.
            if (!(targetConn is BigFixDistributionSystem))
            {
                throw new WorkExecutionException("BigFix Connection details are not configured.");
            }

            var fileCache = services.GetService<IFileCache>();

            var isSpsPackage = string.IsNullOrEmpty(data.VendorPatchModuleId);

            DaemonLogger.Log.Trace($"Started publishing application : {data.PackageName} to BigFix server.");

            if (!isSpsPackage)
            {
                // VPM filenames are cleaned before the download, so the cached file already
                // carries the cleaned name. SPS packages keep their filename, because their built
                // executable is named separately below.
                data.PackageFilename = BigFixHelper.GetCleanName(data.PackageFilename);
            }
            // Replaces the sps.exe default, so a package named N produces SPS_ plus the cleaned N
            // plus .exe.
            var sdpFilename = "SPS_" + BigFixHelper.GetCleanName(data.PackageName) + ".exe";
            var file = await GetPackageFile(services, Response, data, fileCache, config.ExternalSigning,
				isSpsPackage, sdpFilename);

            // If the package is an archive (e.g., 7z), extract it and adjust metadata
            // (PackageExtractedFilePath, PackageFilename) so the command line points at the inner installer.
            if (CompressedPackageHelper.IsArchiveExtension(data.PackageFilename)
                && string.IsNullOrEmpty(data.PackageExtractedFilePath))
            {
                // Unlike the Intune path, a failed auto-extraction does not stop the task. The
                // archive entry is kept and published.
                var preparedFile = PrepareArchiveForPublish(fileCache, file);
                if (preparedFile != null)
                {
                    file = preparedFile;
                }
            }

            return await fi.PublishPackageAsync(file, JsonConvert.SerializeObject(data), data.ConnectionName);
        }

        private async Task<TaskResult> PublishToWorkspaceOneAsync(IServiceProvider services)
        {
            ValidatePackage(data);
            var fi = services.GetService<IWs1FrameworkInterface>();
            var config = services.GetService<IPatchPublisherSettings>();
            var fileCache = services.GetService<IFileCache>();
            // The SPS flag is passed inline: an empty vendor patch module id means an SPS package.
            var file = await GetPackageFile(services, Response, data, fileCache, 
                config.ExternalSigning, string.IsNullOrEmpty(data.VendorPatchModuleId));

            // Same archive handling as Intune: promote the extraction path so the
            // install/uninstall commands are built against the inner installer
            // rather than the raw archive.
            if (CompressedPackageHelper.IsArchiveExtension(data.PackageFilename)
                && string.IsNullOrEmpty(data.PackageExtractedFilePath))
            {
                // On success the data already names the inner installer. On failure the archive
                // itself is published with unchanged metadata.
                var extractedFile = PrepareArchiveForPublish(fileCache, file);
                if (extractedFile != null)
                {
                    file = extractedFile;
                }
            }

            // Unlike the Intune and BigFix interfaces, this one also receives the settings object.
            return await fi.PublishPackageAsync(config, file, JsonConvert.SerializeObject(data), data.ConnectionName);
        }

		private async Task<TaskResult> PublishToWorkspaceOneAsyncOld(IServiceProvider services)
		{
			ValidatePackage(data);
			var ws1Api = services.GetService<IWs1Api>();
			var config = services.GetService<IPatchPublisherSettings>();
			var fileCache = services.GetService<IFileCache>();
			var bSpsPackage = string.IsNullOrEmpty(data.VendorPatchModuleId);
			var file = await GetPackageFile(services, Response, data, fileCache, config.ExternalSigning, bSpsPackage);
			// Application data is built from the cached file and task data. Its bundle id and
			// version are the key used to look for an existing application.
			var appData = ws1Api.BuildApplicationData(file, data); 

			// Task.Run with an async delegate returns a task that completes when the inner API
			// task does, so each await here waits for the API call itself.
			var foundAppId = await Task.Run(() => ws1Api.FindApplicationAsync(appData.BundleId, appData.AppVersion));

			if (!string.IsNullOrEmpty(foundAppId))
			{
			    // Update if existing package is VPM otherwise delete package for sps to avoid duplicates
				if (!bSpsPackage)
					return await Task.Run(() => ws1Api.UpdateApplicationAsync(foundAppId, appData));
				else
					await Task.Run(() => ws1Api.DeleteApplicationAsync(foundAppId));
			}

			// Reached when no application matched, or after an SPS match was deleted.
			return await Task.Run(() => ws1Api.PublishPackageAsync(file, appData));
		}

		public async Task<TaskResult> PublishToConfigMgrAsync(IServiceProvider services, IPatchPublisherSettings config)
        {
			var fi = services.GetService<IConfigMgrFrameworkInterface>();
			ValidatePackage(data);
			// The as cast yields null both for a missing connection and for one of another type,
			// and both cases are reported the same way.
			var connection = data.GetTargetSystemByConnectionName(config) as ConfigManagerDistributionSystem;
			if (connection == null)
			{
				throw new WorkExecutionException("Config Manager Connection details are not configured.");
			}

			// Handle deployment configuration for specific connection name
			if (data.SCCMDeployments != null && data.SCCMDeployments.Count > 0)
			{
				DaemonLogger.Log.Info($"PublishTask - Applying SCCM deployment configuration from task data");
				DaemonLogger.Log.Info($"  Current connection name: {connection.ConnectionName}");
				DaemonLogger.Log.Info($"  Available deployments in task data: {data.SCCMDeployments.Count}");
				foreach (var d in data.SCCMDeployments)
				{
					DaemonLogger.Log.Info($"  Deployment in task data: ConnectionId={d.ConnectionId}, ConnectionName='{d.ConnectionName}', ManageDeployments={d.ManageDeployments}, Collection={d.CollectionName}");
				}

				// Find deployment configuration for this connection - match by ConnectionName
				var matchingDeployment = data.SCCMDeployments.FirstOrDefault(d => d.ConnectionName == connection.ConnectionName);

				// Only the first entry whose ConnectionName equals the connection's name with
				// ordinal, case-sensitive equality is used. ConnectionId is logged but not matched
				// on. Missing distribution point or group lists become empty lists.
				if (matchingDeployment != null)
				{
					DaemonLogger.Log.Info($"✓ Matched deployment by ConnectionName: '{matchingDeployment.ConnectionName}' (SVM ID={matchingDeployment.ConnectionId})");
					DaemonLogger.Log.Info($"  ManageDeployments={matchingDeployment.ManageDeployments}");
					DaemonLogger.Log.Info($"  Collection: {matchingDeployment.CollectionName} ({matchingDeployment.CollectionId})");
					DaemonLogger.Log.Info($"  Action: {matchingDeployment.Action}, Purpose: {matchingDeployment.Purpose}");
					DaemonLogger.Log.Info($"  DistributionPoints: {matchingDeployment.DistributionPoints?.Count ?? 0}");
					DaemonLogger.Log.Info($"  DistributionGroups: {matchingDeployment.DistributionGroups?.Count ?? 0}");

					// Apply deployment configuration to the connection object
					connection.DeploymentConfiguration = new DeploymentConfiguration
					{
						ManageDeployments = matchingDeployment.ManageDeployments,
						SelectedCollectionId = matchingDeployment.CollectionId,
						SelectedCollectionName = matchingDeployment.CollectionName,
						SelectedCollectionType = matchingDeployment.CollectionType,
						Purpose = matchingDeployment.Purpose,
						Action = matchingDeployment.Action,
						SelectedDistributionPoints = matchingDeployment.DistributionPoints ?? new List<string>(),
						SelectedDistributionGroups = matchingDeployment.DistributionGroups ?? new List<string>()
					};

					DaemonLogger.Log.Info($"✓ Deployment configuration successfully applied to connection '{connection.ConnectionName}'");
				}
				else
				{
					// With no match, DeploymentConfiguration on the connection object is left as
					// it was.
					DaemonLogger.Log.Info($"✗ No matching deployment found for ConnectionName='{connection.ConnectionName}'");
					DaemonLogger.Log.Info($"  Available deployment ConnectionNames: {string.Join(", ", data.SCCMDeployments.Select(d => $"'{d.ConnectionName}'"))}");
					DaemonLogger.Log.Info($"  This connection will use default deployment settings (ManageDeployments=false)");
				}
			}
			else
			{
				// Overwrites any configuration already on this connection object with one that
				// disables deployment management, so earlier values are not reused for this
				// publish.
				DaemonLogger.Log.Info("No SCCM deployment configuration in task data (Manage Deployments = No)");
				DaemonLogger.Log.Info("Setting ManageDeployments=false to disable deployment management");

				// Explicitly set ManageDeployments=false when Manage Deployments is disabled
				connection.DeploymentConfiguration = new DeploymentConfiguration
				{
					ManageDeployments = false,
					SelectedCollectionId = null,
					SelectedCollectionName = null,
					SelectedCollectionType = 0,
					Purpose = null,
					Action = null,
					SelectedDistributionPoints = new List<string>(),
					SelectedDistributionGroups = new List<string>()
				};

				DaemonLogger.Log.Info("Deployment configuration cleared - package will be published without deployment settings");
			}

			var fileCache = services.GetService<IFileCache>();

			var isSpsPackage = string.IsNullOrEmpty(data.VendorPatchModuleId);

            DaemonLogger.Log.Trace($"Started publishing application : {data.PackageName} to Config Manager server.");

            DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] Package details - PackageGuid: {data.PackageGuid}, VendorPatchModuleId: '{data.VendorPatchModuleId}', IsVpmPackage: {!string.IsNullOrEmpty(data.VendorPatchModuleId)}");

			IFileCacheEntry file;
			// Same split as the Intune path: SPS packages may be built, while VPM packages are
			// cached and then offered for signing.
			if (string.IsNullOrEmpty(data.VendorPatchModuleId))
            {
				file = await GetPackageFile(services, Response, data, fileCache, config.ExternalSigning, isSpsPackage);
			}
            else
            {
                DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] VPM package detected, downloading for {data.PackageGuid}");                
                file = await CachePackageAsync(services, Response, data);
                DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] CachePackageAsync completed, file is null: {file == null}");
                if (file != null)
                {
                    DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] Checking digital signing for VPM package {data.PackageGuid}");
                    file = await SignPackageIfConfigured(services, file, data.PackageGuid, Response.TaskId);
                }
                else
                {
                    DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] File is null after CachePackageAsync for {data.PackageGuid}");
                }
            }

            // ConfigMgr requires paths relative to the extracted root folder name
            // (e.g., "7z_{guid}/Setup.exe") to build the install command line.
            // Always pre-extract archives here and overwrite the path the server sent,
            // ensuring the folder naming convention matches what ConfigMgr expects.
            if (CompressedPackageHelper.IsArchiveExtension(data.PackageFilename))
            {
                // The server path is dropped because PrepareArchiveForPublish does nothing while
                // it is set. RootExtractedFolder is cleared with it.
                if (!string.IsNullOrEmpty(data.PackageExtractedFilePath))
                {
                    DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] Clearing server-provided extracted path '{data.PackageExtractedFilePath}' for archive '{data.PackageFilename}'; ConfigMgr requires the 7z_{{guid}} naming from PrepareArchiveForPublish to build the correct UNC install command.");
                    data.PackageExtractedFilePath = null;
                    data.RootExtractedFolder = null;
                }

                DaemonLogger.Log.Info($"[PublishToConfigMgrAsync] Pre-extracting archive '{data.PackageFilename}' via auto-discovery.");
                // The folder is named from the archive prefix and the guid in N format (32 hex
                // digits, no hyphens). The path sent on then looks like
                // \<prefix>_<guid>\Setup.exe. If extraction fails, both paths stay null and the
                // archive is published.
                var extractedFile = PrepareArchiveForPublish(fileCache, file);
                if (extractedFile != null)
                {
                    file = extractedFile;
                }
            }

			return await fi.PublishPackageAsync(file, JsonConvert.SerializeObject(data), data.ConnectionName);
		}

        private async Task<TaskResult> PublishToTaniumAsync(IServiceProvider services)
        {
            ValidatePackage(data);
            var fi = services.GetService<ITaniumFrameworkInterface>();
            var config = services.GetService<IPatchPublisherSettings>();
            var fileCache = services.GetService<IFileCache>();
            var file = await GetPackageFile(services, Response, data, fileCache, 
                config.ExternalSigning, string.IsNullOrEmpty(data.VendorPatchModuleId));

            // Same archive handling as Intune/WS1: promote the extraction path so the
            // install targets the inner installer rather than the raw archive.
            if (CompressedPackageHelper.IsArchiveExtension(data.PackageFilename)
                && string.IsNullOrEmpty(data.PackageExtractedFilePath))
            {
                // Tanium follows the same rule as the Ws1 path: extract only when no server path
                // exists, and keep the archive if extraction fails.
                var extractedFile = PrepareArchiveForPublish(fileCache, file);
                if (extractedFile != null)
                {
                    file = extractedFile;
                }
            }

            return await fi.PublishPackageAsync(config, file, JsonConvert.SerializeObject(data), data.ConnectionName);
        }

        internal static void ValidatePackage(SvmPackagePublishData data)
		{
			// IsNullOrEmpty means an empty id counts as missing, the same as null.
			var hasTemplate = !string.IsNullOrEmpty(data.TemplateId);
			var hasVpm = !string.IsNullOrEmpty(data.VendorPatchModuleId);
            var hasWizard = !string.IsNullOrEmpty(data.WizardId);

            // At least one of template, VPM or wizard id is required, but for the daemon's own agent
            // deployment package. Template together with VPM is rejected, while a wizard id may
            // accompany either one.
            if (!hasTemplate && !hasVpm && !hasWizard && data.SpsPackageType != SpsPackageType.AgentDeployment)
			{
				throw new WorkExecutionException("Unknown package type. template_id, vpm_id or wizard_id is not provided.");
			}

			if (hasTemplate && hasVpm)
			{
				throw new WorkExecutionException("Invalid package type. Both template_id and vpm_id are provided.");
			}
		}

		private static async Task<IFileCacheEntry> GetPackageFile(
			IServiceProvider services, 
			TaskResponse task, 
			SvmPackagePublishData data,
			IFileCache cache,
			bool externalSigning,
			bool bSpsPackage,
			string spsPkgFileName = "sps.exe")
		{
            // Builds the file to publish: the cached package, VPM signing, and for SPS packages
            // with a script an executable wrapping the package and any additional files.
            DaemonLogger.Log.Info($"[PublishTask] GetPackageFile called - PackageGuid: {data.PackageGuid}, bSpsPackage: {bSpsPackage}, VendorPatchModuleId: {data.VendorPatchModuleId}");

            IFileCacheEntry file = null;

			// The condition is false only for an SPS package of type Uninstall. That case skips
			// the cache step, so the SPS build below must produce the file or the method throws.
			if (!bSpsPackage || data.SpsPackageType != SpsPackageType.Uninstall)
			{
                DaemonLogger.Log.Info($"[PublishTask] Calling CachePackageAsync for package {data.PackageGuid}");
                file = await CachePackageAsync(services, task, data);
                DaemonLogger.Log.Info($"[PublishTask] CachePackageAsync completed, file is null: {file == null}");
            }

            // Check for digital signing on VPM packages
            DaemonLogger.Log.Info($"[PublishTask] Checking digital signing conditions - bSpsPackage: {bSpsPackage}, file != null: {file != null}");
            if (!bSpsPackage && file != null)
            {
                DaemonLogger.Log.Info($"[PublishTask] VPM package downloaded, checking digital signing for {data.PackageGuid}");
                file = await SignPackageIfConfigured(services, file, data.PackageGuid, task.TaskId);
            }

            // Under external signing, or without an SPS script, no build happens and the cached
            // file is returned as is.
            if (!externalSigning && bSpsPackage && data.SpsScript.HasValue)
			{
                DaemonLogger.Log.Info($"[PublishTask] Building SPS package for {data.PackageGuid}");
                IList<IFileCacheEntry> additionalFiles = new List<IFileCacheEntry>();

				// Each additional package is copied from its local path when one is set, otherwise
				// downloaded. Both routes use the main package guid as the cache category, so the
				// extras sit with the main file.
				foreach (var package in data.AdditionalPackages)
				{
					if (string.IsNullOrWhiteSpace(package.PackageLocalPath))
					{
						additionalFiles.Add(await DownloadFileAsync(services, package.PackageUri, task.TaskId, data.PackageGuid, package.PackageFilename, package.PackageSha1Hash, package.PackageMd5Hash));
					}
					else
                    {
						additionalFiles.Add(cache.CopyLocalFile(package.PackageLocalPath, new FileCacheOptions(task.TaskId,
							data.PackageGuid, package.PackageFilename)));
					}
				}

                // The main file is null for an uninstall package. The output name is sps.exe
                // unless a caller passes another one, as the BigFix path does.
                file = BuildSpsFile(services, task, data.PackageGuid, data.SpsScript, file, additionalFiles, spsPkgFileName);
                DaemonLogger.Log.Info($"[PublishTask] SPS package built successfully, file is null: {file == null}");
                
                // Check for digital signing on the built SPS package
                if (file != null)
                {
                    DaemonLogger.Log.Info($"[PublishTask] Checking digital signing for SPS package {data.PackageGuid}, file: {file.LocalPath}");
                    // The built executable is offered for signing, the same way a VPM download is
                    // above.
                    file = await SignPackageIfConfigured(services, file, data.PackageGuid, task.TaskId);
                }
            }

			// This throws when an uninstall SPS package has no script to build from, or when a
			// download or build yields null.
			if (file == null)
			{
				throw new WorkExecutionException("No package file found.");
			}

			return file;
		}

		/// <summary>
		/// Caches a downloaded package, downloading from the URI if necessary.
		/// </summary>
		public static async Task<IFileCacheEntry> CachePackageAsync(IServiceProvider services, TaskResponse task,
			 SvmPackagePublishData data)
		{
			// A local path takes precedence over the URI.
			if (!string.IsNullOrWhiteSpace(data.PackageLocalPath))
			{
				var signer = services.GetService<IFileSigner>();
				try
				{
					// The local file is cached through the signer under the package filename with
					// its extension changed, so setup.exe becomes setup.cab. An
					// ArgumentOutOfRangeException from the signer is reported as an invalid local
					// path.
					return signer.CacheSignedFile(data.PackageLocalPath, task.TaskId, data.PackageGuid,
						Path.ChangeExtension(data.PackageFilename, ".cab"));
				}
				catch (ArgumentOutOfRangeException)
				{
					throw new WorkExecutionException($"Invalid local path '{data.PackageLocalPath}' provided.");
				}
			}

			if (data.PackageUri != null)
			{
				// With no additional packages, the single download is returned directly.
				if (data.AdditionalPackages.Count == 0)
				{
                    return await DownloadFileAsync(services, data.PackageUri, task.TaskId, data.PackageGuid,
                        data.PackageFilename, data.PackageSha1Hash, data.PackageMd5Hash);
				}

				// The main file is downloaded first, then each additional package in order under
				// the same task id and package guid. Only the main file's entry is returned.
				var file = await DownloadFileAsync(services, data.PackageUri, task.TaskId, data.PackageGuid, data.PackageFilename,
                    data.PackageSha1Hash, data.PackageMd5Hash);

				IList<IFileCacheEntry> additionalFiles = new List<IFileCacheEntry>();

				foreach (var package in data.AdditionalPackages)
				{
					DaemonLogger.Log.Trace("Download of additional url started");
					additionalFiles.Add(await DownloadFileAsync(services, package.PackageUri, task.TaskId, data.PackageGuid,
                        package.PackageFilename, package.PackageSha1Hash, package.PackageMd5Hash));
					DaemonLogger.Log.Trace("Download of additional url completed");
				}

				return file;
			}

			// With neither a local path nor a URI, the missing source is logged and the task
			// fails.
			DaemonLogger.Log.FileSourceNotSpecified(data.PackageGuid.ToString());
			throw new WorkExecutionException("Could not download: no url provided.");
		}

        /// <summary>
        /// Extracts a compressed package (.cab/.7z/etc.) into a staging directory.
        /// Sets PackageExtractedFilePath/RootExtractedFolder on the task data and returns
        /// a fresh cache entry pointing at the extracted installer. Returns null when the
        /// package is not an archive, when an extracted path is already set, or when no
        /// installer can be identified.
        /// Callers should pass the returned entry to PublishPackageAsync instead of the
        /// original archive so downstream publishers receive a native installer.
        /// </summary>
        private IFileCacheEntry PrepareArchiveForPublish(IFileCache cache, IFileCacheEntry file)
        {
            // Because of this guard, callers must clear PackageExtractedFilePath before retrying
            // auto-discovery.
            if (!CompressedPackageHelper.IsArchiveExtension(data.PackageFilename)
                || !string.IsNullOrEmpty(data.PackageExtractedFilePath))
            {
                return null;
            }

            // The archive prefix serves both as the log tag and as the folder prefix. {1:N}
            // formats the guid as 32 hex digits without hyphens.
            var logTag = CompressedPackageHelper.GetArchivePrefix(data.PackageFilename);
            // Use the {prefix}_{guid} naming convention for the extracted folder.
            var extractionFolderName = string.Format("{0}_{1:N}", logTag, data.PackageGuid);

            // Staging sits beside the cached archive, so dir\app.7z stages into
            // dir\<prefix>_<guid>.
            var sourceDirectory = Path.GetDirectoryName(file.LocalPath);
            // A leading separator would make Path.Combine treat the second part as rooted and drop
            // sourceDirectory, so any leading separators are trimmed first.
            var extractionSubPath = extractionFolderName?.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var stagingDir = Path.Combine(sourceDirectory, extractionSubPath);

            DaemonLogger.Log.Info($"[{logTag}] Pre-extracting '{data.PackageFilename}' to staging: {stagingDir}");
            // Returns the installer path that extraction picked, or an empty value when extraction
            // fails or nothing is found.
            var installerPath = CompressedPackageHelper.ExtractArchive(file.LocalPath, stagingDir);

            if (string.IsNullOrEmpty(installerPath))
            {
                DaemonLogger.Log.Error($"[{logTag}] Extraction failed or no installer found in '{data.PackageFilename}'");
                return null;
            }

            // If the installer "found" is actually the staging root itself, no single installer file exists
            if (string.Equals(
                Path.GetFullPath(installerPath).TrimEnd(Path.DirectorySeparatorChar),
                Path.GetFullPath(stagingDir).TrimEnd(Path.DirectorySeparatorChar),
                StringComparison.OrdinalIgnoreCase))
            {
                DaemonLogger.Log.Error($"[{logTag}] No installer (MSI/EXE) found inside archive '{data.PackageFilename}'. The archive may contain only data files.");
                return null;
            }

            // Compute the relative path of the installer within the staging root
            var relativeInstallerPath = installerPath.Substring(stagingDir.Length).TrimStart(Path.DirectorySeparatorChar);
            // The installer path is cut after stagingDir's length, then its leading separator is
            // trimmed. For staging\sub\setup.msi that gives sub\setup.msi, so the cache subfolder
            // becomes <prefix>_<guid>\sub. An installer at the staging root uses the folder name
            // alone.
            var relativeDir = Path.GetDirectoryName(relativeInstallerPath);
            var cacheSubPath = string.IsNullOrEmpty(relativeDir) ? extractionFolderName : Path.Combine(extractionFolderName, relativeDir);
            var installerFilename = Path.GetFileName(relativeInstallerPath);

            if (string.IsNullOrEmpty(installerFilename))
            {
                DaemonLogger.Log.Error($"[{logTag}] Could not determine installer filename from extracted path '{installerPath}'");
                return null;
            }

            DaemonLogger.Log.Info($"[{logTag}] Inner installer identified: {installerFilename}");

            // Update task data so downstream publishers point at the extracted installer
            data.PackageExtractedFilePath = "\\" + cacheSubPath + "\\" + installerFilename;
            // The stored path has the same leading-backslash form, \folder\file, that
            // ExtractPackage writes. The root is the full staging path.
            data.RootExtractedFolder = stagingDir;

            // Allocate a cache entry for the extracted installer in a sub directory
            // of the archive's cache directory.
            var extractedEntry = cache.AllocateFile(new FileCacheOptions(
                taskId: file.TaskId,
                category: file.Category,
                filename: installerFilename,
                conflict: CacheConflict.Replace,
                maxAttempts: 3,
                initialRetryDelaySeconds: 0.5,
                subfolder: cacheSubPath), e => { });

            // Mutate by reference so callers that hold on to `data.PackageFilename` pick it up
            data.PackageFilename = installerFilename;

            // The entry is allocated rather than copied: installerFilename in the cacheSubPath
            // subfolder, under the archive's task and category, with Replace on conflict, three
            // attempts and a half-second first retry delay.
            return extractedEntry;
        }

		private IFileCacheEntry ExtractPackage(IFileCache cache, IFileCacheEntry file, string filePathExtracted)
		{
			string[] pathArray;
			// Forward slashes are normalized to backslashes, so separators from either style split
			// the same way below.
			filePathExtracted = filePathExtracted.Replace('/', '\\');

			//trim any leading backslash as applications created within Standalone Patch Studio don't contain backslashes for the PackageExtractedFilePath variable
			filePathExtracted = filePathExtracted.TrimStart('\\');

			// 'pkg/bin/setup.exe' splits into three parts, giving folder pkg. A bare 'setup.exe'
			// gives one part and folder setup, and the path is rewritten to \setup\setup.exe.
			pathArray = filePathExtracted.Split(new[] { '\\' });
			var extractedFolderName = default(string);
			if (pathArray.Length > 1)
			{
				extractedFolderName = pathArray[0];
			}
			else if (pathArray.Length == 1)
			{
				// Whatever we set here for extractedFolderName will have the extracted file placed into it, 
				// including the compressed package file which will be extracted 
				extractedFolderName = Path.GetFileNameWithoutExtension(pathArray[0]);

				data.PackageExtractedFilePath = "\\" + extractedFolderName + "\\" + filePathExtracted;
			}

			if (extractedFolderName == null)
			{
				DaemonLogger.Log.Trace($"{data.ProductName} did not have a valid extracted filepath.");
				return null;
			}

			// Create a directory to hold the uncompressed/extracted files
			var extractedDir = Path.GetDirectoryName(file.LocalPath) + "\\" + extractedFolderName;
			// The extraction folder sits beside the cached archive and is created only if it is
			// missing, so an existing folder is reused.
			if (!Directory.Exists(extractedDir))
			{
				Directory.CreateDirectory(extractedDir);
			}
			data.RootExtractedFolder = extractedDir;

			// Extract the package and move it to the expected file path
			DaemonLogger.Log.Trace($"Started extracting application : {data.PackageName}.");
			// The whole archive is extracted into the folder. A false result makes this method
			// return null, which the Intune path treats as a cue to try auto-discovery.
			if (CompressedPackageHelper.ExtractCompressedPackage(file.LocalPath, extractedDir))
			{
				DaemonLogger.Log.Trace($"Extracting of application : {data.PackageName} completed successfully.");
			}
			else
			{
				DaemonLogger.Log.Error($"Extraction of application : {data.PackageName} failed. Archive may be invalid, corrupt, or a standalone part of a multi-volume archive.");
				return null;
			}
			// For \pkg\bin\setup.exe, the directory part trimmed of its leading separator gives
			// subfolder pkg\bin and filename setup.exe. The cache entry and PackageFilename both
			// take that filename.
			var subPath = Path.GetDirectoryName(data.PackageExtractedFilePath).TrimStart(Path.DirectorySeparatorChar);
			var extractedFile = cache.AllocateFile(new FileCacheOptions(
				taskId: file.TaskId,
				category: file.Category,
				filename: Path.GetFileName(data.PackageExtractedFilePath),
				conflict: CacheConflict.Replace, maxAttempts: 3, initialRetryDelaySeconds: 0.5, subfolder: subPath ), e => { });
			data.PackageFilename = Path.GetFileName(data.PackageExtractedFilePath);
			return extractedFile;
		}

        /// <summary>
        /// Signs a VPM package if digital signing is configured in auto mode
        /// </summary>
        private static async Task<IFileCacheEntry> SignPackageIfConfigured(
            IServiceProvider services, 
            IFileCacheEntry file, 
            Guid packageGuid, 
            string taskId)
        {
            try
            {
                // Every exit returns the entry it was given, since signing works on the file at
                // that path. Each reason to skip signing only logs and returns early.
                DaemonLogger.Log.Info($"[PublishTask] Starting digital signature check for VPM package {packageGuid}");

                // Path to digital signing configuration
                var digitalSignaturePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                    "PatchPublisher", 
                    "DigitalSignature.json");

                DaemonLogger.Log.Info($"[PublishTask] Looking for digital signing config at: {digitalSignaturePath}");

                // Check if configuration file exists
                if (!File.Exists(digitalSignaturePath))
                {
                    DaemonLogger.Log.Info($"[PublishTask] No digital signing configuration file found at: {digitalSignaturePath}");
                    return file;
                }

                // Load signing configuration
                Welrotec.PatchPublisher.Core.Model.Signing.SigningConfiguration config = Core.Settings.DigitalSignatureSettings.LoadConfiguration(digitalSignaturePath);
                if (config == null)
                {
                    DaemonLogger.Log.Info($"[PublishTask] Digital signing configuration is null for package {packageGuid}");
                    return file;
                }

                // Check if signing is enabled (not None)
                if (config.SigningType == Welrotec.PatchPublisher.Core.Model.Signing.SigningType.None)
                {
                    DaemonLogger.Log.Info($"[PublishTask] Digital signing disabled (SigningType=None) for package {packageGuid}");
                    return file;
                }

                // Check if auto-sign is enabled
                if (!config.AutoSignEnabled)
                {
                    DaemonLogger.Log.Info($"[PublishTask] Auto-signing disabled for package {packageGuid}");
                    return file;
                }

                // Get signing services
                var certificateService = services.GetService<Core.Services.Signing.ICertificateService>();
                var signToolService = services.GetService<Core.Services.Signing.ISignToolService>();
                
                // The certificate and sign tool services are only checked for presence. The
                // signing itself goes through the package signing service.
                if (certificateService == null || signToolService == null)
                {
                    DaemonLogger.Log.Info($"[PublishTask] Signing services not available for package {packageGuid}");
                    return file;
                }

                var packageSigningService = services.GetService<Core.Services.Signing.IPackageSigningService>();
                
                if (packageSigningService == null)
                {
                    DaemonLogger.Log.Info($"[PublishTask] PackageSigningService not available for package {packageGuid}");
                    return file;
                }

                DaemonLogger.Log.Info($"[PublishTask] Signing VPM package file: {file.LocalPath}");
                // The file at LocalPath is signed with the loaded configuration. A failed result
                // is logged at Info level and does not change what is returned.
                var signingResult = await packageSigningService.SignPackageAsync(file.LocalPath, config);

                if (signingResult.IsSuccess)
                {
                    DaemonLogger.Log.Info($"[PublishTask] Successfully signed VPM package {packageGuid}: {signingResult.Message}");
                }
                else
                {
                    DaemonLogger.Log.Info($"[PublishTask] Failed to sign VPM package {packageGuid}: {signingResult.Message}");
                }

                // Return the original file regardless of signing result - signing failure shouldn't block publishing
                return file;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while reading the configuration, is logged
                // and swallowed, so publishing continues with the file as it was.
                DaemonLogger.Log.Error($"[PublishTask] Error signing VPM package {packageGuid}: {ex.Message}");
                DaemonLogger.Log.LogException(ex);
                // Return the original file - signing failure shouldn't block publishing
                return file;
            }
        }
    }
}
