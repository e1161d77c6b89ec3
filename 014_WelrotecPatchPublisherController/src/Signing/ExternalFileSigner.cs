using System.Collections.Generic;
using System.IO;
using System.Linq;

using Welrotec.PatchPublisher.Controller.Extensions;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Infra;

using Interop;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;

namespace Welrotec.PatchPublisher.Controller.Signing
{
    /// <summary>
    /// Implements the IFileSigner interface working with the SVMPatch external signer:
    /// Reads and writes cabs with the contents of the files to sign.
    /// </summary>
    public class ExternalFileSigner : PersistConfig, IFileSigner
    {
        /// <summary>
        /// Files being sent to the signer sorted by guid.
        /// </summary>
        private Dictionary<string, UnsignedFileInfo> PendingFiles = new Dictionary<string, UnsignedFileInfo>();

        /// <summary>
        /// Intermediate Dir, for input/output of pending signing requests.
        /// </summary>
        private static string IntermediateCabDir { get; set; } = Path.Combine(SignConstants.SvmSignDir, "Unsigned");

        /// <summary>
        /// Final Dir, for cabs of successfully signed files.
        /// </summary>
        private static string FinalCabDir { get; set; } = Path.Combine(SignConstants.SvmSignDir, "Signed");

        /// <summary>
        /// Initializes a ExternalFileSigner instance and loads the pending signing requests.
        /// </summary>
        /// <param name="alternateRoot">Path to be used as root for Signer Dirs instead of actual Svm Dir. Used for testing</param>
        internal ExternalFileSigner(string alternateRoot = null) : base(Path.Combine(alternateRoot ?? SignConstants.SvmSignDir, "signer.json"), "[]")
        {
            // For the sign tests
            if(alternateRoot != null)
            {
                // These directories are static, so an alternate root changes them for every
                // instance created afterwards.
                IntermediateCabDir = Path.Combine(alternateRoot, "Unsigned");
                FinalCabDir = Path.Combine(alternateRoot, "Signed");
            }

            // Restores the pending requests saved by SaveConfig. A duplicate Id in the file makes
            // Dictionary.Add throw.
            foreach (UnsignedFileInfo unsignFile in LoadConfig<List<UnsignedFileInfo>>())
            {
                PendingFiles.Add(unsignFile.Id, unsignFile);
            }
        }

        #region Directory functions

        internal static string IntermediateDirFor(System.Guid category)
        {
            return Path.Combine(IntermediateCabDir, category.ToString());
        }

        internal static string FinalDirFor(System.Guid category)
        {
            return Path.Combine(FinalCabDir, category.ToString());
        }

        internal static string CabTitleFor(IFileCacheEntry file, System.Guid category)
        {
            // When OriginalName is null, the category guid becomes the cab name.
            return Path.ChangeExtension(file.OriginalName ?? category.ToString(), ".cab");
        }

        internal static string CabPathFor(IFileCacheEntry file, System.Guid category)
        {
            return Path.Combine(IntermediateDirFor(category), CabTitleFor(file, category));
        }

        #endregion

        /// <summary>
        /// Creates the file to sign, along with its dependencies.
        /// </summary>
        /// <param name="file">The file(s) to sign.</param>
        /// <param name="category">The category of the signed.</param>
        public IPendingSignedFile BuildCab(IFileCacheEntry file, System.Guid category)
        {
            string inputDir = IntermediateDirFor(category);
            // Both directories are created up front so the external signer finds its output folder
            // in place.
            Directory.CreateDirectory(inputDir);
            
            string outputDir = FinalDirFor(category);
            Directory.CreateDirectory(outputDir);

            string cabTitle = CabTitleFor(file, category);

            string cabPath = Path.Combine(inputDir, cabTitle);
            CreateCabWithFile(cabPath, file);

            UnsignedFileInfo unsignedInfo = new UnsignedFileInfo(category.ToString(), cabPath, outputDir, file);
            // The category guid is the dictionary key. Building a second cab for a category that
            // is still pending throws ArgumentException, after the cab has already been written.
            PendingFiles.Add(category.ToString(), unsignedInfo);
            // The pending list is written to disk right away so that requests survive a restart.
            SaveConfig(PendingFiles.Values);
            
            return unsignedInfo;
        }

        internal static void CreateCabWithFile(string cabPath, IFileCacheEntry file)
        {
            CabInfo cab = new CabInfo(cabPath);
            // The file is stored under OriginalName rather than its local cache name.
            // CabMatchesOriginal later looks entries up by these names.
            cab.PackFiles(Path.GetDirectoryName(file.LocalPath), new string[] { Path.GetFileName(file.LocalPath) }, new string[] { file.OriginalName }, CompressionLevel.Max, null);
        }

        /// <summary>
        /// For the external signer there's nothing to cache.
        /// </summary>
        public IFileCacheEntry CacheSignedFile(string localPath, string category, System.Guid? packageid, string filename)
        {
            return null;
        }

