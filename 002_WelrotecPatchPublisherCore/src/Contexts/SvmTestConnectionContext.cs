namespace Welrotec.PatchPublisher.Core.Contexts
{
    /// <summary>
    /// Pairs connection details with proxy settings for an SVM connection test; both are fixed at
    /// construction.
    /// </summary>
    public class SvmTestConnectionContext : ISvmTestConnectionContext
    {
        public ConnectionData ConnectionData { get; }
        public ConnectionProxy ConnectionProxy { get; }

        /// <summary>
        /// Either argument is stored as given, including null.
        /// </summary>
        public SvmTestConnectionContext(ConnectionData connectionData, ConnectionProxy connectionProxy)
        {
            ConnectionData = connectionData;
            ConnectionProxy = connectionProxy;
        }
    }
}
