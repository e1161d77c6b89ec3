namespace IntuneMacPlugin.Authentication
{
    /// <summary>What a client-credentials sign-in needs: the tenant's authority, the app and its secret.</summary>
    public class GraphApiAuthContext
    {
        public GraphApiAuthContext(IntuneMacDeploymentData data)
        {
            ClientId = data?.ClientId;
            ClientSecret = data?.ClientSecret;
            TenantId = data?.TenantId;
        }

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string TenantId { get; }

        /// <summary>The tenant's sign-in authority (setting IntuneLoginUri, default the Microsoft login address).</summary>
        public string Authority => GraphEndpoints.Authority(TenantId);

        /// <summary>The resource the token is for: Microsoft Graph.</summary>
        public string Resource => Constants.Resource;
    }
}
