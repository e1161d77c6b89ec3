/*
 * Every subclass is exported to MEF as BasePlugin and keeps the name and identifier given at
 * construction.
 */
using System.ComponentModel.Composition;

namespace Welrotec.PatchPublisher.Plugin.Core
{
	[InheritedExport(typeof(BasePlugin))]
	public abstract class BasePlugin : IPlugin
	{
		public string Name { get; }

		public string PluginId { get; }

		protected BasePlugin(string pluginName, string pluginId)
		{
			Name = pluginName;
			PluginId = pluginId;
		}
	}

}
