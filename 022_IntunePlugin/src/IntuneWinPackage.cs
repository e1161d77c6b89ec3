/*
 * Reads a .intunewin zip for the Graph upload. From Metadata/Detection.xml it takes the names, the
 * unencrypted size and the encryption values. It also extracts the encrypted content to a file in
 * the given work folder. The zip is closed before Open returns, so only the extracted file stays
 * in use, and the caller owns deleting the work folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Graph;
using Directory = System.IO.Directory;

namespace IntunePlugin
{
    /// <summary>
    /// A .intunewin as IntuneWinConverter makes it: a zip whose Metadata/Detection.xml names the
    /// setup file, the content size and the encryption of Contents/*.intunewin, the encrypted
    /// content that is uploaded as it is.
    /// </summary>
    public class IntuneWinPackage
    {
        public string PackageFile { get; private set; }
        public string Name { get; private set; }
        public string SetupFile { get; private set; }
        public long UnencryptedContentSize { get; private set; }
        public FileEncryptionInfo EncryptionInfo { get; private set; }
        /// <summary>The encrypted content, extracted to a file of its own.</summary>
        public string EncryptedContentFile { get; private set; }

        public static IntuneWinPackage Open(string packageFile, string workFolder)
        {
            using (var zip = ZipFile.OpenRead(packageFile))
            {
                // Entries are matched by path suffix, ignoring case, so the metadata is found
                // whatever folder precedes it inside the zip.
                var detectionEntry = zip.Entries.FirstOrDefault(e => e.FullName.EndsWith("Metadata/Detection.xml", StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidDataException("The package has no Detection.xml: " + packageFile);
                XElement info;
                using (var stream = detectionEntry.Open())
                    info = XDocument.Load(stream).Root;
                var contentName = (string)info.Element("FileName");
                // The content is the entry under Contents whose name Detection.xml gives in
                // FileName.
                var contentEntry = zip.Entries.FirstOrDefault(e => e.FullName.EndsWith("Contents/" + contentName, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidDataException("The package has no content " + contentName + ": " + packageFile);

                Directory.CreateDirectory(workFolder);
                var contentFile = Path.Combine(workFolder, contentName);
                // Overwrite is on, so opening a package into the same work folder again replaces
                // the earlier copy.
                contentEntry.ExtractToFile(contentFile, true);

                var encryption = info.Element("EncryptionInfo");
                // String casts give null for a missing element. The long cast throws when
                // UnencryptedContentSize is absent, and Bytes throws when an encryption value is
                // missing or not Base64.
                return new IntuneWinPackage
                {
                    PackageFile = packageFile,
                    Name = (string)info.Element("Name"),
                    SetupFile = (string)info.Element("SetupFile"),
                    UnencryptedContentSize = (long)info.Element("UnencryptedContentSize"),
                    EncryptedContentFile = contentFile,
                    EncryptionInfo = new FileEncryptionInfo
                    {
                        EncryptionKey = Bytes(encryption, "EncryptionKey"),
                        MacKey = Bytes(encryption, "MacKey"),
                        InitializationVector = Bytes(encryption, "InitializationVector"),
                        Mac = Bytes(encryption, "Mac"),
                        ProfileIdentifier = (string)encryption.Element("ProfileIdentifier"),
                        FileDigest = Bytes(encryption, "FileDigest"),
                        FileDigestAlgorithm = (string)encryption.Element("FileDigestAlgorithm")
                    }
                };
            }
        }

        /// <summary>
        /// Decodes one Base64 child element; a missing element passes null to
        /// Convert.FromBase64String, which throws.
        /// </summary>
        private static byte[] Bytes(XElement parent, string name) => Convert.FromBase64String((string)parent.Element(name));
    }
}
