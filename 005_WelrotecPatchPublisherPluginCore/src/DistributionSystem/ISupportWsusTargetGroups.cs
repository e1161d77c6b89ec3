/*
 * Lets a distribution system asynchronously supply a WSUS computer target group, reporting
 * progress through a callback.
 */
using System;
using System.Threading.Tasks;
using Microsoft.UpdateServices.Administration;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
    public interface ISupportWsusTargetGroups
    {
        Task<IComputerTargetGroup> GetTargetGroups(IDistributionSystemData actionData, Action<string> reportMessage);
    }
}
