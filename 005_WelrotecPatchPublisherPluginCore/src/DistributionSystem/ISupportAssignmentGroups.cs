/*
 * Lets a distribution system list assignment groups asynchronously from action data and settings,
 * sending progress text through a callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
    public interface ISupportAssignmentGroups
    {
        /// <summary>
        /// When omitted, groupName is null and newRequest is true.
        /// </summary>
        Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings, Action<string> reportMessage, string groupName = default, bool newRequest = true);
    }
}
