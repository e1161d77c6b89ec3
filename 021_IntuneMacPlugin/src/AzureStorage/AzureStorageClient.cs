/*
 * Uploads a local file as a block blob in chunks of at most 4 MiB. Each chunk is sent as a block
 * under an id built from its index. A final block-list request then commits the blocks in upload
 * order. Every request goes through PutAsync, which sets the block-blob header and throws with the
 * status and body of any failed response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace IntuneMacPlugin.AzureStorage
{
    /// <summary>
    /// Uploads a file to the blob that a SAS address names, as Azure Storage takes a block blob: one
    /// Put Block per chunk, then Put Block List with the blocks in order.
    /// </summary>
    public static class AzureStorageClient
    {
        public const int ChunkSize = 4 * 1024 * 1024;
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromMinutes(10) };

        public static async Task UploadFileToAzureStorageAsync(string azureStorageUri, string filePath)
        {
            if (string.IsNullOrEmpty(azureStorageUri))
                throw new ArgumentException("No storage address to upload to.", nameof(azureStorageUri));
            // A SAS address already has a query string, so the extra parameters are added with &
            // and not a second ?.
            var separator = azureStorageUri.Contains("?") ? "&" : "?";
            var blockIds = new List<string>();
            // One buffer is reused for every chunk. This works because each PutAsync is awaited
            // before the next ReadChunk overwrites the buffer.
            var buffer = new byte[ChunkSize];
            using (var file = System.IO.File.OpenRead(filePath))
            {
                int read;
                while ((read = ReadChunk(file, buffer)) > 0)
                {
                    // The index is padded to four digits, so every id has the same length, which
                    // Azure requires within one blob, and ids are unique per upload.
                    var blockId = Convert.ToBase64String(Encoding.ASCII.GetBytes(blockIds.Count.ToString("0000")));
                    var content = new ByteArrayContent(buffer, 0, read);
                    // The base64 id can contain "+", "/" and "=", so it is escaped before it goes
                    // into the query string.
                    await PutAsync($"{azureStorageUri}{separator}comp=block&blockid={Uri.EscapeDataString(blockId)}", content).ConfigureAwait(false);
                    blockIds.Add(blockId);
                }
            }

            // Latest commits the most recently uploaded block with each id. An empty file gives an
            // empty list and so an empty blob.
            var blockList = "<?xml version=\"1.0\" encoding=\"utf-8\"?><BlockList>" +
                            string.Concat(blockIds.Select(id => $"<Latest>{id}</Latest>")) + "</BlockList>";
            await PutAsync($"{azureStorageUri}{separator}comp=blocklist", new StringContent(blockList, Encoding.UTF8, "application/xml")).ConfigureAwait(false);
        }

        private static int ReadChunk(Stream stream, byte[] buffer)
        {
            var total = 0;
            int read;
            // Stream.Read may return fewer bytes than asked, so reading continues until the chunk
            // is full or the stream ends. Only the last chunk can be short, and 0 means the end of
            // the file.
            while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
                total += read;
            return total;
        }

        private static async Task PutAsync(string uri, HttpContent content)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Put, uri) { Content = content })
            {
                // The blob-type header is sent on the block and block-list requests alike.
                request.Headers.Add("x-ms-blob-type", "BlockBlob");
                using (var response = await Http.SendAsync(request).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // Trim drops the trailing space left when the error body is empty.
                        throw new InvalidOperationException($"Upload to Azure storage failed: {(int)response.StatusCode} {response.ReasonPhrase} {body}".Trim());
                    }
                }
            }
        }
    }
}
