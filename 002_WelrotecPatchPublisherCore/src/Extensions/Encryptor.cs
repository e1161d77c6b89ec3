/*
 * Turns strings into Base64 ciphertext and back using a passphrase. Encrypt and Decrypt are a
 * matched pair. Encrypt derives a key from the passphrase and a fresh random salt, encrypts with
 * Rijndael in CBC mode under a random IV, and puts salt and IV in front of the ciphertext. Decrypt
 * splits them off again to rebuild the same key. EncryptForServer is separate: its output has no
 * salt or IV in front, so Decrypt cannot read it.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Welrotec.PatchPublisher.Core.Extensions
{
    public static class Encryptor
    {
        /// <summary>
        /// Constant values for Rij Manage encryption pattern.
        /// </summary>
        const int Keysize = 256;

        /// <summary>
        /// DerivationIterations.
        /// Constant values for Rij Manage encryption pattern.
        /// </summary>
        const int DerivationIterations = 1000;

        /// <summary>
        /// Encrypt the plain using passPhrase.
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="passPhrase"></param>
        /// <returns></returns>
        public static string Encrypt(this string plainText, string passPhrase)
        {
            // Null or empty input returns an empty string rather than ciphertext, and Decrypt maps
            // that back to "".
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }

            // Each call makes a new 32-byte salt and IV, so the same text encrypts differently
            // each time. The IV must be 32 bytes because the block size below is 256 bits.
            var randomSaltBytes = Generate256BitsOfRandomEntropy();
            var randomIvBytes = Generate256BitsOfRandomEntropy();
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // PBKDF2 with DerivationIterations rounds turns passphrase and salt into Keysize / 8 =
            // 32 key bytes. Decrypt repeats this with the stored salt, so both need the same
            // iteration count and Keysize.
            using var password = new Rfc2898DeriveBytes(passPhrase, randomSaltBytes, DerivationIterations);
            var keyBytes = password.GetBytes(Keysize / 8);
            using var symmetricKey = new RijndaelManaged();
            // The block size also uses Keysize, so key, block and IV are all 256 bits. Decrypt
            // sets the same block size and must keep matching it.
            symmetricKey.BlockSize = Keysize;
            symmetricKey.Mode = CipherMode.CBC;
            symmetricKey.Padding = PaddingMode.PKCS7;
            using var encryptor = symmetricKey.CreateEncryptor(keyBytes, randomIvBytes);
            using var memoryStream = new MemoryStream();
            using var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // Writes the final PKCS7-padded block into memoryStream; it must run before
            // memoryStream.ToArray or the last block is missing.
            cryptoStream.FlushFinalBlock();
            // Layout is salt (32 bytes), then IV (32), then ciphertext. Example: a 5-byte
            // plaintext pads to one 32-byte block, so the total is 96 bytes and 128 Base64
            // characters.
            var cipherTextBytes = randomSaltBytes.Concat(randomIvBytes).ToArray().Concat(memoryStream.ToArray()).ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);

        }

        /// <summary>
        /// Encrypt the hash that should be used in SPS server;
        /// </summary>
        /// <param name="plaintext"></param>
        /// <param name="passPhrase"></param>
        /// <returns></returns>
        public static string EncryptForServer(string plaintext, string passPhrase)
        {
            string iv = "REPLACE_WITH_IV_";
            // The key is the SHA-256 hash of the UTF-8 passphrase, always 32 bytes, so AES runs
            // with a 256-bit key whatever the passphrase length.
            byte[] keyBytes = System.Security.Cryptography.SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(passPhrase));
            // The IV is the first 16 bytes of a constant, so equal plaintext and passphrase always
            // give equal output.
            byte[] ivBytes = Encoding.UTF8.GetBytes(iv.Substring(0, 16));

            using var aes = Aes.Create();

            aes.Key = keyBytes;
            aes.IV = ivBytes;
            aes.Mode = CipherMode.CBC; //default
            aes.Padding = PaddingMode.PKCS7; //default

            using var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
            using var ms = new MemoryStream();
            using var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
            byte[] plaintextBytes = Encoding.UTF8.GetBytes(plaintext);
            cs.Write(plaintextBytes, 0, plaintextBytes.Length);
            cs.FlushFinalBlock();

            // Returns only the ciphertext in Base64. Example: 20 UTF-8 bytes pad to 32, giving 44
            // characters.
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Decrypt using passPhrase.
        /// </summary>
        /// <param name="cipherText"></param>
        /// <param name="passPhrase"></param>
        /// <returns></returns>
        public static string Decrypt(this string cipherText, string passPhrase)
        {
            // Null or empty input returns "" before the passphrase is used, mirroring Encrypt.
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }

            // Offsets follow Encrypt's layout: bytes 0 to 31 are the salt, 32 to 63 the IV, and 64
            // onward the ciphertext.
            var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
            var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8 * 2).Take(cipherTextBytesWithSaltAndIv.Length - Keysize / 8 * 2).ToArray();

            // Rebuilds the key from the stored salt; a different passphrase gives a different key,
            // so the original text does not come back.
            using var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations);
            var keyBytes = password.GetBytes(Keysize / 8);
            using var symmetricKey = new RijndaelManaged();
            symmetricKey.BlockSize = Keysize;
            symmetricKey.Mode = CipherMode.CBC;
            symmetricKey.Padding = PaddingMode.PKCS7;
            using var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes);
            using var memoryStream = new MemoryStream(cipherTextBytes);
            using var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // The buffer is as long as the ciphertext because padded plaintext is never longer;
            // decryptedByteCount limits the string to the bytes actually read.
            var plainTextBytes = new byte[cipherTextBytes.Length];
            var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }

        /// <summary>
        /// Generate 256 of random entropy;
        /// The helper method for Encryption
        /// </summary>
        /// <returns></returns>
        private static byte[] Generate256BitsOfRandomEntropy()
        {
            var randomBytes = new byte[32]; // 32 Bytes will give us 256 bits.
            using var rngCsp = new RNGCryptoServiceProvider();
            // Fill the array with cryptographically secure random bytes.
            rngCsp.GetBytes(randomBytes);
            return randomBytes;
        }
    }
}
