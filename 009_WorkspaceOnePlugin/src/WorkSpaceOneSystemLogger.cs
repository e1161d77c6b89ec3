using System.Net.Http;

namespace WorkspaceOnePlugin
{
    /// <summary>
    /// This class maintains the system wise logging details specific to WorkSpace One
    /// </summary>
    public class WorkspaceOneSystemLogger : IWorkSpaceOneSystemLogger
    {
        /// <summary>
        /// Singleton pattern: Static Instance to expose the logger globally
        /// </summary>
        public static WorkspaceOneSystemLogger Log = new WorkspaceOneSystemLogger();

        /// <summary>
        /// Private constructor for the singleton
        /// </summary>
        private WorkspaceOneSystemLogger() { }

        /// <summary>
        /// Invoked before each request with the absolute path and method, if a handler has been
        /// assigned.
        /// </summary>
        public LogHttpRequestCallback HttpRequest { get; set; }
        public LogHttpResponseCallback HttpResponse { get; set; }
        /// <summary>
        /// Receives the indented request body before it is written to a JSON request.
        /// </summary>
        public LogHttpContentCallback HttpContent { get; set; }
    }
}
