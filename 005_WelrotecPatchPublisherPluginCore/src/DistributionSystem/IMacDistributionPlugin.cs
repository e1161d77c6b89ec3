/*
 * Has the same Publish and TestConnection shape as IDistributionPlugin, but lacks Approve and does
 * not extend IPlugin, so it carries no Name or PluginId.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
	public interface IMacDistributionPlugin
	{
		Task<Response<IPluginResult>> Publish(
			IDistributionSystemData data,
			IActionData actionData,
			IPatchPublisherSettings settings);

		Task<Response<bool>> TestConnection(
			IDistributionSystemData data,
			IPatchPublisherSettings settings,
			Action<string> reportMessage);
	}
}
