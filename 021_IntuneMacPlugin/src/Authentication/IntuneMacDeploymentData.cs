using System.Collections.Generic;

namespace IntuneMacPlugin.Authentication
{
    /// <summary>An Intune connection as the plug-in uses it: the app registration and the groups to assign.</summary>
    public class IntuneMacDeploymentData
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string TenantId { get; set; }
        public List<string> IntuneObjectIds { get; set; }
    }
}
