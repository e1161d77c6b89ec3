using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Microsoft.UpdateServices.Administration;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.API.Distribution
{
	/// <summary>
	/// Defines the distribution service.
	/// </summary>
	public interface IDistributionService
	{
		/// <summary>
		/// Tests the distribution system connection.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="settings">
		/// The application settings.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// A <see cref="bool" /> indicating if the connection is valid.
		/// </returns>
		Task<Response<bool>> TestConnection(
			IDistributionSystemTestConnectionContext connectionContext,
			IPatchPublisherSettings settings,
			ILog logger,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Unlike TestConnection, this takes an IServiceConnectionContext instead of a
		/// distribution-system test context. ISvmService declares a method with the same name whose
		/// first two parameters are swapped (settings first, then the context). Positional calls
		/// cannot be copied between the two interfaces.
		/// </summary>
		Task<Response<bool>> TestServiceConnection(
			IServiceConnectionContext connectionContext,
			IPatchPublisherSettings settings,
			ILog logger,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the available assignment groups.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="settings">
		/// The application settings.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <param name="groupName">
		/// The group name to find.
		/// </param>
		/// <returns>
		/// The available assignment groups.
		/// </returns>
		Task<Response<IEnumerable<ITargetGroup>>> GetAssignmentGroups(
			IDistributionSystemContext connectionContext,
			IPatchPublisherSettings settings,
			ILog logger,
			IProgress<ProgressData> progress,
			string groupName = null,
			bool newRequest = true);

		/// <summary>
		/// Gets the organization groups from distribution system for current settings.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="settings">
		/// The application settings.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The organization groups.
		/// </returns>
		Task<Response<IEnumerable<ITargetGroup>>> GetOrganizationGroups(
			IDistributionSystemContext connectionContext,
			IPatchPublisherSettings settings,
			ILog logger,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Gets the WSUS target groups.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <param name="progress">
		/// The progress.
		/// </param>
		/// <returns>
		/// The WSUS target groups.
		/// </returns>
		Task<Response<IComputerTargetGroup>> GetWsusTargetGroups(
			IDistributionSystemContext connectionContext,
			ILog logger,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Publishes the package in the distribution system based on the action data.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="actionData">
		/// The action data about the package and how to publish.
		/// </param>
		/// <param name="settings">
		/// The application settings.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <returns>
		/// The result of the request.
		/// </returns>
		Task<Response<IPluginResult>> PublishPackage(
			IDistributionSystemContext connectionContext,
			IActionData actionData,
			IPatchPublisherSettings settings,
			ILog logger);

		/// <summary>
		/// Creates the SDP package if it is not already cached.
		/// </summary>
		/// <param name="sdpFileRequestContext">
		/// The SDP file request context.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <param name="progress">
		/// The progress reporter.
		/// </param>
		/// <returns>
		/// The result of the SDP creation and the file cache entry for the file.
		/// </returns>
		Task<Response<IFileCacheEntry>> CreateSdpPackage(
			ISdpFileRequestContext sdpFileRequestContext,
			ILog logger,
			IProgress<ProgressData> progress);

		/// <summary>
		/// Approves the published package.
		/// </summary>
		/// <param name="connectionContext">
		/// The connection context.
		/// </param>
		/// <param name="packageId">
		/// The package to approve.
		/// </param>
		/// <param name="settings">
		/// The application settings.
		/// </param>
		/// <param name="logger">
		/// The logger.
		/// </param>
		/// <returns>
		/// The result of the request.
		/// </returns>
		Task<Response<IPluginResult>> ApprovePackage(
			IDistributionSystemContext connectionContext,
			Guid packageId,
			List<IntuneAssignmentsModel> actionData,
			IPatchPublisherSettings settings,
			ILog logger);
	}
}
