/*
 * Connects to a WSUS server described by serialized distribution-system data, either to check that
 * the connection works or to fetch the root computer target group. Both public entry points
 * convert the data with ToWsusSystemConnectionData and then obtain an IUpdateServer through
 * AdminProxy. The blocking admin calls run on the thread pool. Progress text goes to the caller's
 * reportMessage callback. TestConnection reports failures inside its Response, while
 * GetTargetGroups reports them through the callback and returns null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Microsoft.UpdateServices.Administration;
using WsusPlugin.Extensions;
using System.Linq;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Extensions;

namespace WsusPlugin
{
    public partial class WsusPlugin : BasePlugin, IDistributionPlugin, ISupportWsusTargetGroups
    {
        private const string Name = "WsusPlugin";
        public const string WsusPluginGuid = "D7877485-9B65-46F7-90AE-3C3EF0A9B819";
        public const string ModuleName = "Wsus Distribution Plugin";

        public WsusPlugin()
            : base(Name, WsusPluginGuid)
        {
        }

        public async Task<Response<bool>> TestConnection(IDistributionSystemData data, Welrotec.PatchPublisher.Core.Settings.IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            // This conversion sits outside the try, so bad connection data throws to the caller
            // instead of becoming an error Response.
            var wsusSystemConnectionData = data.ToWsusSystemConnectionData();
            reportMessage($@"Creating authentication context.");
            try
            {
                var wsusServer = await GetUpdateServer(wsusSystemConnectionData);
                var configuration = await GetUpdateServerConfiguration(wsusServer);
                reportMessage($@"Successfully connected.");
                reportMessage($@"ServerString: {configuration.ServerString}");
                reportMessage($@"ServerId: {configuration.ServerId}");
                reportMessage($@"TargetingMode: {configuration.TargetingMode}");
                reportMessage($@"ProxyServerPort: {configuration.ProxyServerPort}");

                // Success requires the server to report a non-default ServerId; a configuration
                // whose ServerId equals new Guid() yields false without any error.
                return new Response<bool>
                {
                    Data = (configuration.ServerId != new Guid())
                };
            }
            catch (Exception ex)
            {
                // Any failure while connecting or reading the configuration lands here, and the
                // whole exception is kept under the "Data" key.
                return new Response<bool>
                {
                    Data = false,
                    Error = new Error
                    {
                        Message = ex.Message,
                        Data = new Dictionary<string, object>
                        {
                            {"Data", ex}
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Both callers use the default, so the remote branch runs with the Server,
        /// UseSecureConnection and Port from the connection data.
        /// </summary>
        private async Task<IUpdateServer> GetUpdateServer(WsusDistributionSystem connectionData, bool bUseRemote = true)
        {
            var wsusAdminProxy = new AdminProxy();
            // Task.Run moves the synchronous admin API call off the caller's thread.
            if (bUseRemote)
                return await Task.Run(() => wsusAdminProxy.GetRemoteUpdateServerInstance(connectionData.Server, connectionData.UseSecureConnection, connectionData.Port));
            return await Task.Run(() => wsusAdminProxy.GetUpdateServerInstance());
             
        }

        private async Task<IUpdateServerConfiguration> GetUpdateServerConfiguration(IUpdateServer updateServer)
        {
            return await Task.Run(() => updateServer.GetConfiguration());
        }

        #region ISupportWsusTargetGroups implementation

        public async Task<IComputerTargetGroup> GetTargetGroups(IDistributionSystemData data, Action<string> reportMessage)
        {
            var wsusSystemConnectionData = data.ToWsusSystemConnectionData();

            reportMessage($@"Creating authentication context.");

            try
            {
                var wsusServer = await GetUpdateServer(wsusSystemConnectionData);
                reportMessage($"Attempting to obtain the computer target groups from WSUS.");
                // Only the AllComputers root group is fetched, and this call runs synchronously on
                // the current thread.
                return wsusServer.GetComputerTargetGroup(ComputerTargetGroupId.AllComputers);
            }
            catch (Exception ex)
            {
                // The full exception text is reported, and null is returned, so callers must check
                // for null.
                reportMessage($@"ERROR: Unable to obtain the computer target groups from WSUS. {ex}");
                return null;
            }
        }

        #endregion
    }
}
