/*
 * Fills a BigFixPluginResponse from an HTTP reply or from a caught exception. Success is true only
 * for status 200 or 204. The reply body goes to XmlData when the content type is XML, and to
 * JsonData otherwise. Error overloads record the message and the innermost exception. A
 * WebException that carries a server response also has that response body appended to its message.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using static BigFixPlugin.Constants.UriConstants;

namespace BigFixPlugin.Extensions
{
    internal static class ResponseExtensions
    {
        internal static void SetResponse(this BigFixPluginResponse response, HttpWebResponse httpWebResponse, HttpMethod httpMethod)
        {
            // A non-200 reply is recorded with an empty body and is not read. That includes 204,
            // so a 204 still counts as success but with an empty JsonData.
            if (httpWebResponse.StatusCode != HttpStatusCode.OK)
            {
                response.SetResponse("", httpWebResponse.StatusCode);
                return;
            }
            using (var stream = httpWebResponse.GetResponseStream())
            {
                // StartsWith also matches content types that carry parameters, such as
                // "application/xml; charset=utf-8".
                if (httpWebResponse.ContentType.StartsWith(TypeApplicationXml))
                {
                    response.SetResponse(XDocument.Load(stream), httpWebResponse.StatusCode);
                    return;
                }

                using (var reader = new StreamReader(stream))
                {
                    var jsonData = reader.ReadToEnd();
                    response.SetResponse(jsonData, httpWebResponse.StatusCode);
                    return;
                }
            }
        }

        /// <summary>
        /// Sets only JsonData. XmlData keeps whatever it held before. The default status Unused
        /// makes IsSuccess false.
        /// </summary>
        internal static void SetResponse(this BigFixPluginResponse response, string jsondata, HttpStatusCode statusCode = HttpStatusCode.Unused)
        {
            response.JsonData = jsondata;
            response.StatusCode = statusCode;
            response.IsSuccess = response.StatusCode == HttpStatusCode.OK ||
                                 response.StatusCode == HttpStatusCode.NoContent;
        }

        /// <summary>
        /// Sets only XmlData and leaves JsonData unchanged. As with the string overload, the
        /// default status means failure.
        /// </summary>
        internal static void SetResponse(this BigFixPluginResponse response, XDocument xmldata, HttpStatusCode statusCode = HttpStatusCode.Unused)
        {
            response.XmlData = xmldata;
            response.StatusCode = statusCode;
            response.IsSuccess = response.StatusCode == HttpStatusCode.OK ||
                                 response.StatusCode == HttpStatusCode.NoContent;
        }

        internal static void SetError(this BigFixPluginResponse response, Exception exception)
        {
            response.IsSuccess = false;
            response.Error.Message = exception.Message;
            response.Error.Data = exception.Data;
            // GetBaseException walks InnerException to the innermost exception, so wrapper
            // exceptions are not kept.
            response.Error.Exception = exception.GetBaseException();
        }

        /// <summary>
        /// Overload choice is made at compile time. A WebException only reaches this method when
        /// its static type is WebException; one held in an Exception variable goes to the general
        /// overload and loses the response body.
        /// </summary>
        internal static void SetError(this BigFixPluginResponse response, WebException exception)
        {
            response.IsSuccess = false;
            response.Error.Message = exception.Message;
            if (exception.Response != null)
            {
                using (StreamReader sr = new StreamReader(exception.Response.GetResponseStream()))
                {
                    // The server's error body is appended in single quotes after the exception
                    // message, for example "message 'body'".
                    response.Error.Message += " '" + sr.ReadToEnd() + "'";
                }
            }

            response.Error.Data = exception.Data;
            response.Error.Exception = exception.GetBaseException();
        }

        internal static void SetError(this BigFixPluginResponse response, string message)
        {
            response.IsSuccess = false;
            response.Error.Message = message;
        }

        internal static bool IsSuccessful(this BigFixPluginResponse response)
        {
            // Treats a null response as a failure, so callers can check the result of a call that
            // may have returned nothing.
            return response != null && response.IsSuccess;
        }
    }
}
