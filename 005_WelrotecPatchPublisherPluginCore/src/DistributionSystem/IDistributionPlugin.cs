/*
 * Contracts for distribution plugins: each call receives the system data as
 * IDistributionSystemData plus settings and answers with a Response wrapping an IPluginResult or a
 * bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Model.Intune;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
	public interface IDistributionPlugin : IPlugin
	{
		Task<Response<IPluginResult>> Publish(
			IDistributionSystemData data,
			IActionData actionData,
			IPatchPublisherSettings settings);

		/// <summary>
		/// Takes the package Guid and the Intune assignment list to apply, where Publish takes
		/// IActionData instead.
		/// </summary>
		Task<Response<IPluginResult>> Approve(
			IDistributionSystemData data,
			System.Guid packageId,
			List<IntuneAssignmentsModel> actionData,
			IPatchPublisherSettings settings);

		Task<Response<bool>> TestConnection(
			IDistributionSystemData data,
			IPatchPublisherSettings settings,
			System.Action<string> reportMessage);
	}

	public interface IDistributionData
	{
		IDistributionSystemData DistributionSystemData { get; }
		string FileName { get; }
	}

	public interface IDistributionSystemData : ITaskData
	{
		string PluginId { get; }
		string Data { get; }
	}

	/// <summary>
	/// Empty marker implemented by the BigFix, Intune, Tanium, Ws1 and Wsus result classes, so
	/// Publish and Approve can return any of them.
	/// </summary>
	public interface IPluginResult
	{

	}
}