        /// <summary>
        /// Detect files needed to be sent to the server, to be notified the signer has finished. This can be seen as
        /// the callback from the Signer.
        /// No file caching happens.
        /// </summary>
        /// <returns>Files to process calling the server</returns>
        public IEnumerable<ISignedFile> GetNewSignedFiles()
        {
            // Enumeration is lazy. Calling ServerNotified or RemoveTemporaryFiles while iterating
            // changes the collections being read.
            foreach (UnsignedFileInfo info in PendingFiles.Values)
            {
                if (!info.NotifiedServer)
                {   // this file isn't in the server yet
                    foreach (string cabFile in Directory.EnumerateFiles(info.FinalDir, "*.cab"))
                    {   // look for signed cabs
                        // A cab is accepted only if it carries a trusted signature and its
                        // contents match the original request.
                        if (WinTrust.IsFileSignedAndTrusted(cabFile) && CabMatchesOriginal(cabFile, info))
                        {
                            yield return new ExternalSignedFile(info, cabFile);
                        }
                    }
                }
            }
        }

        public ISignedFile GetNewSignedFile(System.Guid category)
        {
            if (!PendingFiles.TryGetValue(category.ToString(), out UnsignedFileInfo unsignedInfo))
            {
                return null;
            }
            foreach (string cabFile in Directory.EnumerateFiles(unsignedInfo.FinalDir, "*.cab"))
            {   // look for signed cabs
                if (WinTrust.IsFileSignedAndTrusted(cabFile) && CabMatchesOriginal(cabFile, unsignedInfo))
                {
                    return new ExternalSignedFile(unsignedInfo, cabFile);
                }
            }
            return null;
        }

        public void ServerNotified(ISignedFile signed)
        {
            // An unknown Id is ignored. Nothing is saved in that case.
            if (!PendingFiles.TryGetValue(signed.Id, out UnsignedFileInfo unsignedInfo))
            {
                return;
            }
            unsignedInfo.NotifiedServer = true;
            SaveConfig(PendingFiles.Values);
        }

        /// <summary>
        /// Each expected entry must occur exactly once and match any stored hash. An empty hash
        /// skips that check. Extra files in the cab count as a mismatch, and an unreadable cab
        /// returns false.
        /// </summary>
        internal static bool CabMatchesOriginal(string signedCab, UnsignedFileInfo info)
        {
            try
            {
                bool hashDiff = false;
                CabInfo ci = new CabInfo(signedCab);
                foreach (ArchiveContentInfo content in info.Content)
                {  // should match one and only one file in cab.
                    if (ci.GetFiles(content.Name).Count != 1)
                    {
                        return false;
                    }
                    // GetHash disposes the stream it is given, so each hash opens its own stream.
                    if (!string.IsNullOrWhiteSpace(content.Sha1Hash) && content.Sha1Hash != FileExtensions.GetSha1Hash(ci.OpenRead(content.Name)))
                    {   // hash mismatch for the file in cab.
                        hashDiff = true;
                    }
                    if (!string.IsNullOrWhiteSpace(content.Sha256Hash) && content.Sha256Hash != FileExtensions.GetSha256Hash(ci.OpenRead(content.Name)))
                    {   // hash mismatch for the file in cab.
                        hashDiff = true;
                    }
                }
                // A count larger than the expected entries means unrequested files were added.
                if (info.Content.Count < ci.GetFiles().Count)
                {   // a new file appeared in the cab?
                    hashDiff = true;
                }
                return !hashDiff;
            }
            catch (CabException)
            {
                return false;
            }
        }

        /// <param name="token">Either the guid or the path of the file being processed</param>
        public void RemoveTemporaryFiles(string token)
        {
            // The token is resolved in order: as a pending key, then as an existing file (a signed
            // cab in FinalDir or the intermediate cab), then as a directory. If nothing matches,
            // nothing changes.
            string guid = null;
            if (PendingFiles.ContainsKey(token))
            {
                guid = token;
            }
            else if (File.Exists(token))
            {
                string parent = Path.GetDirectoryName(token);
                guid = PendingFiles
                    .Where(kvp => kvp.Value.FinalDir == parent || kvp.Value.IntermediatePath == token)
                    .Select(kvp => kvp.Key)
                    .FirstOrDefault();
            }
            else if (Directory.Exists(token))
            {
                guid = PendingFiles
                    .Where(kvp => kvp.Value.FinalDir == token || Path.GetDirectoryName(kvp.Value.IntermediatePath) == token)
                    .Select(kvp => kvp.Key)
                    .FirstOrDefault();
            }
            if (guid == null)
            {
                return;
            }
            // Only the bookkeeping entry is removed. No files on disk are deleted here.
            PendingFiles.Remove(guid);
            SaveConfig(PendingFiles.Values);
        }
    }
}
