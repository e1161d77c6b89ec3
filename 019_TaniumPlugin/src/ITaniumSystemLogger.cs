using System.Net.Http;

namespace TaniumPlugin
{
    /// <summary>
    /// This interface is used for logging and MSIPC
    /// </summary>
    public interface ITaniumSystemLogger
    {
        /// <summary>
        /// Logger callback
        /// </summary>
        LogHttpRequestCallback HttpRequest { get; set; }

        /// <summary>
        /// Logger callback
        /// </summary>
        LogHttpResponseCallback HttpResponse { get; set; }

        /// <summary>
        /// Logger callback
        /// </summary>
        LogHttpContentCallback HttpContent { get; set; }
    }

    /// <summary>
    /// Node content callback
    /// </summary>
    /// <param name="data">node content</param>
    /// <param name="method">http method</param>
    public delegate void LogHttpContentCallback(string data, HttpMethod method = null);

    /// <summary>
    /// Node request callback
    /// </summary>
    /// <param name="url">url</param>
    /// <param name="method">http method</param>
    public delegate void LogHttpRequestCallback(string url, HttpMethod method);

    /// <summary>
    /// Node response callback
    /// </summary>
    /// <param name="response"></param>
    public delegate void LogHttpResponseCallback(System.Net.HttpWebResponse response);
}
