using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Microsoft.UpdateServices.Administration;
using System.Threading.Tasks;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;

namespace Welrotec.PatchPublisher.Controller
{
    /// <summary>
    /// Interface Patch Publisher Action
    /// </summary>
    public interface IPatchPublisherAction
    {
        /// <summary>
        /// Test the WSUS connection.
        /// </summary>
        /// <param name="connectionContext">The connection context.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        Task<Response<bool>> TestDistributionConnection(IDistributionSystemTestConnectionContext connectionContext, IPatchPublisherSettings settings);

        /// <summary>
        /// Test the SVM connection.
        /// </summary>
        /// <param name="connectionContext">The connection context.</param>
        /// <returns>Response result.</returns>
        Task<Response<string>> TestSvmConnection(ISvmTestConnectionContext connectionContext);

        /// <summary>
        /// Post SSO login
        /// </summary>
        /// <param name="connectionContext"></param>
        /// <param name="requestContext"></param>
        /// <returns></returns>
        Task<Response<string>> PostSSOLogin(ISvmTestConnectionContext connectionContext, ISSOLoginRequestContext requestContext);

        /// <summary>
        /// Deletes the WSUS connection.
        /// </summary>
        /// <param name="connectionContext">The connection context.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        Task<Response<bool>> DeleteDistributionConnectionFromSvm(ConnectionRequestContext connectionContext, IPatchPublisherSettings settings);

        /// <summary>
        /// Check-In the data to SVM
        /// </summary>
        /// <returns></returns>
        Task<Response<bool>> SvmCheckIn();

        /// <summary>
        /// Restart the service.
        /// </summary>
        /// <returns>Response result.</returns>
        Task<Response<bool>> RestartDaemonService();

        /// <summary>
        /// Saves the specified settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        Task<Response<bool>> Save(IPatchPublisherSettings settings);

        /// <summary>
        /// Requests the assignment groups.
        /// </summary>
        /// <param name="connectionContext">The connection context.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="groupName">The group name.</param>
        /// <param name="newRequest">if set to <c>true</c> [new request].</param>
        /// <returns>Response result.</returns>
        Task<Response<IEnumerable<ITargetGroup>>> GetAssignmentGroups(IDistributionSystemContext connectionContext, IPatchPublisherSettings settings, string groupName = null, bool newRequest = true);

        /// <summary>
        /// Requests the assignment groups.
        /// </summary>
        /// <param name="connectionContext">The connection context.</param>
        /// <returns>Response result.</returns>
        Task<Response<IComputerTargetGroup>> GetWsusTargetGroups(IDistributionSystemContext connectionContext);

        /// <summary>
        /// Publishes the package.
        /// </summary>
        /// <param name="connectionContext">The connection context.</param>
        /// <param name="actionData">The action data.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>Response result.</returns>
        Task<Response<IPluginResult>> PublishPackage(IDistributionSystemContext connectionContext, IActionData actionData, IPatchPublisherSettings settings);

        /// <summary>
        /// Upgrades the tool.
        /// </summary>
        /// <returns>Response result.</returns>
        Task<Response<bool>> UpgradeTool();
    }
}
