using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.SVM_Models
{
    /// <summary>
    /// The numbers are Core's SpsPackageType's, which the daemon sends as publish_type.
    /// </summary>
    public enum SpsPackageType
    {
        Install = 1,
        Uninstall = 2,
        Custom = 4,
        AgentDeployment = 3
    }
}
