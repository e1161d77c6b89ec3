/*
 * Holds the created application's ID, CI_ID, model name and an Error, each unset until assigned.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace ConfigManagerPlugin.Models
{
    public class ConfigMgrResult : IPluginResult
    {
        public string ApplicationId { get; set; }
        public int CI_ID { get; set; }
        public string ModelName { get; set; }
        public Error Error { get; set; }
    }
}
