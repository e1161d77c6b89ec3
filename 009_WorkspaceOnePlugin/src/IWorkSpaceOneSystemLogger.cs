/*
 * Lets callers hook HTTP logging via three settable callbacks: request URL and method, raw
 * HttpWebResponse, and body text.
 */
using System.Net;
using System.Net.Http;

namespace WorkspaceOnePlugin
{
    public interface IWorkSpaceOneSystemLogger
    {
        LogHttpRequestCallback HttpRequest { get; set; }

        LogHttpResponseCallback HttpResponse { get; set; }

        LogHttpContentCallback HttpContent { get; set; }
    }

    public delegate void LogHttpRequestCallback(string url, HttpMethod method);

    public delegate void LogHttpResponseCallback(HttpWebResponse response);

    /// <summary>
    /// method defaults to null, so body text can be logged without one.
    /// </summary>
    public delegate void LogHttpContentCallback(string data, HttpMethod method = null);
}
