using Newtonsoft.Json;

namespace WorkspaceOneConverter.Models.SVM_Models
{
    /// <summary>
    /// The order fixes the underlying numbers, from Install = 0 to AgentDeployment = 3. Reordering
    /// changes any stored numeric values.
    /// </summary>
    public enum SpsPackageType
    {
        Install,
        Uninstall,
        Custom,
        AgentDeployment
    }
}
