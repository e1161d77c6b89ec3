using Newtonsoft.Json;

namespace BigFixPlugin.Models
{
    public enum SpsPackageType
    {
        /// <summary>
        /// Values are set explicitly from 0 because they are serialized as numbers in the package
        /// JSON.
        /// </summary>
        Install = 0,
        Uninstall,
        Custom,
        AgentDeployment
    }
}
