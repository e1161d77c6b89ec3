using System;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welrotec.PatchPublisher.Logging.Events;

namespace Welrotec.PatchPublisher.Logging
{
    internal static class Constants
    {
        /// <summary>
        /// The angle-bracket segment is replaced by the matching Environment.SpecialFolder path in
        /// ResolveSpecialFolder, so this value must go through it before use.
        /// </summary>
        public static readonly string DefaultLogFile = string.Join("\\", new[] { "<CommonApplicationData>", "Welrotec Software", "SVM Patch", "patchpublisher.log" });
    }

    public class JsonService
    {
        private const int Keysize = 256;
        // This constant determines the number of iterations for the password bytes generation function.
        private const int DerivationIterations = 1000;
        public const string EMPTY_VERSION = "0.0.0.0";
        private const string JsonSalt = "PatchPublisherSettings";

        internal static string GetUiLogFileFromSettings()
        {
            try
            {
                dynamic settingsFile = GetSettingsFromFile();

                if (settingsFile == null)
                {
                    // The resolved value is discarded here, so a null settings object falls
                    // through to the next line, whose member access throws and lands in the catch,
                    // which returns the default.
                    ResolveSpecialFolder(Constants.DefaultLogFile);
                }

                string logFile = settingsFile.log_file.ToString();
                // An empty log_file entry also falls back to the default path.
                return !string.IsNullOrEmpty(logFile) ? ResolveSpecialFolder(logFile) : ResolveSpecialFolder(Constants.DefaultLogFile);
            }
            catch
            {
                // return the default log file
                return ResolveSpecialFolder(Constants.DefaultLogFile);
            }
        }

        /// <summary>
        /// Returns the configured log level as an EventLevel number; any missing file, parse
        /// failure or non-numeric log_level gives Verbose, the most detailed level.
        /// </summary>
        internal static int GetLogLevel()
        {
            try
            {
                dynamic settingsFile = GetSettingsFromFile();

                if (settingsFile == null)
                {
                    return (int)EventLevel.Verbose;
                }
                return settingsFile.log_level;
            }
            catch
            {
                return (int)EventLevel.Verbose;
            }
        }

        /// <summary>
        /// Returns the parsed settings as a JObject, or null when the file is absent, empty,
        /// undecryptable or unparsable; callers treat null as "use defaults".
        /// </summary>
        internal static dynamic GetSettingsFromFile()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patchpublisher.json");
            // The upgrade file is looked up next to the parent of the working directory, not the
            // application base directory, so the two can disagree when launched from elsewhere.
            var parent = Directory.GetParent(Environment.CurrentDirectory);
            var upgradePath = Path.Combine(parent.FullName, "support\\upgrade.json");

            if (!File.Exists(path))
            {
                return null;
            }

