using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.BZip2;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core.Model.Enum;

namespace Welrotec.PatchPublisher.Core.Extensions
{
    /// <summary>
    /// A request body that holds an object as JSON, compressed as the caller picks (GZip or BZip2,
    /// named in Content-Encoding) unless DisableCompression is set.
    /// </summary>
    public class JsonContent : HttpContent
    {
        /// <summary>
        /// Set once a server refuses compressed bodies; from then on every body goes uncompressed.
        /// </summary>
        public static bool DisableCompression { get; set; }

        private readonly string json;
        private readonly DataCompression compression;

        public JsonContent(object data, DataCompression compression = DataCompression.None)
        {
            json = JsonConvert.SerializeObject(data);
            this.compression = DisableCompression ? DataCompression.None : compression;
            Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
            if (this.compression != DataCompression.None)
            {
                Headers.ContentEncoding.Add(this.compression == DataCompression.GZip ? "gzip" : "bzip2");
            }
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            switch (compression)
            {
                case DataCompression.GZip:
                    using (var gzip = new GZipStream(stream, CompressionMode.Compress, leaveOpen: true))
                        await gzip.WriteAsync(bytes, 0, bytes.Length);
                    break;
                case DataCompression.Bz2:
                    using (var bzip2 = new BZip2OutputStream(stream) { IsStreamOwner = false })
                        await bzip2.WriteAsync(bytes, 0, bytes.Length);
                    break;
                default:
                    await stream.WriteAsync(bytes, 0, bytes.Length);
                    break;
            }
        }

        protected override bool TryComputeLength(out long length)
        {
            length = Encoding.UTF8.GetByteCount(json);
            return compression == DataCompression.None;
        }

        /// <summary>
        /// A retry sends the same content again (HttpClientWrapper), so a send that disposes it
        /// must leave it sendable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        public override string ToString() => json;
    }
}
