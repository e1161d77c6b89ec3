/*
 * PluginHost finds a plug-in by its id regardless of case: the WSUS system's id, in lower or upper
 * case, returns an instance with that id, and an id no plug-in has returns null.
 */
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core.Model;
using Xunit;

namespace PatchPublisher.Tests.Controller
{
    public class PluginHostTests
    {
        [Fact]
        public void PluginIsFoundByItsIdInAnyCaseAndNoneForAnUnknownId()
        {
            var pluginId = new WsusDistributionSystem().PluginId;
            var host = new PluginHost();

            Assert.Equal(pluginId, host.GetInstanceById(pluginId.ToLowerInvariant()).PluginId);
            Assert.Equal(pluginId, host.GetInstanceById(pluginId.ToUpperInvariant()).PluginId);
            Assert.Null(host.GetInstanceById("00000000-0000-0000-0000-000000000000"));
        }
    }
}