            var content = File.ReadAllText(path);

            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            try
            {
                var upgradeProductVersion = GetUpgradeProductVersion(upgradePath);
                // from upgrade product version 6.1 onward the settings files are encrypted.
                if (upgradeProductVersion.Major == 6 && upgradeProductVersion.Minor > 0 || IsFileEncrypted(path))
                {
                    // IsFileEncrypted already decrypted once to test, so encrypted files are
                    // decrypted twice per read.
                    content = Decrypt(content, JsonSalt);
                }

                // in the middle of the upgrade if the application launch then return null.
                if (string.IsNullOrEmpty(content))
                {
                    return null;
                }

                return JObject.Parse(content);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A path starting with '&lt;' has each "&lt;Name&gt;" segment swapped for that special
        /// folder, e.g. "&lt;CommonApplicationData&gt;\a\b.log" becomes the common data folder
        /// joined with "a" and "b.log". Unknown names stay as written.
        /// </summary>
        private static string ResolveSpecialFolder(string logFile)
        {
            if (string.IsNullOrWhiteSpace(logFile))
            {
                logFile = Constants.DefaultLogFile;
            }

            if (!logFile.StartsWith("<"))
            {
                return logFile;
            }

            // Splitting on both separators lets settings use either slash; an empty segment from a
            // doubled slash is skipped before part[0].
            var parts = logFile.Split(new[] { '/', '\\' });
            for (int i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                if (part.Length > 0 && part[0] == '<' && part[part.Length - 1] == '>'
                    && Enum.TryParse(part.Substring(1, part.Length - 2), out Environment.SpecialFolder folder))
                {
                    parts[i] = Environment.GetFolderPath(folder);
                }
            }

            return Path.Combine(parts);
        }

        /// <summary>
        /// Expects Base64 of salt (32 bytes), IV (32 bytes) and ciphertext; the key is PBKDF2 of
        /// passPhrase over that salt. Wrong key or corrupt input throws, which IsFileEncrypted
        /// relies on.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }

            // Get the complete stream of bytes that represent:
            // [32 bytes of Salt] + [32 bytes of IV] + [n bytes of CipherText]
            var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            // Get the saltbytes by extracting the first 32 bytes from the supplied cipherText bytes.
            var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
            // Get the IV bytes by extracting the next 32 bytes from the supplied cipherText bytes.
            var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
            // Get the actual cipher text bytes by removing the first 64 bytes from the cipherText string.
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((Keysize / 8) * 2).Take(cipherTextBytesWithSaltAndIv.Length - ((Keysize / 8) * 2)).ToArray();

            using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
            {
                var keyBytes = password.GetBytes(Keysize / 8);
                using (var symmetricKey = new RijndaelManaged())
                {
                    // A 256-bit block size needs RijndaelManaged and matches the 32-byte IV;
                    // standard AES cannot read this data.
                    symmetricKey.BlockSize = 256;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;
                    using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes))
                    {
                        using (var memoryStream = new MemoryStream(cipherTextBytes))
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                // Padding makes plaintext no longer than the ciphertext, so this
                                // buffer is large enough; only decryptedByteCount bytes are
                                // decoded.
                                var plainTextBytes = new byte[cipherTextBytes.Length];
                                var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                memoryStream.Close();
                                cryptoStream.Close();
                                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            }
                        }
                    }
                }
            }
        }

        public static Version GetUpgradeProductVersion(string upgradePath)
        {
            try
            {
                var upgradeSettings = ReadFileFromDisk(upgradePath);

                if(string.IsNullOrEmpty(upgradeSettings))
                {
                    return new Version(EMPTY_VERSION);
                }

                return new Version(JsonConvert.DeserializeObject<UpgradeSettings>(upgradeSettings).UpgradeProductVersion);
            }
            catch
            {
                return new Version(EMPTY_VERSION);
            }
        }

        /// <summary>
        /// Returns the string by reading from the given file.
        /// </summary>
        public static string ReadFileFromDisk(string path)
        {
            try
            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                using (var stream = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    return stream.ReadToEnd();
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Treats the file as encrypted exactly when Decrypt succeeds; plain JSON fails Base64
        /// decoding and returns false.
        /// </summary>
        public static bool IsFileEncrypted(string settingsFile)
        {
            try
            {
                var fileContents = ReadFileFromDisk(settingsFile);

                if (string.IsNullOrEmpty(fileContents))
                {
                    return false;
                }

                // Try to decrypt the file if the decryption is successful return true or return false
                Decrypt(fileContents, JsonSalt);

                return true;
            }
            catch
            {
                // if the decryption throws an error then return false
                return false;
            }
        }
    }

    // This class stores the upgrade.json file contents.
    public class UpgradeSettings
    {
        [JsonProperty("product_version")]
        public string UpgradeProductVersion { get; set; }
        [JsonProperty("last_modified_date")]
        public string LastModifiedDate { get; set; }
    }

    public static class LogFileHelper
    {
        public static void RenameUiLogFileWithTimestamp(string logFile)
        {
            if (!string.IsNullOrEmpty(logFile) && File.Exists(logFile))
            {
                var directory = Path.GetDirectoryName(logFile);
                var extension = Path.GetExtension(logFile);
                // Minute precision means two renames within the same minute collide and File.Move
                // throws because the target exists.
                var nameWithTimestamp = $"{Path.GetFileNameWithoutExtension(logFile)}_{DateTime.Now:yyyy-MM-dd_HH-mm}{extension}";
                var newLogName = Path.Combine(directory, nameWithTimestamp);

                File.Move(logFile, newLogName);
            }
        }

        /// <summary>
        /// Moves the log to its backup name; when a backup of that name already exists, the log is
        /// appended to it instead.
        /// </summary>
        public static void MoveToBackup(string logFile, string backupPath)
        {
            if (File.Exists(backupPath))
            {
                File.AppendAllText(backupPath, File.ReadAllText(logFile));
                File.Delete(logFile);
            }
            else
            {
                File.Move(logFile, backupPath);
            }
        }
    }
}
