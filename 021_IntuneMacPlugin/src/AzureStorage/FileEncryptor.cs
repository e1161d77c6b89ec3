using System.IO;
using System.Security.Cryptography;
using Microsoft.Graph;

namespace IntuneMacPlugin.AzureStorage
{
    /// <summary>
    /// Encrypts a content file as Intune takes it ("ProfileVersion1"): AES-256-CBC with PKCS7 under a
    /// new random key and IV; the file written is HMAC-SHA256 (32 bytes, keyed with a new random MAC
    /// key, over IV and cipher text), then the IV (16 bytes), then the cipher text. The returned info
    /// holds the keys, the MAC and the SHA-256 digest of the plain file.
    /// </summary>
    public class FileEncryptor
    {
        public const string ProfileIdentifier = "ProfileVersion1";
        private const int MacLength = 32;

        public FileEncryptionInfo EncryptFile(string sourceFile, string targetFile)
        {
            var key = RandomBytes(32);
            var macKey = RandomBytes(32);
            var iv = RandomBytes(16);
            using (var aes = Aes.Create())
            using (var source = System.IO.File.OpenRead(sourceFile))
            using (var target = new FileStream(targetFile, FileMode.Create, FileAccess.ReadWrite))
            {
                aes.Key = key;
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                target.Write(new byte[MacLength], 0, MacLength);
                target.Write(iv, 0, iv.Length);
                using (var encryptor = aes.CreateEncryptor())
                using (var crypto = new CryptoStream(new NonClosingStream(target), encryptor, CryptoStreamMode.Write))
                {
                    source.CopyTo(crypto);
                }

                byte[] mac;
                target.Position = MacLength;
                using (var hmac = new HMACSHA256(macKey))
                    mac = hmac.ComputeHash(target);
                target.Position = 0;
                target.Write(mac, 0, mac.Length);

                source.Position = 0;
                byte[] digest;
                using (var sha = SHA256.Create())
                    digest = sha.ComputeHash(source);

                return new FileEncryptionInfo
                {
                    EncryptionKey = key,
                    MacKey = macKey,
                    InitializationVector = iv,
                    Mac = mac,
                    ProfileIdentifier = ProfileIdentifier,
                    FileDigest = digest,
                    FileDigestAlgorithm = "SHA256"
                };
            }
        }

        private static byte[] RandomBytes(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return bytes;
        }

        /// <summary>Lets the CryptoStream flush its final block without closing the file under it.</summary>
        private sealed class NonClosingStream : Stream
        {
            private readonly Stream inner;
            public NonClosingStream(Stream inner) => this.inner = inner;
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => inner.Length;
            public override long Position { get => inner.Position; set => inner.Position = value; }
            public override void Flush() => inner.Flush();
            public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => inner.Write(buffer, offset, count);
        }
    }
}
