using Newtonsoft.Json;

namespace BigFixPlugin.Models
{
    public enum SpsPackageType
    {
        /// <summary>
        /// Values are set explicitly because they are serialized as numbers in the package JSON,
        /// with Core's SpsPackageType's numbers, which the daemon sends.
        /// </summary>
        Install = 1,
        Uninstall = 2,
        Custom = 4,
        AgentDeployment = 3
    }
}
