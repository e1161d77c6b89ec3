/*
 * Lets a distribution system asynchronously list organization groups from action data and
 * settings, reporting progress text through a callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
    public interface ISupportOrganizationGroups
    {
        Task<IEnumerable<ITargetGroup>> GetOrganizationGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings, Action<string> reportMessage);
    }
}
