namespace Welrotec.PatchPublisher.Core.Model.SCCM
{
    /// <summary>
    /// How the ConfigMgr plug-in signs in to the server. Constants rather than an enum: the
    /// connection keeps the type as an int (a combo box index). Default (0) uses the current
    /// Windows identity; any other value uses the stored credentials.
    /// </summary>
    public static class ServerPlatformAuthenticationType
    {
        public const int Default = 0;
        public const int Server = 1;
    }
}
