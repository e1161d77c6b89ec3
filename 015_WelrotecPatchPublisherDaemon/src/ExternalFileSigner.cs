/*
 * Tracks packages awaiting signature, one per category GUID, and persists that list to signer.json
 * beside the Unsigned and Signed folders. BuildCab packs a cached file into a CAB under
 * Unsigned\<category>, optionally signs it in place when a digital-signature configuration allows
 * auto-signing, and records the pending entry. Signed CABs are then looked for in
 * Signed\<category>: GetNewSignedFiles and GetNewSignedFile return those that pass a trust check
 * and whose contents match the recorded names and hashes. ServerNotified marks an entry as
 * reported, CacheSignedFile copies an accepted CAB into the file cache, and RemoveTemporaryFiles
 * deletes both folders and drops the entry.
 */
using Welrotec.PatchPublisher.Core.Infra.Signing;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Daemon.Cache;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Controller.Signing;
using Welrotec.PatchPublisher.Infra;
using Welrotec.PatchPublisher.Infra.Cache;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Welrotec.PatchPublisher.Daemon
{
    // This class is used to build a CAB file for an external provider
    // to sign. Once the files have been signed,
    // the CAB file is checked to verify it's the same file (hash) and then
    // copied to Repository. just like any other downloaded file
    internal class ExternalFileSigner : PersistConfig, IFileSigner
    {
        /// <summary>
        /// These folders are static, so the test constructor with an alternate root redirects them
        /// for every instance in the process, not just the one it builds.
        /// </summary>
        static string IntermediateCabDir { get; set; } = Path.Combine(DaemonConstants.SvmSignDir, "Unsigned");
        static string FinalCabDir { get; set; } = Path.Combine(DaemonConstants.SvmSignDir, "Signed");

        readonly IServiceProvider _services;
        private readonly IPackageSigningService _signingService;
        /// <summary>
        /// Keyed by the category GUID string; this is the in-memory copy of signer.json, which
        /// BuildCab, ServerNotified and RemoveTemporaryFiles rewrite after each change.
        /// </summary>
        Dictionary<string, UnsignedFileInfo> PendingFiles = new Dictionary<string, UnsignedFileInfo>();
        /// <summary>
        /// With no signing service, BuildCab still builds the CAB but SignCabIfConfigured skips
        /// signing.
        /// </summary>
        public ExternalFileSigner(IServiceProvider services) : this(services, null, null) { }
        public ExternalFileSigner(IServiceProvider services, IPackageSigningService signingService) : this(services, null, signingService) { }

        // this constructor is for use in unit testing
        internal ExternalFileSigner(IServiceProvider services, string alternateRoot, IPackageSigningService signingService = null) : base(Path.Combine(alternateRoot ?? DaemonConstants.SvmSignDir, "signer.json"), "[]")
        {
            if (alternateRoot != null)
            {
                IntermediateCabDir = Path.Combine(alternateRoot, "Unsigned");
                FinalCabDir = Path.Combine(alternateRoot, "Signed");
            }
            _services = services;
            _signingService = signingService;
            // Persisted entries are reloaded here; a duplicate Id in signer.json makes
            // Dictionary.Add throw and the constructor fail.
            foreach (var item in LoadConfig<List<UnsignedFileInfo>>())
            {
                PendingFiles.Add(item.Id, item);
            }
        }

        /// <summary>
        /// Deletes both working folders for every pending entry with an Id, ignoring IOException
        /// per folder, then empties the in-memory list; signer.json is not rewritten here.
        /// </summary>
        protected void RemoveAll()
        {
            foreach (var pending in PendingFiles.Values)
            {
                if (!string.IsNullOrWhiteSpace(pending.Id))
                {
                    UtilityFunctions.Catching<IOException>(() => Directory.Delete(Path.Combine(IntermediateCabDir, pending.Id), true));
                    UtilityFunctions.Catching<IOException>(() => Directory.Delete(Path.Combine(FinalCabDir, pending.Id), true));
                }
            }
            PendingFiles.Clear();
        }

        internal static string IntermediateDirFor(Guid category)
        {
            // this "container directory" is needed for signing the CAB, which requires us to create the CAB file
            // with a very specific name to verify the signature
            return Path.Combine(IntermediateCabDir, category.ToString());
        }

        internal static string FinalDirFor(Guid category)
        {
            return Path.Combine(FinalCabDir, category.ToString());
        }

        /// <summary>
        /// The CAB takes the cached file's original name with its extension swapped, e.g. setup.msi
        /// gives setup.cab; with no original name it is &lt;category&gt;.cab.
        /// </summary>
        internal static string CabTitleFor(IFileCacheEntry file, Guid category)
        {
            return Path.ChangeExtension(file.OriginalName ?? category.ToString(), ".cab");
        }

        internal static string CabPathFor(IFileCacheEntry file, Guid category)
        {
            return Path.Combine(IntermediateDirFor(category), CabTitleFor(file, category));
        }

        /// <summary>
        /// Builds the CAB, attempts signing, and only then registers the entry, so a failure while
        /// packing leaves nothing pending, though the folders already created remain.
        /// </summary>
        public IPendingSignedFile BuildCab(IFileCacheEntry file, Guid category)
        {
            Logging.Logging.Logger.Info($"[FileSigner] BuildCab called for package {category}, file: {file?.OriginalName}");
            Logging.Logging.Logger.Info($"[FileSigner] Signing service available: {_signingService != null}");
            
            // find and open the file that needs to be signed, append to the dictionary
            var intermDir = IntermediateDirFor(category);
            Directory.CreateDirectory(intermDir);
            var finalDir = FinalDirFor(category);
            Directory.CreateDirectory(finalDir);
            string title = CabTitleFor(file, category);
            var path = Path.Combine(intermDir, title);
            
            Logging.Logging.Logger.Info($"[FileSigner] Creating CAB file at: {path}");
            CreateCabWithFile(path, file);
            Logging.Logging.Logger.Info($"[FileSigner] CAB file created successfully");
            
            // Automatically sign the CAB file if signing is configured
            Logging.Logging.Logger.Info($"[FileSigner] Calling SignCabIfConfigured for package {category}");
            // Signing problems are logged inside SignCabIfConfigured and never stop the build, so
            // the CAB may become pending unsigned.
            SignCabIfConfigured(path, category);
            
            var pending = new UnsignedFileInfo(category.ToString(), path, finalDir, file);
            // Add throws ArgumentException if this category is already pending, before SaveConfig
            // runs, so the stored list is unchanged; RemoveTemporaryFiles must clear the category
            // before it can be built again.
            PendingFiles.Add(category.ToString(), pending);
            SaveConfig(PendingFiles.Values);
            return pending;
        }

        /// <summary>
        /// Reads DigitalSignature.json under the common application data folder on every call and
        /// signs the CAB in place only when a configuration exists, its signing type is not None,
        /// auto-signing is enabled and a signing service was injected.
        /// </summary>
        private void SignCabIfConfigured(string cabPath, Guid packageGuid)
        {
            try
            {
                Logging.Logging.Logger.Info($"[FileSigner] Checking digital signing configuration for package {packageGuid}");
                
                // Check if digital signing is configured
                string configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PatchPublisher", "DigitalSignature.json");
                Logging.Logging.Logger.Info($"[FileSigner] Looking for digital signing config at: {configPath}");
                
                var config = Core.Settings.DigitalSignatureSettings.LoadConfiguration(configPath);
                
                if (config == null)
                {
                    Logging.Logging.Logger.Info($"[FileSigner] No digital signing configuration found for package {packageGuid}");
                    return;
                }

                if (config.SigningType == Core.Model.Signing.SigningType.None)
                {
                    Logging.Logging.Logger.Info($"[FileSigner] Digital signing disabled for package {packageGuid}");
                    return;
                }

                if (!config.AutoSignEnabled)
                {
                    Logging.Logging.Logger.Info($"[FileSigner] Auto-signing disabled for package {packageGuid}");
                    return;
                }

                if (_signingService == null)
                {
                    Logging.Logging.Logger.Info($"[FileSigner] Signing service not available, skipping signing for package {packageGuid}");
                    return;
                }

                // The async signing call below runs on the thread pool and is blocked on, keeping
                // BuildCab synchronous.
                Logging.Logging.Logger.Info($"[FileSigner] Signing CAB file: {cabPath} for package {packageGuid}");

                // Sign the CAB file using the async method
                var result = System.Threading.Tasks.Task.Run(async () => await _signingService.SignPackageAsync(cabPath, config)).GetAwaiter().GetResult();
                
                if (result.IsSuccess)
                {
                    Logging.Logging.Logger.Info($"[FileSigner] Successfully signed package {packageGuid}: {result.Message}");
                }
                else
                {
                    Logging.Logging.Logger.Info($"[FileSigner] Failed to sign package {packageGuid}: {result.Message}");
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed, so signing problems never reach
                // BuildCab's caller.
                Logging.Logging.Logger.Error($"[FileSigner] Error signing package {packageGuid}: {ex.Message}");
                Logging.Logging.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Packs only the cached file, taken from its own folder, at maximum compression and stores
        /// it under OriginalName as the alias, so the CAB entry is named after the original file
        /// rather than the cache file.
        /// </summary>
        internal static void CreateCabWithFile(string cabPath, IFileCacheEntry file)
        {
            var path = Path.GetDirectoryName(file.LocalPath);
            var names = new[] { Path.GetFileName(file.LocalPath) };
            var aliases = new[] { file.OriginalName };
            var info = new CabInfo(cabPath);
            info.PackFiles(path, names, aliases, CompressionLevel.Max, null);
        }

        /// <summary>
        /// Accepts only a CAB that sits directly in the Signed folder of some pending entry and
        /// passes the Windows trust check, then copies it into the file cache under the given
        /// category and package with a .cab name, replacing any existing entry.
        /// </summary>
        public IFileCacheEntry CacheSignedFile(string localPath, string category, Guid? packageid, string filename)
        {
            // A share path is turned into its local form when NetApi resolves it, so the folder
            // comparison below works against local FinalDir values; otherwise the path is used
            // unchanged.
            var path = Interop.NetApi.GetLocalPath(localPath) ?? localPath;
            var localDir = Path.GetDirectoryName(path);
            // With no pending entry for that exact folder the key is null and the call fails;
            // subfolders of a Signed folder do not match.
            if (PendingFiles.Where(kvp => kvp.Value.FinalDir == localDir).Select(kvp => kvp.Key).FirstOrDefault() == null)
            {
                DaemonLogger.Log.FileSourceNotAllowed(localPath, FinalCabDir);
                throw new ArgumentOutOfRangeException(nameof(localPath));
            }
            // The trust check runs on the path as given, while the copy uses the resolved local
            // path.
            if (!Interop.WinTrust.IsFileSignedAndTrusted(localPath))
            {
                DaemonLogger.Log.FileSourceNotSigned(localPath);
                throw new FileCacheException("Local file '" + localPath + "' is not signed and trusted");
            }
            var cacheService = _services.GetService<IFileCache>();
            return cacheService.CopyLocalFile(path, new FileCacheOptions(category, packageid, Path.ChangeExtension(filename, ".cab"), CacheConflict.Replace));
        }

        /// <summary>
        /// A lazy iterator: folder scans and trust checks run only as the caller enumerates, and
        /// entries already reported to the server are skipped.
        /// </summary>
        public IEnumerable<ISignedFile> GetNewSignedFiles()
        {
            foreach (var info in PendingFiles.Values)
            {
                if (info.NotifiedServer)
                    continue;

                // Every CAB in the folder is checked, so one entry can yield several signed files;
                // a missing Signed folder makes EnumerateFiles throw DirectoryNotFoundException
                // during enumeration.
                var cabPaths = Directory.EnumerateFiles(info.FinalDir, "*.cab");
                foreach (var cabPath in cabPaths)
                {
                    // Verify this is trusted.
                    if (!Interop.WinTrust.IsFileSignedAndTrusted(cabPath))
                    {
                        DaemonLogger.Log.IgnoringUntrustedSignedFile(cabPath);
                        continue;
                    }

                    // It could be in use or isn't finished yet.
                    if (CabMatchesOriginal(cabPath, info))
                    {
                        yield return new ExternalSignedFile(info, cabPath);
                    }
                    else
                    {
                        DaemonLogger.Log.SignedFileContentsAltered(cabPath);
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as GetNewSignedFiles for one category, but returns the first acceptable CAB
        /// and ignores the NotifiedServer flag; null means nothing is pending or nothing acceptable
        /// is there yet.
        /// </summary>
        public ISignedFile GetNewSignedFile(Guid category)
        {
            if (!PendingFiles.TryGetValue(category.ToString(), out var info))
            {
                DaemonLogger.Log.NoPendingFileToSign(category.ToString());
                return null;
            }

            var cabPaths = Directory.EnumerateFiles(info.FinalDir, "*.cab");
            foreach (var cabPath in cabPaths)
            {
                // Verify this is trusted.
                if (!Interop.WinTrust.IsFileSignedAndTrusted(cabPath))
                {
                    DaemonLogger.Log.IgnoringUntrustedSignedFile(cabPath);
                    continue;
                }

                // It could be in use or isn't finished yet.
                if (CabMatchesOriginal(cabPath, info))
                {
                    return new ExternalSignedFile(info, cabPath);
                }
                else
                {
                    DaemonLogger.Log.SignedFileContentsAltered(cabPath);
                }
            }

            return null;
        }

        /// <summary>
        /// Marks the entry as reported and persists it; the entry and its folders stay until
        /// RemoveTemporaryFiles.
        /// </summary>
        public void ServerNotified(ISignedFile signed)
        {
            if (!PendingFiles.TryGetValue(signed.Id, out var info))
            {
                DaemonLogger.Log.UnexpectedSignedFile(signed.Id);
            }
            else
            {
                info.NotifiedServer = true;
                SaveConfig(PendingFiles.Values);
            }
        }

        /// <summary>
        /// Compares the signed CAB with the recorded contents by entry name and hash, ignoring the
        /// CAB's own name and title. A missing or duplicated name fails at once, while hash
        /// mismatches and extra files are logged and the loop continues, so every difference is
        /// reported before returning false.
        /// </summary>
        internal static bool CabMatchesOriginal(string signedCab, UnsignedFileInfo info)
        {
            try
            {
                var cab = new CabInfo(signedCab);

                bool alteredHash = false;
                foreach (var entry in info.Content)
                {
                    var files = cab.GetFiles(entry.Name);
                    if (files.Count != 1)
                    {
                        // The original file is missing. Have to fail.
                        DaemonLogger.Log.SignedFileContentsAlteredMissing(signedCab, entry.Name);
                        return false;
                    }

                    // A hash is compared only when one was recorded, and each hash reopens the
                    // entry for its own read; the comparison is exact string equality, so the
                    // recorded hash must be in the same format as the computed one.
                    if (!string.IsNullOrWhiteSpace(entry.Sha1Hash))
                    {
                        using (var stream = cab.OpenRead(entry.Name))
                        {
                            var sha1 = UtilityFunctions.GetSha1Hash(stream);
                            if (entry.Sha1Hash != sha1)
                            {
                                DaemonLogger.Log.SignedFileContentsAlteredHash(signedCab, entry.Name, entry.Sha1Hash);
                                // The hash was lost but the file still could have kept the same contents name.
                                alteredHash = true;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(entry.Sha256Hash))
                    {
                        using (var stream = cab.OpenRead(entry.Name))
                        {
                            var sha256 = UtilityFunctions.GetSha256Hash(stream);
                            if (entry.Sha256Hash != sha256)
                            {
                                DaemonLogger.Log.SignedFileContentsAlteredHash(signedCab, entry.Name, entry.Sha256Hash);
                                // The hash was lost but the file still could have kept the same contents name.
                                alteredHash = true;
                            }
                        }
                    }
                }

                // If a file has been added.
                if (info.Content.Count < cab.GetFiles().Count)
                {
                    // More files in the CAB than recorded entries, e.g. two files against one
                    // entry, counts as altered content.
                    DaemonLogger.Log.SignedFileContentsExtra(signedCab);
                    alteredHash = true;
                }

                // We don't care if the title or file name change with the signing. Was the contents preserved?
                return !alteredHash;
            }
            catch (Microsoft.Deployment.Compression.Cab.CabException ex)
            {
                // This is fairly common if the file isn't ready yet.
                DaemonLogger.Log.SignedFileException(signedCab, ex, stackTrace: true);
                // A CAB that cannot be read, for example one still being written, is treated as
                // not matching so a later scan can try again.
                return false;
            }
        }

        /// <summary>
        /// remove all the files for the category from the intermediate cab folder.
        /// </summary>
        /// <param name="token"></param>
        public void RemoveTemporaryFiles(string token)
        {
            // The token may be a pending category key, an existing file path or an existing folder
            // path, tried in that order; a file matches an entry when its folder is the Signed
            // folder or it equals the intermediate CAB path, and a folder matches the Signed
            // folder or the intermediate CAB's folder.
            string category = null;
            if (PendingFiles.ContainsKey(token))
            {
                category = token;
            }
            else if (File.Exists(token))
            {
                var dir = Path.GetDirectoryName(token);
                category = PendingFiles.Where(kvp => kvp.Value.FinalDir == dir || kvp.Value.IntermediatePath == token).Select(kvp => kvp.Key).FirstOrDefault();
            }
            else if (Directory.Exists(token))
            {
                category = PendingFiles.Where(kvp => kvp.Value.FinalDir == token || Path.GetDirectoryName(kvp.Value.IntermediatePath) == token).Select(kvp => kvp.Key).FirstOrDefault();
            }

            // An unknown token, or a path no entry points to, returns without deleting anything or
            // touching signer.json.
            if (category == null)
                return;

            // Folders are rebuilt from the category key, matching IntermediateDirFor and
            // FinalDirFor because the key is the GUID's string form.
            var interm = Path.Combine(IntermediateCabDir, category);
            var final = Path.Combine(FinalCabDir, category);

            if (Directory.Exists(interm))
            {
                // IO and access errors during deletion are ignored, so the entry is still removed
                // and persisted even if files are left on disk.
                UtilityFunctions.Catching<IOException, UnauthorizedAccessException>(() =>
                {
                    Directory.Delete(interm, true);
                });
            }

            if (Directory.Exists(final))
            {
                UtilityFunctions.Catching<IOException, UnauthorizedAccessException>(() =>
                {
                    Directory.Delete(final, true);
                });
            }

            PendingFiles.Remove(category);
            SaveConfig(PendingFiles.Values);
        }
    }
}
