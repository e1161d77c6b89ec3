using System.Configuration;

namespace IntuneMacPlugin
{
    /// <summary>
    /// The outside addresses the Intune plug-ins talk to, from the program's .config appSettings
    /// (read on each use), defaulting to the addresses the code names: "IntuneGraphUri" (Graph's
    /// base address, default Constants.BaseUri) and "IntuneLoginUri" (the sign-in authority with
    /// {0} for the tenant, default Constants.AadInstance).
    /// </summary>
    public static class GraphEndpoints
    {
        public const string GraphUriSetting = "IntuneGraphUri";
        public const string LoginUriSetting = "IntuneLoginUri";

        /// <summary>Graph's base address (beta), without a trailing slash.</summary>
        public static string GraphUri => Read(GraphUriSetting, Constants.BaseUri).TrimEnd('/');

        /// <summary>The sign-in authority of a tenant, e.g. https://login.microsoftonline.com/contoso.</summary>
        public static string Authority(string tenantId) => string.Format(Read(LoginUriSetting, Constants.AadInstance), tenantId).TrimEnd('/');

        private static string Read(string key, string fallback)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrWhiteSpace(value) ? fallback : value.Trim();
        }
    }
}
