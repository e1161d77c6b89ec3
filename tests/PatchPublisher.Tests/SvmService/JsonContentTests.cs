/*
 * Checks that JsonContent serializes an object to JSON and compresses the body with no
 * compression, gzip or bzip2, setting the Content-Encoding and Content-Type headers to match. The
 * theory reads each body back through Decompress and compares it with a fixed JSON string. The
 * second test sets the static DisableCompression switch, which overrides a requested compression,
 * and resets it in a finally block.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Xunit;

namespace PatchPublisher.Tests.SvmService
{
    /// <summary>
    /// xUnit runs test classes in the same collection one after another, so the static
    /// DisableCompression switch set by one test cannot affect another test in this collection
    /// while it runs.
    /// </summary>
    [Collection("JsonContent")]
    public class JsonContentTests
    {
        private static readonly object Data = new { action = "check_in", hosts = new[] { "a", "b" } };
        /// <summary>
        /// Property order and the absence of whitespace follow the anonymous object in Data, so the
        /// bytes must match this string exactly.
        /// </summary>
        private const string Json = "{\"action\":\"check_in\",\"hosts\":[\"a\",\"b\"]}";

        [Theory]
        [InlineData(DataCompression.None, null)]
        [InlineData(DataCompression.GZip, "gzip")]
        [InlineData(DataCompression.Bz2, "bzip2")]
        public void BodyReadsBackAsTheJsonInTheChosenCompression(DataCompression compression, string encoding)
        {
            var content = new JsonContent(Data, compression);
            var body = content.ReadAsByteArrayAsync().Result;

            // With no compression the header list is empty, and joining an empty list gives "",
            // which is why a null encoding is compared as "".
            Assert.Equal(encoding ?? "", string.Join(",", content.Headers.ContentEncoding));
            Assert.Equal("application/json", content.Headers.ContentType.MediaType);
            Assert.Equal(Json, Decompress(body, compression));
        }

        [Fact]
        public void DisabledCompressionSendsPlainJson()
        {
            JsonContent.DisableCompression = true;
            try
            {
                // GZip is requested on purpose, so the test shows that the static switch wins over
                // the constructor argument.
                var content = new JsonContent(Data, DataCompression.GZip);

                Assert.Empty(content.Headers.ContentEncoding);
                Assert.Equal(Json, Encoding.UTF8.GetString(content.ReadAsByteArrayAsync().Result));
            }
            finally
            {
                JsonContent.DisableCompression = false;
            }
        }

        /// <summary>
        /// Wraps the raw body in the decompressor that matches the compression. For None the
        /// MemoryStream is read as it is, and disposing the reader also closes the wrapped streams.
        /// </summary>
        private static string Decompress(byte[] body, DataCompression compression)
        {
            Stream stream = new MemoryStream(body);
            if (compression == DataCompression.GZip) stream = new GZipStream(stream, CompressionMode.Decompress);
            if (compression == DataCompression.Bz2) stream = new BZip2InputStream(stream);
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
