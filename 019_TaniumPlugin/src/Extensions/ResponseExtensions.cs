/*
 * Fills a Response from either kind of HTTP response or from an exception. Both HTTP overloads end
 * in the string or XDocument SetResponse, which store the body and status and decide success. The
 * SetError overloads clear success and record the message and, except for the string overload, the
 * data and innermost exception. IsSuccessful is the check that also accepts a null response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;

namespace TaniumPlugin.Extensions
{
    internal static class ResponseExtensions
    {
        /// <summary>
        /// Any status other than 200 stores an empty body without reading the stream, and a 204
        /// still counts as success through the string overload. For 200, an XML content type is
        /// parsed into XmlData; anything else is read as text, logged as formatted JSON and stored
        /// in JsonData.
        /// </summary>
        internal static void SetResponse(this Response response, HttpWebResponse httpWebResponse, HttpMethod httpMethod)
        {
            TaniumSystemLogger.Log.HttpResponse?.Invoke(httpWebResponse);
            if (httpWebResponse.StatusCode != HttpStatusCode.OK)
            {
                response.SetResponse("", httpWebResponse.StatusCode);
                return;
            }
            using (var stream = httpWebResponse.GetResponseStream())
            {
                if (httpWebResponse.ContentType.StartsWith(Constants.UriConstants.AcceptTypeXml))
                {                    
                    response.SetResponse(XDocument.Load(stream), httpWebResponse.StatusCode);                   
                }
                else
                {
                    using (var reader = new StreamReader(stream))
                    {
                        var responseValue = reader.ReadToEnd();
                        TaniumSystemLogger.Log.HttpContent?.Invoke(Helpers.Utilities.FormatJsonString(responseValue), httpMethod);
                        response.SetResponse(responseValue, httpWebResponse.StatusCode);
                    }
                }
            }
        }

        internal static void SetResponse(this Response response, HttpResponseMessage httpResponseMessage, HttpMethod httpMethod)
        {
            // Disposes the content after reading it. .Result blocks the calling thread until the
            // body is read, and unlike the HttpWebResponse overload this one stores the body for
            // every status.
            using (httpResponseMessage.Content)
            {
                var responseValue = httpResponseMessage.Content.ReadAsStringAsync().Result;
                response.SetResponse(responseValue, httpResponseMessage.StatusCode);
            }
        }


        /// <summary>
        /// Success means exactly 200 or 204; the default status Unused never counts as success.
        /// </summary>
        internal static void SetResponse(this Response response, String jsondata, System.Net.HttpStatusCode statusCode = System.Net.HttpStatusCode.Unused)
        {
            response.JsonData = jsondata;
            response.StatusCode = statusCode;
            response.IsSuccess = response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent;
        }
        internal static void SetResponse(this Response response, XDocument xmldata, System.Net.HttpStatusCode statusCode = System.Net.HttpStatusCode.Unused)
        {
            response.XmlData = xmldata;
            response.StatusCode = statusCode;
            response.IsSuccess = response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.NoContent;
        }

        /// <summary>
        /// Error must already exist on the response; GetBaseException records the innermost
        /// exception.
        /// </summary>
        internal static void SetError(this Response response, Exception exception)
        {
            response.IsSuccess = false;
            response.Error.Message = exception.Message;
            response.Error.Data = exception.Data;
            response.Error.Exception = exception.GetBaseException();
        }

        internal static void SetError(this Response response, System.Net.WebException exception)
        {
            response.IsSuccess = false;
            response.Error.Message = exception.Message;
            if (exception.Response != null)
            {
                // A JSON object body adds its "message" field; any other body adds nothing.
                try
                {
                    // When the JSON object has no message field, the indexer gives null and only a
                    // trailing space is appended.
                    response.Error.Message += String.Format(" {0}", JObject.Parse(new StreamReader(exception.Response.GetResponseStream()).ReadToEnd())["message"]);
                }
                catch (JsonReaderException)
                {
                }
            }
            response.Error.Data = exception.Data;
            response.Error.Exception = exception.GetBaseException();
        }

        /// <summary>
        /// Only the message is set; Error.Data and Error.Exception keep whatever they held before.
        /// </summary>
        internal static void SetError(this Response response, String message)
        {
            response.IsSuccess = false;
            response.Error.Message = message;
        }

        /// <summary>
        /// A null response counts as a failure.
        /// </summary>
        internal static bool IsSuccessful(this Response response)
        {
            return response != null && response.IsSuccess;
        }
    }
}
