using Welrotec.PatchPublisher.Core.Model.Signing;
using static Welrotec.PatchPublisher.Logging.Logging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Welrotec.PatchPublisher.Core.Settings
{
    /// <summary>
    /// Manager for Digital Signature configuration settings
    /// </summary>
    public static class DigitalSignatureSettings
    {
        /// <summary>
        /// Save signing configuration to settings file
        /// </summary>
        /// <param name="config">Signing configuration to save</param>
        /// <param name="filePath">Path to settings file</param>
        public static void SaveConfiguration(SigningConfiguration config, string filePath)
        {
            Logger.Info($"[DigitalSignatureSettings] Saving configuration to: {filePath}");
            
            if (config == null)
            {
                Logger.Error($"[DigitalSignatureSettings] Configuration is null");
                throw new ArgumentNullException(nameof(config));
            }

            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.Error($"[DigitalSignatureSettings] File path is null or empty");
                throw new ArgumentNullException(nameof(filePath));
            }

            Logger.Info($"[DigitalSignatureSettings] Cloning configuration - SigningType: {config.SigningType}, AutoSign: {config.AutoSignEnabled}");
            
            // Clone to avoid modifying the original
            var configToSave = config.Clone();

            // Encrypt PFX password before saving
            if (!string.IsNullOrWhiteSpace(configToSave.PfxPassword))
            {
                Logger.Info($"[DigitalSignatureSettings] Encrypting PFX password");
                configToSave.PfxPassword = EncryptPassword(configToSave.PfxPassword);
            }

            // Serialize to JSON
            string json = JsonConvert.SerializeObject(configToSave, Formatting.Indented);
            Logger.Info($"[DigitalSignatureSettings] Configuration serialized to JSON ({json.Length} bytes)");

            // Ensure directory exists
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Logger.Info($"[DigitalSignatureSettings] Creating directory: {directory}");
                Directory.CreateDirectory(directory);
            }

            // Write to file
            File.WriteAllText(filePath, json);
            Logger.Info($"[DigitalSignatureSettings] Configuration saved successfully to: {filePath}");
        }

        /// <summary>
        /// Load signing configuration from settings file
        /// </summary>
        /// <param name="filePath">Path to settings file</param>
        /// <returns>Loaded signing configuration, or null if file doesn't exist</returns>
        public static SigningConfiguration LoadConfiguration(string filePath)
        {
            Logger.Info($"[DigitalSignatureSettings] Loading configuration from: {filePath}");
            
            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.Error($"[DigitalSignatureSettings] File path is null or empty");
                throw new ArgumentNullException(nameof(filePath));
            }

            if (!File.Exists(filePath))
            {
                Logger.Info($"[DigitalSignatureSettings] Configuration file not found: {filePath}");
                // A missing file is not an error. Callers must handle null, and "null" JSON
                // content also yields null.
                return null;
            }

            // Read from file
            string json = File.ReadAllText(filePath);
            Logger.Info($"[DigitalSignatureSettings] Read {json.Length} bytes from file");
            
            SigningConfiguration config = JsonConvert.DeserializeObject<SigningConfiguration>(json);
            Logger.Info($"[DigitalSignatureSettings] Configuration deserialized - SigningType: {config?.SigningType}, AutoSign: {config?.AutoSignEnabled}");

            // Decrypt PFX password after loading
            if (config != null && !string.IsNullOrWhiteSpace(config.PfxPassword))
            {
                try
                {
                    Logger.Info($"[DigitalSignatureSettings] Decrypting PFX password");
                    config.PfxPassword = DecryptPassword(config.PfxPassword);
                    // An empty result signals that every decryption attempt failed
                    // (DecryptPassword returns empty then), not that the stored value was blank.
                    if (string.IsNullOrEmpty(config.PfxPassword))
                    {
                        Logger.Error($"[DigitalSignatureSettings] PFX password decryption returned empty string - possible DPAPI scope mismatch");
                    }
                    else
                    {
                        Logger.Info($"[DigitalSignatureSettings] PFX password decrypted successfully");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"[DigitalSignatureSettings] Failed to decrypt PFX password: {ex.Message}");
                    // Clearing the password keeps a failed decrypt from handing ciphertext to
                    // signing.
                    config.PfxPassword = string.Empty;
                }
            }

            return config;
        }

        /// <summary>
        /// Encrypt password using machine-scoped DPAPI
        /// Machine-scoped encryption allows the same encrypted value to work for both
        /// the service account and interactive users on the same machine.
        /// </summary>
        internal static string EncryptPassword(string password)
        {
            if (string.IsNullOrWhiteSpace(password))
                return password;

            try
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(password);
                // LocalMachine scope means any account on this machine can decrypt the value, but
                // it cannot be decrypted on another machine.
                byte[] encryptedBytes = ProtectedData.Protect(
                    plainBytes,
                    null,
                    DataProtectionScope.LocalMachine);

                return Convert.ToBase64String(encryptedBytes);
            }
            catch (Exception ex)
            {
                Logger.Error($"[DigitalSignatureSettings] Failed to encrypt password: {ex.Message}");
                return password;
            }
        }

        /// <summary>
        /// Decrypt password using DPAPI.
        /// Tries LocalMachine scope first (current encryption method).
        /// Falls back to CurrentUser scope for backward compatibility with passwords
        /// encrypted by older versions of Patch Publisher.
        /// </summary>
        internal static string DecryptPassword(string encryptedPassword)
        {
            // The order matters: the Base64 check comes first, then LocalMachine, then
            // CurrentUser. Reordering would change which stored format wins.
            if (string.IsNullOrWhiteSpace(encryptedPassword))
                return encryptedPassword;

            byte[] encryptedBytes;
            try
            {
                // First, try to parse as Base64
                encryptedBytes = Convert.FromBase64String(encryptedPassword);
            }
            catch (FormatException)
            {
                // Old format: not encrypted, stored as plain text - keep as is
                Logger.Error($"[DigitalSignatureSettings] PFX password is not valid Base64 - treating as plaintext");
                return encryptedPassword;
            }

            // Try LocalMachine scope first (current encryption method)
            try
            {
                byte[] decryptedBytes = ProtectedData.Unprotect(
                    encryptedBytes,
                    null,
                    DataProtectionScope.LocalMachine);
                return Encoding.UTF8.GetString(decryptedBytes);
            }
            catch (CryptographicException)
            {
                Logger.Info($"[DigitalSignatureSettings] LocalMachine decryption failed, trying CurrentUser scope (legacy)");
            }

            // Fall back to CurrentUser scope for backward compatibility
            try
            {
                byte[] decryptedBytes = ProtectedData.Unprotect(
                    encryptedBytes,
                    null,
                    DataProtectionScope.CurrentUser);
                // The value is not rewritten here. It only gains LocalMachine scope if
                // SaveConfiguration runs with the loaded config.
                Logger.Info($"[DigitalSignatureSettings] PFX password decrypted with legacy CurrentUser scope - will be re-encrypted with LocalMachine scope on next save");
                return Encoding.UTF8.GetString(decryptedBytes);
            }
            catch (CryptographicException ex)
            {
                Logger.Error($"[DigitalSignatureSettings] Failed to decrypt PFX password with both LocalMachine and CurrentUser scopes: {ex.Message}");
                // Empty rather than an exception, so LoadConfiguration still returns a config.
                return string.Empty;
            }
        }
    }
}
