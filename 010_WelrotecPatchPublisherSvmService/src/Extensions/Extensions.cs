/*
 * Adds helpers on HTTP responses, status codes, settings and dictionaries used around SVM calls.
 * EnsureSuccessStatusCodeAsync turns a failure status into an SvmException that carries the
 * response body. A successful response is then read by ReadObjectAsync for JSON or
 * ReadObjectAsyncXml for XML; both buffer the whole body, unzip gzip, log the text and deserialize
 * it into T. FormatJsonString supplies the indented JSON that ReadObjectAsync logs. Save writes
 * the settings as JSON to the settings location and reports success as a bool instead of throwing.
 */
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Welrotec.PatchPublisher.SvmService.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// On a non-success status, the body is read first and the content disposed before the
        /// throw, so the exception holds the server's text. A success status leaves the content
        /// untouched for the reader that follows.
        /// </summary>
        public static async Task EnsureSuccessStatusCodeAsync(this HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                var errorResponseString = await response.Content.ReadAsStringAsync();
                response.Content.Dispose();
                throw new SvmException(response.StatusCode, errorResponseString);
            }
        }

        /// <summary>
        /// Returns true only for 500 and 503, so a 502 or 504 returns false.
        /// </summary>
        public static bool IsInternalServerError(this HttpStatusCode code)
        {
            return code.In(HttpStatusCode.InternalServerError, HttpStatusCode.ServiceUnavailable);
        }

        /// <summary>
        /// A null element returns false without searching. Otherwise the list is searched with
        /// default equality, so In(2, 1, 2) is true.
        /// </summary>
        public static bool In<T>(this T element, params T[] list)
        {
            return element != null && list.Contains(element);
        }

        public static Result ToResponse(this string result)
        {
            return JsonConvert.DeserializeObject<Result>(result);
        }

        /// <summary>
        /// Runs serialization and the disk write on the thread pool. An empty JSON result, or any
        /// exception (whose message is logged), returns false, so callers never see an exception
        /// from here.
        /// </summary>
        public static async Task<bool> Save(this IPatchPublisherSettings settings)
        {
            return await Task.Run(() =>
            {
                try
                {
                    var settingsInJson = new Infra.JsonService().Serialize(settings, JsonNamingStrategy.None);

                    if (string.IsNullOrEmpty(settingsInJson))
                    {
                        return false;
                    }

                    new FileService().WriteJsonToDisk(AppLocator.SettingsLocation, settingsInJson);

                    return true;
                }
                catch (Exception e)
                {
                    Logging.Logging.Logger.Error(e.Message);
                    return false;
                }
            });
        }

        /// <summary>
        /// The reply object read as T.
        /// </summary>
        public static T ConvertToData<T>(this Newtonsoft.Json.Linq.JObject data) => data == null ? default : data.ToObject<T>();

        public static async Task<T> ReadObjectAsync<T>(this HttpResponseMessage response)
        {
            var content = response?.Content;

            if (content == null)
            {
                return default(T);
            }

            // The buffer starts at the declared Content-Length, or at 4096 bytes when no length is
            // sent, and it grows past that if the body is larger.
            using (var buffer = new MemoryStream((int)(content.Headers.ContentLength ?? 4096)))
            {
                using (var stream = await content.ReadAsStreamAsync())
                {
                    // Gzip is decompressed here by hand when the Content-Encoding header lists it;
                    // any other encoding is copied as it is.
                    if (content.Headers.ContentEncoding.Contains("gzip"))
                    {
                        using (var gzipStream = new GZipStream(stream, CompressionMode.Decompress))
                        {
                            gzipStream.CopyTo(buffer);
                        }
                    }
                    else
                    {
                        stream.CopyTo(buffer);
                    }
                }

                // The rewind matters: after CopyTo the position sits at the end, and the
                // StreamReader below would read nothing. ToArray on the next line ignores the
                // position.
                buffer.Seek(0, SeekOrigin.Begin);

                string result = Encoding.UTF8.GetString(buffer.ToArray());

                // Any body whose media type lacks "json" is logged raw and rejected with
                // NotSupportedException before deserialization.
                if (!content.Headers.ContentType.MediaType.Contains("json"))
                {
                    Logging.Logging.Logger.Info(result);
                    throw new NotSupportedException("Content type " + content.Headers.ContentType.MediaType + " not supported");
                }

                Logging.Logging.Logger.Info(FormatJsonString(result));

                var serializer = Newtonsoft.Json.JsonSerializer.Create();

                using (var sr = new StreamReader(buffer))
                using (var jsonTextReader = new JsonTextReader(sr))
                {
                    return serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }

        public static async Task<T> ReadObjectAsyncXml<T>(this HttpResponseMessage response)
        {
            var content = response?.Content;

            if (content == null)
            {
                return default(T);
            }

            using (var buffer = new MemoryStream((int)(content.Headers.ContentLength ?? 4096)))
            {
                using (var stream = await content.ReadAsStreamAsync())
                {
                    if (content.Headers.ContentEncoding.Contains("gzip"))
                    {
                        using (var gzipStream = new GZipStream(stream, CompressionMode.Decompress))
                        {
                            gzipStream.CopyTo(buffer);
                        }
                    }
                    else
                    {
                        stream.CopyTo(buffer);
                    }
                }

                buffer.Seek(0, SeekOrigin.Begin);

                string result = Encoding.UTF8.GetString(buffer.ToArray());

                // Only an xml media type is parsed; any other type falls through to the default
                // value at the end.
                if (content.Headers.ContentType.MediaType.Contains("xml"))
                {
                    Logging.Logging.Logger.Info(result);

                    // Parse the XML string
                    XDocument responseDocument = XDocument.Load(new StringReader(result));
                    // Fetch the Content-Type header node.
                    var responseHeader = responseDocument.Root.Elements("headers").Elements("httpHeaders")
                         .Elements("Content-Type").FirstOrDefault();
                    // Fetch the data node.
                    var responseData = responseDocument.Root.Elements("data").FirstOrDefault();
                    //Check  If parsed XML string does not contain data node, return default values.
                    if(responseData == null)
                    {
                        return default(T);
                    }
                    // Check for the content type json
                    string contentType = responseHeader?.Value?.ToLower();
                    switch (contentType)
                    {
                        case "application/json":
                            // A JSON header turns the data text into a one-field object built from
                            // the second colon-separated segment, so "Id:42" gives
                            // package_request_id 42 and "a:7:x" gives 7. Json.NET accepts the
                            // single quotes.
                            return JsonConvert.DeserializeObject<T>("{ 'package_request_id' : " + responseData.Value.Split(':')[1] + " }");
                        default:
                            // The serializer is used to deserialize the data node of the response XML.
                            var serializer = new XmlSerializer(typeof(T));
                            using (StringReader reader = new StringReader(responseData.ToString(SaveOptions.DisableFormatting)))
                            {
                                return (T)serializer.Deserialize(reader);
                            }
                    }
                }
                return default(T);
            }
        }

        /// <summary>
        /// Parses the text and serializes it again with indentation, so {"a":1} is logged over
        /// several lines. Text that fails to parse is returned unchanged.
        /// </summary>
        public static string FormatJsonString(string data)
        {
            try
            {
                dynamic deserializeObject = JsonConvert.DeserializeObject(data);
                return JsonConvert.SerializeObject(deserializeObject, Newtonsoft.Json.Formatting.Indented);
            }
            catch (Exception)
            {
            }
            return data;
        }

        /// <summary>
        /// A missing key returns an empty string, and the catch also turns a null key or a null
        /// dictionary into an empty string instead of an exception.
        /// </summary>
        internal static string GetValueFromKey(this Dictionary<string, string> dictionary, string key)
        {
            try
            {
                return dictionary.TryGetValue(key, out string value) ? value : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
