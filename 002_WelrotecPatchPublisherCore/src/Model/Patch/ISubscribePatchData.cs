/*
 * Subscription options: vulnerability scores, a trigger setting, naming and version. AlwaysTrigger
 * and CustomNaming are strings, not bools.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public interface ISubscribePatchData
    {
        string AlwaysTrigger { get; set; }
        int VulnerabilityCvss3Score { get; set; }
        int VulnerabilityCriticality { get; set; }
        int VulnerabilityThreatScore { get; set; }
        string CustomNaming { get; set; }
        string Version { get; set; }
    }
}
