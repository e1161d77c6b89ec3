using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// ReSharper disable once CheckNamespace
namespace Welrotec.PatchPublisher.Daemon.HttpClientExtensions
{
    internal static class ExtensionMethods
    {
        public static async Task<T> ReadObjectAsync<T>(this HttpResponseMessage response)
        {
            var content = response.Content;
            if (content == null)
            {
                return default;
            }

            // The buffer is pre-sized from Content-Length, or 4096 bytes when that header is
            // absent. The cast to int assumes the body fits in an int.
            using (var buffer = new System.IO.MemoryStream((int)(content.Headers.ContentLength ?? 4096L)))
            {
                using (var stream = await content.ReadAsStreamAsync())
                {
                    if(content.Headers.ContentEncoding.Contains("gzip"))
                    {
                        using (var gzip = new GZipStream(stream, CompressionMode.Decompress))
                        {
                            gzip.CopyTo(buffer);
                        }
                    }
                    else
                    {
                        stream.CopyTo(buffer);                        
                    }
                }

                buffer.Seek(0, System.IO.SeekOrigin.Begin);

                var json = Encoding.UTF8.GetString(buffer.ToArray());
                // The body is read and logged before the media type is checked, so non-JSON
                // replies are still visible in the log. A missing Content-Type header is not JSON
                // either.
                if (content.Headers.ContentType?.MediaType.Contains("json") != true)
                {
                    DaemonLogger.Log.HttpContent(json);
                    throw new System.NotSupportedException("Content type " + content.Headers.ContentType?.MediaType + " not supported");
                }

                DaemonLogger.Log.HttpContent(Serialization.JsonUtility.FormatJsonString(json));

                var jsonSerializer = JsonSerializer.Create();
                using (var sr = new System.IO.StreamReader(buffer))
                using (var jr = new JsonTextReader(sr))
                {
                    return jsonSerializer.Deserialize<T>(jr);
                }
            }
        }

        /// <summary>
        /// Reads an error reply's body as ReadObjectAsync does, which logs it; a body that is
        /// empty or not JSON gives default instead of an exception.
        /// </summary>
        private static async Task<T> ReadErrorBodyAsync<T>(this HttpResponseMessage response)
        {
            try
            {
                return await response.ReadObjectAsync<T>();
            }
            catch (System.Exception e) when (e is System.NotSupportedException || e is JsonException)
            {
                return default;
            }
        }

        public static async Task VerifyStatus(this HttpResponseMessage response, string message)
        {
            if (!response.IsSuccessStatusCode)
            {
                // A 410 Gone logs the required version and then still throws SvmApiException
                // below. Only a 401 throws the authentication exception instead. A body that is
                // empty or not JSON is logged by the read and leaves the status to decide.
                if (response.StatusCode == HttpStatusCode.Gone)
                {
                    var daemonStatus = await response.ReadErrorBodyAsync<GoneResponse>();

                    DaemonLogger.Log.DaemonObsolete(daemonStatus.RequiresVersion?.ToString());
                }
                else
                {
                    // The error body is read only so it gets logged; its value is discarded.
                    _ = await response.ReadErrorBodyAsync<JToken>();

                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new Model.SvmApiAuthenticationException($"{(int)response.StatusCode} {response.StatusCode} loading {message}");
                    }
                }
                
                throw new Model.SvmApiException($"{(int)response.StatusCode} {response.StatusCode} loading {message}");
            }
        }
    }
}
