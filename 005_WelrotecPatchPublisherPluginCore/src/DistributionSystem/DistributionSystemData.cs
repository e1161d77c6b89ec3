/*
 * Immutable pairing of a plugin identifier with its data string, both fixed by the constructor,
 * for passing to distribution plugins as IDistributionSystemData.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
	public class DistributionSystemData : IDistributionSystemData
	{
		public string PluginId { get; }
		public string Data { get; }

		public DistributionSystemData(string pluginId, string data)
		{
			PluginId = pluginId;
			Data = data;
		}
	}
}
