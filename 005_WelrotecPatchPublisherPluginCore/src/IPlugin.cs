/*
 * Minimal plugin identity: a display name and a string identifier.
 */
namespace Welrotec.PatchPublisher.Plugin.Core {

	public interface IPlugin
	{
		string Name { get; }

		string PluginId { get; }
	}
}
